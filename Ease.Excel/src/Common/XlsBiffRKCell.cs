using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffRKCell : XlsBiffBlankCell
	{
		private int _rkValue;
		internal XlsBiffRKCell() : base()
		{
		}
		
		internal XlsBiffRKCell(byte[] bytes) : this(bytes, 0)
		{
		}
		
		internal XlsBiffRKCell(byte[] bytes, uint offset) : base(bytes, offset)
		{
		}
		
		/// <summary>
		/// Returns the actual numeric value of the packed value
		/// </summary>
		internal double Value{
			get {
				return NumFromRK(ReadUInt32(6));
			}
		}
		
		/// <summary>
		/// Converts the packed value to its double value
		/// </summary>
		internal static double NumFromRK(uint rk)
		{
			double retVal;
			if ((rk & 0x2) == 0x2) {
				retVal = ((int)rk >> 2);
			} else {
				retVal = BitConverter.Int64BitsToDouble(((long)(rk & 0xfffffffc) << 32));
			}

			if ((rk & 0x1) == 1)
				retVal /= 100;

			return retVal;
		}
		
		internal int RKValue{
			set {
				// Always packs the integer form as value << 2 | 2 and never sets the divide bit,
				// e.g. 5 becomes 22. Values outside the 30-bit signed range are written as NUMBER
				// records instead.
				_rkValue = value;
				_rkValue <<= 2;
				_rkValue |= 0x2;
			}
		}
		
		/// <summary>
		/// Returns the byte representation of the current BIFF record
		/// </summary>
		internal byte[] GetBytes()
		{
			// A 4-byte header plus a 10-byte body.
			byte[] retData = new byte[(10 + 4)];

		    Buffer.BlockCopy(BitConverter.GetBytes((ushort) 638), 0, retData, 0, 2);
			retData[2] = 10;
			
		    Buffer.BlockCopy(BitConverter.GetBytes(_rowIndex), 0, retData, 4, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_colIndex), 0, retData, 6, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_xFormat), 0, retData, 8, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_rkValue), 0, retData, 10, 4);
			return retData;
		}
	}
}
