/*
 * Builds one record from an array of extern sheet entries: identifier 0x17, a size, an entry
 * count, then six bytes taken from each entry's GetBytes, in array order.
 */
using System;
using System.Text;


namespace Ease.Excel.Common
{
	internal class XlsBiffExternSheet
	{
		private Ease.Excel.Common.ExternSheetType[] _ets;
		private ushort _noOfSheets;

		internal Ease.Excel.Common.ExternSheetType[] ExternSheets
		{
			set { this._ets = value; if (this._ets != null) this._noOfSheets = (ushort)value.Length; }
		}
		internal byte[] GetBytes()
		{
			if (this._noOfSheets <= 0)
				return null;

			// Two entries give 18 bytes: the size field holds 14 and the count field holds 2.
			int nLen = 6 * this._noOfSheets + 6;
			byte[] byteArray = new byte[nLen];

			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x17), 0, byteArray, 0, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(nLen - 4), 0, byteArray, 2, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._noOfSheets), 0, byteArray, 4, 2);
			int i = 6;
			for (int nCount = 0; nCount < this._noOfSheets; nCount++)
			{
				Buffer.BlockCopy(this._ets[nCount].GetBytes(), 0, byteArray, i, 6);
				i += 6;
			}
			return byteArray;
		}
	}

}
