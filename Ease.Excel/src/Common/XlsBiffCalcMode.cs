using System;
using System.Text;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif 
    class XlsBiffCalcMode
    {
        internal XlsBiffCalcMode()
        { }
        internal Byte[] GetBytes()
        {
            Byte[] retVal = new Byte[12];
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)0x00D), 0, retVal, 0, 2);
            retVal[2] = 02;
            retVal[4] = 01;
            retVal[6] = 0xC;
            retVal[8] = 02;
            retVal[10] = 100;
            return retVal;
        }
    }
}
