using System;
using System.Text;


namespace Ease.Excel.Common
{
	/// <summary>
	/// This record describes the header margin HEADER of a worksheet.
	/// 
	///	Record HEADER, offset 20
	///	offs	size	contents
	///	0		2		Record identifier
	///	2		2		Size of record (3+n)
	///	4		2		Length n of the header string (0 if string is empty)
	///	6		1		0 = compressed string follows, 1 = UTF-16LE.
	///	7		n		Header string
	/// </summary>
	internal class XlsBiffHeader
		: XlsBiffHdrFtr
	{

		/// <summary>
		/// Default constructor
		/// </summary>
		internal XlsBiffHeader()
		{

		}

		/// <summary>
		/// This method returns a byte array which represents the class. It is used
		/// by XlsWorkSheet class to write into stream
		/// </summary>
		/// <returns></returns>
		internal byte[] GetBytes()
		{

			// _value is already the encoded string with its length and flag byte. For example,
			// 5 characters give a 12-byte record with size field 8 and length field 5.
			int nLen = this._value.Length + 4;
			byte[] byteArray = new byte[nLen];
			Buffer.BlockCopy(BitConverter.GetBytes(RecordType.Header), 0, byteArray, 0, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(nLen - 4), 0, byteArray, 2, 2);
			Buffer.BlockCopy(this._value, 0, byteArray, 4, this._value.Length);
			return byteArray;

		}
	}
}
