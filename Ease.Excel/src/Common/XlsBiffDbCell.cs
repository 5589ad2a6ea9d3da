using System;
using System.Collections.Generic;
using System.Text;

namespace Ease.Excel.Common
{
	/// <summary>
	/// Represents the DBCell in an xls file as specified in the MS documentation
	/// A DBCell record is a biff record found normally behind a row as defined in the
	/// documentation.
	/// </summary>
	/// <remarks> 
	/// A DBCELL record stores offsets used to calculate the stream position of
	///the first cell record for any given row. It is used by the Excel program for
	///fast seeking to any given row.
	///There is exactly one DBCELL record for every 32 consecutive rows, starting
	///at row 1.
	/// </remarks>
    internal class XlsBiffDbCell : XlsBiffRecord
    {
		private int _rowAddress;
		private int _noOfCellAddresses;
		private uint [] _cellAddresses;
		internal XlsBiffDbCell(){}
		
		internal XlsBiffDbCell(byte [] bytes, uint offset):base(bytes,offset){}
		
		internal XlsBiffDbCell(byte [] bytes):this(bytes,0){}

		/// <summary>
		/// The getter works from the parsed bytes. The setter only supplies the value that GetBytes
		/// writes.
		/// </summary>
		internal int RowAddress
		{
			get 
			{
				return  Offset - this.ReadInt32(0);
			}
			set 
			{
				_rowAddress = value;
			}
		}

		internal uint [] CellAddresses 
		{
			get 
			{
				int rowsb = this.RowAddress - 20;
				List <uint> add = new List<uint>();

			   for (int counter=4;counter < RecordSize;counter=counter+2)
			   {
			   		 add.Add((uint)(rowsb + this.ReadUInt16(counter)));
			   }

			   return add.ToArray();

			}
			// Setting this also fixes how many entries GetBytes writes.
			set 
			{
				_cellAddresses = value;
				_noOfCellAddresses = _cellAddresses.Length;
			}
		}

		#region Internal Methods
		/// <summary>
		/// The record is a 4-byte header, a 4-byte row offset and 2 bytes per cell offset. For
		/// example, three cells give 14 bytes with a size field of 10. Only the low two bytes of
		/// each offset are written, so each offset must fit in 16 bits. With no addresses set, the
		/// loop is skipped.
		/// </summary>
		internal byte[] GetBytes()
		{
			// Total Size of Record
			int iTotalRecSize = ( 2 + 2 + 4 + 2 * this._noOfCellAddresses );

			// Byte Array
			byte[] arrBytes = new byte[ iTotalRecSize ];
			// Docs call this one dbCell
			System.Buffer.BlockCopy( BitConverter.GetBytes( XlsBiffDbCell.DBCELL ), 0, arrBytes, 0, 2 );
			// Docs call this rtRw
			System.Buffer.BlockCopy( BitConverter.GetBytes( ( ushort ) ( iTotalRecSize - 4 ) ), 0, arrBytes, 2, 2 );
			// Docs call this dbRtrw
			System.Buffer.BlockCopy( BitConverter.GetBytes( this._rowAddress ), 0, arrBytes, 4, 4 );

			if ( _noOfCellAddresses > 0 )
			{
				int iOffset = 8;
				for ( int i = 0; i < _noOfCellAddresses; i++ )
				{
					System.Buffer.BlockCopy( BitConverter.GetBytes( this._cellAddresses[ i ] ), 0, arrBytes, iOffset, 2 );
					
					iOffset += 2;
				}
			}
			return arrBytes;
		}
		#endregion
    }
}
