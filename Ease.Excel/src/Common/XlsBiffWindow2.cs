/*
 * Builds a fixed 22-byte window record from four settable values; the other four fields keep their
 * zero initializers, so they are always written as zeros. The setters only store values, and
 * GetBytes copies each field to its fixed offset in declaration order.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffWindow2
	{
		private ushort _optionFlags;
		private ushort _firstVisibleRow;
		private ushort _firstVisibleColumn;
		private ushort _gridlineColourIndex;
		private ushort _notUsed1 = 0;
		private ushort _cached1 = 0;
		private ushort _cached2 = 0;
		private uint _notUsed2 = 0;
		internal XlsBiffWindow2()
		{
		}

		internal ushort OptionFlags{
			set {
				_optionFlags = value;
			}
		}

		internal ushort FirstVisibleRow{
			set {
				_firstVisibleRow = value;
			}
		}

		internal ushort FirstVisibleColumn{
			set {
				_firstVisibleColumn = value;
			}
		}

		internal ushort GridlineColourIndex{
			set {
				_gridlineColourIndex = value;
			}
		}

		internal byte[] GetBytes()
		{
			// Four header bytes plus 18 payload bytes; byte 2 holds the payload length and byte 3
			// stays zero.
			byte[] retData = new byte[18 + 4];
		    // 574 already contains the 512 bit (574 = 512 + 62), so the OR leaves the id at 574.
		    Buffer.BlockCopy(BitConverter.GetBytes((ushort)(574 | 512)), 0, retData, 0, 2);
			retData[2] = 18;
		    Buffer.BlockCopy(BitConverter.GetBytes(_optionFlags), 0, retData, 4, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_firstVisibleRow), 0, retData, 6, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_firstVisibleColumn), 0, retData, 8, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_gridlineColourIndex), 0, retData, 10, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_notUsed1), 0, retData, 12, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_cached1), 0, retData, 14, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_cached2), 0, retData, 16, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_notUsed2), 0, retData, 18, 4);
			return retData;
		}
	}
}
