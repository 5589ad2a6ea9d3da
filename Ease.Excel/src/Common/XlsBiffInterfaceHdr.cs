/*
 * Wraps a record read from bytes and exposes its first two data bytes, at offset 0, as an unsigned
 * code page number.
 */
namespace Ease.Excel.Common
{
    internal class XlsBiffInterfaceHdr : XlsBiffRecord
    {
        internal XlsBiffInterfaceHdr(byte[] bytes, uint offset)
            : base(bytes, offset)
        {

        }

        internal XlsBiffInterfaceHdr(byte[] bytes)
            : this(bytes, 0)
        {
        }

        internal ushort CodePage
        {
            get
            {
                return ReadUInt16(0);
            }
        }
    }
}
