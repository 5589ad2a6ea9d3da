using System;
using System.Text;

namespace Ease.Excel.Common
{
	  /// <summary>
	  /// This record is only nonzero after the user enters a password which matches the one in the PASSWORD record, or if no password has been specified.
	  /// If this record contains zero and the spreadsheet is protected, then the user will get a message telling them they need to enter a password (or get the hell out of my file).
	  /// If this zero is left out, the final bytes of this file will also be left out.
	  /// </summary>
    internal class XlsBiffPassword: XlsBiffProtectBase
    {
        internal XlsBiffPassword() : base(){}

        internal XlsBiffPassword(byte[] bytes, uint offset) : base(bytes,offset){}

        /// <summary>
        /// The record is six bytes like the other protect records: id, size 2, then the 16-bit
        /// _protect value. No password text is written.
        /// </summary>
        internal byte[] GetBytes()
        {
            // By definition password record is 6 bytes long
            // The password is never actually sent to the front end.
            //For record 0x0013, there is no actual password,but it still contains two bytes,
            //namely 0000. Best not to think.too much about these wild numbers.
            // http://forums.techguy.org/programming/671431-open-xml-spreadsheet-spec.html

            byte[] bdata = new byte[6];

            //
            // The first two bytes are the record id
            //
            Buffer.BlockCopy(BitConverter.GetBytes(XlsBiffRecord.PASSWORD), 0, bdata, 0, 2);

            //
            // Next two bytes are the record size and they should always be the fixed value 2
            //
            bdata[2] = 2;

            //
            // Next two bytes is the protect flag
            //
            Buffer.BlockCopy(BitConverter.GetBytes(_protect), 0, bdata, 4, 2);

            //
            // Return the byte array
            //
            return bdata;
        }

		/// <summary>
		/// This reads position 4, past the 4-byte id and size header, where GetBytes places the
		/// value. It reads the parsed input, not the bytes that GetBytes builds.
		/// </summary>
		internal ushort Value
		{
			get
			{
				//
				// The value is located in  Offset + 4
				//
				return ReadUInt16( 4 );
			}
		}
		
	}
}
