using System;
using System.Text;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif
    class XlsBiffWSBool
    {
        private UInt16 _options;
        internal XlsBiffWSBool()
        { }
        internal UInt16 Options
        {
            set
            {
                _options = value;
            }
        }
        internal Byte[] GetBytes()
        {
            Byte[] retVal = new Byte[6];
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)0x81), 0, retVal, 0, 2);
            retVal[2] = 02;
            Buffer.BlockCopy(BitConverter.GetBytes(_options), 0, retVal, 4, 2);
            return retVal;
        }
    }
}
