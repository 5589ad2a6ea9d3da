/*
 * Turns the accumulated header/footer code string into a footer record, and returns null when
 * nothing was added.
 */
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
    public class Footer : HeaderFooterBase
    {
        private XlsBiffFooter _footer;

        public Footer()
        {
            _hdrFtr = "";
            _footer = new XlsBiffFooter();
        }

        ~Footer()
        {
            _footer = null;
        }

        internal byte[] WriteRecord()
        {
            if (_hdrFtr.Length == 0)
                return null;

            // Text that does not open with a section code gets &L, so "Page &P" becomes "&LPage
            // &P". The prefix is stored back into the string, so a second call adds no more.
            string footerStartNoReset = _hdrFtr.Length >= 2 ? _hdrFtr.Substring(0, 2) : _hdrFtr;
            switch (footerStartNoReset)
            {
                case "&L":
                case "&C":
                case "&R":
                    break;
                default:
                    _hdrFtr = "&L" + _hdrFtr;
                    break;
            }

            // Latin-1 or UTF-16LE, as the SST writes strings.
            byte[] data = Common.XlsBiffSST.GetStringBytes(_hdrFtr);
            _footer.Value = data;
            return _footer.GetBytes();
        }
    }
}
