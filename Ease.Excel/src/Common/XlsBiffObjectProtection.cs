/*
 * Serializes an object protection record whose only data is a 2-byte protect value, set beforehand
 * through the base class's write-only property.
 */
using System;

namespace Ease.Excel.Common
{
    internal class XlsBiffProtectBase :XlsBiffRecord
    {
        protected ushort _protect;
        internal XlsBiffProtectBase() : base() { }
        internal XlsBiffProtectBase(byte[] bytes, uint offset) : base(bytes, offset) { }
        internal ushort Protect { set { _protect = value; } }
    }

    internal class XlsBiffObjectProtection : XlsBiffProtectBase
    {
        internal XlsBiffObjectProtection() : base() { }
        internal byte[] GetBytes()
        {
            byte[] temp = new byte[6];

            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)99), 0, temp, 0, 2);
            // Data length 2 covers the single protect value, so with its header the record is 6
            // bytes.
            temp[2] = 2; //length
            System.Buffer.BlockCopy(BitConverter.GetBytes(_protect), 0, temp, 4, 2);

            return temp;
        }
    }
}
