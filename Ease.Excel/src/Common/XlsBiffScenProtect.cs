using System;
using System.Text;
using Ease.Excel;

namespace Ease.Excel.Common
{
	/// <summary>
	/// This record stores whether the current sheet is 
	/// proetcted against modification or not.
	///	
	/// In BIFF8 it is always present when sheet is protected 
	/// and not present if not. In BIFF7 it is always present. 
	/// </summary>
	/// Record SCENPROTECT, offset 221
	/// offs	  size	contents
	///	0		2		Record identifier
	///	2		2		Size of record
	///	4 		2		0 - Sheet not protedted else 1
	///	
	/// 
	internal class XlsBiffScenProtect
		: XlsBiffProtectBase
	{

		/// <summary>
		///Default constructor
		/// </summary>
		internal XlsBiffScenProtect()
		{
		}

		/// <summary>
		/// This method returns a byte array which represents the class. It is used
		/// by XlsWorkSheet class to write into stream
		/// </summary>
		/// <returns></returns>
		internal byte[] GetBytes()
		{

			// The record is six bytes: a two-byte identifier, a two-byte size and a two-byte flag.
			byte[] byteArray = new byte[6];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0xDD), 0, byteArray, 0, 2);
			// The size is 2. Only the low byte is set; the high byte stays zero from the new
			// array.
			byteArray[2] = 2;
			// Only the low two bytes of the _protect value are written.
			Buffer.BlockCopy(BitConverter.GetBytes(this._protect), 0, byteArray, 4, 2);
			return byteArray;
		}
	}
}
