/*
 * Packs a left margin record into 12 bytes: id, payload length 8 at byte 2, and the 8-byte _value
 * from offset 4.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffLMargin : XlsBiffMargin
    {
		internal XlsBiffLMargin()
		{
		}

		/// <summary>
		/// Declared with new, so a call through an XlsBiffMargin reference runs the base GetBytes
		/// instead.
		/// </summary>
		internal new byte[] GetBytes()
		{
			byte[] retBytes = new byte[8 + 4];
            Buffer.BlockCopy(BitConverter.GetBytes((ushort) XlsBiffRecordId.LMARGIN), 0, retBytes, 0, 2);
			retBytes[2] = 8;
            Buffer.BlockCopy(BitConverter.GetBytes(_value), 0, retBytes, 4, 8);
			return retBytes;
		}
	}
}
