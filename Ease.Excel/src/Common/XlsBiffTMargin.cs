using System;
using System.Text;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif
    class XlsBiffTMargin : XlsBiffMargin
    {
        internal XlsBiffTMargin()
        {
        }
        internal Byte[] GetBytes()
        {
            Byte[] retVal = new Byte[12];
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)0x28), 0, retVal, 0, 2);
            retVal[2] = 0x8;
            Buffer.BlockCopy(BitConverter.GetBytes(_value), 0, retVal, 4, 8);
            return retVal;
        }
    }
}
