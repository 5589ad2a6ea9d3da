/*
 * Packs a vertical centering record into 6 bytes: id, payload length 2, and the 2-byte _align at
 * offset 4.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffVCenter : XlsBiffCenter
    {
		internal XlsBiffVCenter()
		{
		}

		/// <summary>
		/// Declared with new, so a call through an XlsBiffCenter reference runs the base GetBytes.
		/// </summary>
		internal new byte[] GetBytes()
		{
			byte[] retBytes = new byte[6];
		    Buffer.BlockCopy(BitConverter.GetBytes((ushort) XlsBiffRecordId.VCENTER), 0, retBytes, 0, 2);
			retBytes[2] = 2;
		    Buffer.BlockCopy(BitConverter.GetBytes(_align), 0, retBytes, 4, 2);
			return retBytes;
		}
	}
}
