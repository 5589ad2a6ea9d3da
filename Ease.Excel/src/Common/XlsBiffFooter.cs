using System;
using System.Text;

namespace Ease.Excel.Common
{
    internal class XlsBiffFooter : XlsBiffHdrFtr
    {
        internal XlsBiffFooter() : base(){}

        internal byte[] GetBytes()
        {
            // Four bytes come before the string: id and size. The string holds its 16-bit length
            // and flag byte, so 5 characters give a 12-byte record with size 8 and length 5.
            int recordSz = _value.Length + 4;
            byte[] ba = new byte[recordSz];

            System.Buffer.BlockCopy(BitConverter.GetBytes(XlsBiffRecord.FOOTER),0,ba,0,2);
            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)(recordSz-4)),0,ba,2,2);
            System.Buffer.BlockCopy(_value, 0, ba, 4, _value.Length);

            return ba;
        }
    }
}
