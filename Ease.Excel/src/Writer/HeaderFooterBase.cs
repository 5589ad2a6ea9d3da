/*
 * Builds a header or footer code string in _hdrFtr by appending text and two-character ampersand
 * codes in call order. Each font, section or toggle code therefore applies to whatever is appended
 * after it. Derived classes set the starting value and turn the finished string into a record.
 */
#pragma warning disable 1591

using System;

namespace Ease.Excel.Writer
{
    public abstract class HeaderFooterBase
    {
        protected string _hdrFtr;

        public void AddText(string text)
        {
            // Empty text adds nothing; a null argument throws here when Length is read.
            if (text.Length <= 0)
                return;

            // Literal ampersands are doubled so they are not read as codes: "R&D" is appended as
            // "R&&D".
            text = text.Replace("&", "&&");
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, text);
        }

        public void SetFont( string fontName )
        {
            SetFont(fontName, FontStyleEnum.Regular);
        }

        public void SetFont(string fontName, FontStyleEnum fontStyle)
        {
            // Produces &"name,Style": SetFont("Arial", FontStyleEnum.Bold) appends &"Arial,Bold",
            // and an enum value not listed leaves the style empty, giving &"Arial,".
            _hdrFtr = string.Format("{0}&{1}", _hdrFtr, '\"');
            _hdrFtr = string.Format("{0}{1},", _hdrFtr, fontName);

            string openStyle = string.Empty;
            switch(fontStyle)
            {
                case FontStyleEnum.Regular:
                    openStyle = ("Regular");
                    break;
                case FontStyleEnum.Bold:
                    openStyle = ("Bold");
                    break;
                case FontStyleEnum.Italic:
                    openStyle = ("Italic");
                    break;
                case FontStyleEnum.BoldItalic:
                    openStyle = ("Bold Italic");
                    break;
            }
            _hdrFtr = string.Format("{0}{1}{2}", _hdrFtr, openStyle, '\"');
        }

        public void SetFontSize( ushort fontSize )
        {
            // Appends the size as decimal digits, so 12 yields &12.
            _hdrFtr = string.Format("{0}&{1}", _hdrFtr, fontSize );
        }

        public void StartLeftSection()
        {
            // Section codes are appended where the call is made; Footer.WriteRecord adds &L at the
            // start only when the string does not already open with a section code.
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&L");
        }

        public void StartCenterSection()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&C");
        }

        public void StartRightSection()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&R");
        }

        public void AddPageNumber()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&P");
        }

        public void AddPageCount()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&N");
        }

        public void AddCurrentDate()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&D");
        }

        public void AddCurrentTime()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&T");
        }

        public void AddSheetName()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&A");
        }

        public void AddFileName()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&F");
        }

        public void SetBoldOnOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&B");
        }

        /// <summary>
        /// The On and Off methods append the same &amp;U, and the double-underline pair both append
        /// &amp;E. Each occurrence toggles the state, so the result depends on how many codes were
        /// appended, not on which method appended them.
        /// </summary>
        public void SetUnderlineOn()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&U");
        }

        public void SetUnderlineOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&U");
        }

        public void SetDoubleUnderlineOn()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&E");
        }

        public void SetDoubleUnderlineOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&E");
        }

        public void SetStrikeOutOnOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&S");
        }

        public void SetSuperScriptOutOnOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&X");
        }

        public void SetSubScriptOutOnOff()
        {
            _hdrFtr = string.Format("{0}{1}", _hdrFtr, "&Y");
        }
    }
}
