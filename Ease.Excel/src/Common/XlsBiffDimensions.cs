/*
 * Reads and builds the worksheet DIMENSIONS record (type 0x0200) that gives the used row and
 * column range. The getters parse the record bytes passed to the base constructor, and IsV8
 * chooses between a layout with 32-bit rows and one where every field is 16 bits. The setters only
 * store private fields that GetBytes writes out, so a value that is set is not what the getters
 * return.
 */
using System;
using System.Text;
using Microsoft.Win32.SafeHandles;

#pragma warning disable 1591

namespace Ease.Excel.Common
{
    internal class XlsBiffDimensions : XlsBiffRecord
    {
        private uint _firstRow;
        private uint _lastRow;
        private ushort _firstColumn;
        private ushort _lastColumn;
        /// <summary>
        /// Defaults to the wider layout; set it to false before reading a record that stores its
        /// rows as 16-bit values.
        /// </summary>
        private bool _isV8 = true;

        internal XlsBiffDimensions()
        {
        }

        internal XlsBiffDimensions(byte[] bytes, uint offset)
            : base(bytes, offset)
        {
        }

        internal XlsBiffDimensions(byte[] bytes)
            : this(bytes, 0)
        {
        }

        internal bool IsV8
        {
            get
            {
                return _isV8;
            }

            set
            {
                _isV8 = value;
            }
        }

        /// <summary>
        /// Wide layout: rows are uint32 at offsets 0 and 4 and columns are uint16 at 8 and 10.
        /// Narrow layout: all four are uint16 at 0, 2, 4 and 6.
        /// </summary>
        internal uint FirstRow
        {
            get
            {
                if (_isV8)
                    return ReadUInt32(0);

                return ReadUInt16(0);
            }

            set
            {
                _firstRow = value;
            }
        }

        internal uint LastRow
        {
            get
            {
                if (_isV8)
                    return ReadUInt32(4);

                return ReadUInt16(2);
            }

            set
            {
                _lastRow = value;
            }
        }

        internal ushort FirstColumn
        {
            get
            {
                if (_isV8)
                    return ReadUInt16(8);

                return ReadUInt16(4);
            }

            set
            {
                _firstColumn = value;
            }
        }

        internal ushort LastColumn
        {
            get
            {
                if (_isV8)
                    return ReadUInt16(10);

                return ReadUInt16(6);
            }

            set
            {
                _lastColumn = value;
            }
        }

        internal byte[] GetBytes()
        {
            byte[] data = new byte[18];
            System.Buffer.BlockCopy(System.BitConverter.GetBytes((ushort)0x0200), 0, data, 0, 2);
            // Bytes 2–3 hold the body length 14 (0x000E, high byte left zero), so 4 header bytes
            // plus 14 body bytes make 18, and the last two body bytes stay zero.
            data[2] = 0x0E;
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_firstRow), 0, data, 4, 4);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_lastRow), 0, data, 8, 4);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_firstColumn), 0, data, 12, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_lastColumn), 0, data, 14, 2);
            return data;
        }
    }
}
