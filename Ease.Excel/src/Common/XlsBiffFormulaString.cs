using System;
using System.Text;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif
    class XlsBiffFormulaString : XlsBiffRecord
    {
        internal XlsBiffFormulaString(Byte[] bytes)
            : this(bytes, 0)
        {

        }
        private Encoding _useEncoding = Encoding.Default;
        internal XlsBiffFormulaString(Byte[] bytes, UInt32 offset)
            : base(bytes, offset)
        {
        }
        internal Encoding UseEncoding
        {
            get
            {
                return _useEncoding;
            }
            set
            {
                _useEncoding = value;
            }
        }
        internal UInt16 Length
        {
            get
            {
                return ReadUInt16(0);
            }
        }
        internal String Value
        {
            get
            {
                return _useEncoding.GetString(_bytes, _readoffset + 3, Length * (_useEncoding.IsSingleByte ? 1 : 2));
            }
        }
    }
}
