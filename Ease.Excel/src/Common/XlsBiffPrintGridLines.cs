using System;
using System.Text;

namespace Ease.Excel.Common
{
	internal class XlsBiffPrintGridLines
	{
		#region Private Fields

		private ushort _print;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an empty instance of the XlsBiffPrintGridLines record.
		/// </summary>
		internal XlsBiffPrintGridLines()
		{
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Returns this record's data as a Byte array.
		/// </summary>
		/// <returns>Data as a bye array</returns>
		internal byte[] GetBytes()
		{
			// The array is twelve bytes: this record's six, then a second fixed six-byte block in
			// the same id, size, value layout, so both are written together.
			byte[] array = new byte[ 12 ];

			Buffer.BlockCopy( BitConverter.GetBytes( XlsBiffRecord.PRINTGRIDLINES ), 0, array, 0, 2 );

			// The size field is a little-endian 2, and byte 3 stays zero.
			array[ 2 ] = 0x02;

			Buffer.BlockCopy( BitConverter.GetBytes( _print ), 0, array, 4, 2 );

			array[ 6 ] = 0x82;
			array[ 8 ] = 0x02;
			array[ 10 ] = 0x01;

			return array;
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Nonzero to print gridlines, and 0 to hide them
		/// </summary>
		internal ushort Print
		{
			set { _print = value; }
		}
		#endregion
	}
}
