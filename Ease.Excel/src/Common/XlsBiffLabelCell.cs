/*
 * Reads a label cell record whose text follows a one-byte character count, and decodes the text
 * with a settable encoding that defaults to Encoding.Default.
 */
using System.Text;
using Microsoft.Win32.SafeHandles;

#pragma warning disable 1591

namespace Ease.Excel.Common
{
    internal class XlsBiffLabelCell : XlsBiffBlankCell
    {
        private Encoding _UseEncoding = Encoding.Default;

        internal XlsBiffLabelCell(byte[] bytes)
            : this(bytes, 0)
        {
        }

        internal XlsBiffLabelCell(byte[] bytes, uint offset)
            : base(bytes, offset)
        {
        }

        internal Encoding UseEncoding
        {
            get
            {
                return _UseEncoding;
            }
            set
            {
                _UseEncoding = value;
            }
        }

        internal byte Length
        {
            get
            {
                return ReadByte(6);
            }
        }

        internal string Value
        {
            get
            {
                // The byte count is Length for a single-byte encoding and twice Length otherwise,
                // so Length 5 with UTF-16 reads 10 bytes starting at offset 8.
                return _UseEncoding.GetString(ReadArray(8, Length * (_UseEncoding.IsSingleByte ? 1 : 2)));
            }
        }
    }
}
