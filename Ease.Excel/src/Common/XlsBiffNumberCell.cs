/*
 * Reads the double value from a NUMBER cell record, and builds a new 18-byte record from the
 * inherited row, column and format fields plus the value given through the Value setter.
 */
using System;
using System.Text;
using Microsoft.Win32.SafeHandles;

#pragma warning disable 1591

namespace Ease.Excel.Common
{
    internal class XlsBiffNumberCell : XlsBiffBlankCell
    {
        private double _value;

        internal XlsBiffNumberCell()
        {
        }

        internal XlsBiffNumberCell(byte[] bytes)
            : this(bytes, 0)
        {
        }

        internal XlsBiffNumberCell(byte[] bytes, uint offset)
            : base(bytes, offset)
        {
        }

        internal double Value
        {
            get
            {
                return ReadDouble(6);
            }

            set
            {
                _value = value;
            }
        }

        internal byte[] GetBytes()
        {
            byte[] data = new byte[18];
            // Record type 0x0203 with body length 14: row, column and format index take two bytes
            // each at offsets 4, 6 and 8, and the double takes eight bytes at 10.
            System.Buffer.BlockCopy(System.BitConverter.GetBytes((ushort)0x0203), 0, data, 0, 2);
            data[2] = 0x0E;
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_rowIndex), 0, data, 4, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_colIndex), 0, data, 6, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_xFormat), 0, data, 8, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_value), 0, data, 10, 8);
            return data;
        }
    }
}
