/*
 * Lays out two cell records, an empty formatted cell and a cell pointing into the shared string
 * table, for both reading and writing. The getters read fields from record data loaded through the
 * base class. The setters fill private fields that only GetBytes serializes, so a writer sets the
 * properties on a default-constructed instance and then calls GetBytes.
 */
using System;

namespace Ease.Excel.Common
{
    internal class XlsBiffBlankCell : XlsBiffRecord
    {
        protected ushort _rowIndex;
        protected ushort _colIndex;
        protected ushort _xFormat;

        internal XlsBiffBlankCell()
            : base()
        {

        }

        internal XlsBiffBlankCell(byte[] bytes, uint offset)
            : base(bytes, offset)
        {

        }

        internal XlsBiffBlankCell(byte[] bytes)
            : this(bytes, 0)
        {
        }

        internal ushort RowIndex
        {
            get
            {
                // Reads data offset 0; column and format index follow at offsets 2 and 4.
                return ReadUInt16(0);
            }
            set
            {
                _rowIndex = value;
            }
        }

        internal ushort ColumnIndex
        {
            get
            {
                return ReadUInt16(2);
            }
            set
            {
                _colIndex = value;
            }
        }

        internal ushort XFormat
        {
            get
            {
                return ReadUInt16(4);
            }
            set
            {
                _xFormat = value;
            }
        }

        /// <summary>
        /// Bytes 0-3 hold the type code 513 and the data length; the fields follow from byte 4.
        /// </summary>
        internal byte[] GetBytes()
        {
            byte[] temp = new byte[10];

            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)513), 0, temp, 0, 2);
            // Only the low length byte is set: 6 data bytes for the three 2-byte fields.
            temp[2] = 6; //length
            System.Buffer.BlockCopy(BitConverter.GetBytes(_rowIndex), 0, temp, 4, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(_colIndex), 0, temp, 6, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(_xFormat), 0, temp, 8, 2);
            return temp;
        }
    }

    internal class XlsBiffLabelSSTCell : XlsBiffBlankCell
    {
        private uint _sstIndex;

        internal XlsBiffLabelSSTCell()
            : base()
        {
        }

        internal XlsBiffLabelSSTCell(byte[] bytes)
            : this(bytes, 0)
        {

        }

        internal XlsBiffLabelSSTCell(byte[] bytes, uint offset)
            : base(bytes, offset)
        {
        }

        internal uint SSTIndex
        {
            get
            {
                // Data offset 6 comes right after the three 2-byte fields.
                return ReadUInt32(6);
            }
            set
            {
                _sstIndex = value;
            }
        }

        internal string Text(XlsBiffSST sst)
        {
            return sst.GetString(SSTIndex);
        }

        /// <summary>
        /// Hides rather than overrides the base GetBytes, so the static type of the reference picks
        /// which layout is written.
        /// </summary>
        internal byte[] GetBytes()
        {
            byte[] temp = new byte[14];
            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)253), 0, temp, 0, 2);
            // 10 is three 2-byte fields plus the 4-byte index, so with the header the record is 14
            // bytes.
            temp[2] = 10; //length
            System.Buffer.BlockCopy(BitConverter.GetBytes(_rowIndex), 0, temp, 4, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(_colIndex), 0, temp, 6, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(_xFormat), 0, temp, 8, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(_sstIndex), 0, temp, 10, 4);
            return temp;
        }
    }
}
