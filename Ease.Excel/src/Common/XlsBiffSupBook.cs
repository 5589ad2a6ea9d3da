using System;
using System.Text;

namespace Ease.Excel.Common
{
	/// <summary>
	/// This record occurs once for each external worksheet or name referenced in this project, in case of v7 
	/// code also for each DDE or OLE source. In case of v8 code the only name (?) is stored as unicode string.
	/// 
	///	Record SUPBOOK, offset 430
	///	offs	size	contents
	/// 0		2		Record identifier
	///	2		2		Size of record (4)
	///	4		2		isWorksheet | (Number of worksheets)
	///	6		2		0x0401, references within this workbook
	///	</summary>
	internal class XlsBiffSupBook
	{
		private ushort _noOfSheets;

		/// <summary>
		/// Returns a byte array which represents this class.
		/// </summary>
		/// <returns></returns>
		internal byte[] GetBytes()
		{
			byte[] byteArray = new byte[8];
			Buffer.BlockCopy(BitConverter.GetBytes(RecordType.SupBook), 0, byteArray, 0, 2);
			// The size is 4. Only the low byte is set; the high byte stays zero.
			byteArray[2] = 0x4;

			// This is zero when NoOfSheets was never set.
			Buffer.BlockCopy(BitConverter.GetBytes(this._noOfSheets), 0, byteArray, 4, 2);
			// 0x401 marks references within this workbook, as in the layout above.
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x401), 0, byteArray, 6, 2);
			return (byteArray);
		}

		internal ushort NoOfSheets
		{
			set { _noOfSheets = value; }
		}

	}

}
