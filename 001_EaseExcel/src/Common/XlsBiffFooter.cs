using System;
using System.Text;

namespace Ease.Excel.Common
{
    internal class XlsBiffFooter : XlsBiffHdrFtr
    {
        internal XlsBiffFooter() : base(){}

        internal byte[] GetBytes()
        {
            // Seven bytes come before the text: id, size, a 16-bit length, and byte 6 left zero.
            // For example, a 5-byte value gives a 12-byte record with size 8 and length 5.
            int recordSz = _value.Length + 7;
            byte[] ba = new byte[recordSz];

            System.Buffer.BlockCopy(BitConverter.GetBytes(XlsBiffRecord.FOOTER),0,ba,0,2);
            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)(recordSz-4)),0,ba,2,2);
            System.Buffer.BlockCopy(BitConverter.GetBytes((ushort)(recordSz-7)),0,ba,4,2);
            System.Buffer.BlockCopy(_value, 0, ba, 7, _value.Length);

            return ba;
        }
    }
}
