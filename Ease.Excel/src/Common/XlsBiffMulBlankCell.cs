using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// It is basically a BIFF record that defines a set of "blank" cells - cells that contain formatting information but no values. It is equivalent to
	/// several BLANK records in a row.
	/// </summary>
    internal class XlsBiffMulBlankCell : XlsBiffBlankCell
    {

        internal XlsBiffMulBlankCell(byte[] bytes) : this(bytes,0){}
        internal XlsBiffMulBlankCell(byte[] bytes, uint offset) : base(bytes,offset){}

        internal ushort GetXF(ushort ColumnIdx)
        {
			// Six byte structure per cell
			//	Offset	Field name	Size	Contents
			//	0	ixfe	2	Index to XF record (0-based, Â»6.45)
			//	2	numFmt	2	Not used
			//	4	reserved	2
			// [4-6]	ixfe 	Index to XF record (0-based, Â»6.45)
			// [6-8]	numFmt 	Not used
			// [8-10]	reserved 

			// [4+(1-1)*6 4+(1-1)*6+1][6 7][8 9] or  [4+(ColumnIdx-ColumnStart)*6 + i](0) or (1) 

			// in this case ColumnStart would be the index that is equal to 1

			int position = 4 + ( ColumnIdx - ColumnIndex ) * 6;
			// Each column has a 6-byte slot after a 4-byte header. For example, with ColumnIndex
			// 3, column 5 reads position 16. Positions past the last full 16-bit value return 0
			// instead of reading beyond the record.
			if ( position > RecordSize - 2 )
				return 0;
			return ReadUInt16( position );
        }
        internal ushort LastColumnIndex
        {
            // The last two bytes of the record hold the last column.
            get
            {
				//
				// Offset + RecordSize - 2
				//http://www.evolutif.ru/support/excel/ver8/eng_dev/5551index1.htm

				//offset of mulblank record + headings size 4 + size of each entry 6 * number of entries 5 +
				// column number size 2
                return ReadUInt16(RecordSize-2);
            }
            
        }
    }
}
