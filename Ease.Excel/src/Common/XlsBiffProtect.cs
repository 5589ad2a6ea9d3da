using System;
using System.Text;

namespace Ease.Excel.Common
{
	/// <summary>
	/// Protect BIFF record that preserves the security of a document for the client
	/// </summary>
	internal class XlsBiffProtect : XlsBiffProtectBase
    {
		// 1. By Definition the protect element has a 4 byte header
		// defining the size and id of this record
		// 2. THe fifth 2 byte record contains the best protect setting
		// in this case we will assume the document will be protected from
		// modification


		internal XlsBiffProtect() : base()
		{

		}

		/// <summary>
		/// The record is six bytes: a 16-bit id, size 2 and the flag, all little-endian. Only the
		/// low two bytes of PROTECT and _protect are copied, and byte 3 stays zero as the high byte
		/// of the size.
		/// </summary>
		internal byte [] GetBytes()
		{
			//By definition protection record is 6 bytes long
			byte [] data = new byte [ 6 ];

			//
			// The first two bytes are the record id
			//
			System.Buffer.BlockCopy( BitConverter.GetBytes( PROTECT ), 0, data, 0, 2 );

			//
			// Next two bytes are the record size and they should always be the fixed value 2
			//
			data[ 2 ] = 2;

			//
			// Next two bytes is the protect flag
			//
			System.Buffer.BlockCopy( BitConverter.GetBytes( _protect ), 0, data, 4, 2 );

			//
			// Return the byte array
			//
			return data;
		}
	}
}
