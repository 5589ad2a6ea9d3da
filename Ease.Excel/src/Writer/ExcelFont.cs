/*
 * Keeps each font setting twice: in plain fields that the getters, Clone and Match read, and in an
 * XlsBiffFont record that every setter updates and WriteRecord serialises. Every setter also
 * raises FontUpdated. The parameterless constructor copies name, size and colour index from
 * Global.DefaultFont, which the bool constructor builds.
 */
using System.Text;
namespace Ease.Excel.Writer
{
    using Ease.Excel.Common;
    public class ExcelFont
    {
        private XlsBiffFont _font;
        private bool _fontUpdated;
        private string _fontName;
        private ushort _size;
        private bool _italic;
        private bool _struckout;
        private bool _bold;
        private FontUnderlineTypeEnum _underline;
        private ColoursEnum _colour;
        private FontEscapementEnum _esc;
        private FontFamilyEnum _family;
        private FontCharacterSetEnum _charset;

        /// <summary>
        /// Builds the font that Global.DefaultFont holds: Tahoma, size 9, system text colour,
        /// normal weight. It must not read Global.DefaultFont, because that getter calls this
        /// constructor. The flag argument only selects this overload.
        /// </summary>
        public ExcelFont(bool global)
        {
            _font = new XlsBiffFont();
            _fontName = "Tahoma";
            _size = 9;
            _colour = ColoursEnum.SystemText;
            _font.BoldWeight = 400;

        }
        public ExcelFont()
        {
            _font = new XlsBiffFont();
            // The fields and the record are seeded from Global.DefaultFont.
            _fontName = Global.DefaultFont.Name;
            _font.FontName = Global.DefaultFont.Name;
            _font.Size = Global.DefaultFont.Size;
            // The colour index comes from the default font, but _colour is then set to SystemText
            // directly instead of being read from it.
            _font.ColourIndex = (ushort)Global.DefaultFont.Colour;
            _font.BoldWeight = 400;
            _colour = ColoursEnum.SystemText;
            _size = Global.DefaultFont.Size;
        }
        /// <summary>
        /// Starts from a default-seeded font and runs every setter. The copy's record therefore
        /// matches these fields, and its FontUpdated is true even when this font's is false.
        /// </summary>
        internal ExcelFont Clone()
        {
            ExcelFont newFont = new ExcelFont();
            newFont.Bold = _bold;
            newFont.CharacterSet = _charset;
            newFont.Colour = _colour;
            newFont.Escapement = _esc;
            newFont.Family = _family;
            newFont.Italic = _italic;
            newFont.Name = _fontName;
            newFont.Size = _size;
            newFont.Struckout = _struckout;
            newFont.Underline = _underline;
            return newFont;
        }

        public string Name
        {
            get { return _fontName; }
            set
            {
                _fontName = value;
                _font.FontName = _fontName;
                _fontUpdated = true;
            }
        }
        public ushort Size
        {
            get { return _size; }
            set
            {
                _size = value;
                _font.Size = _size;
                _fontUpdated = true;
            }
        }
        public bool Italic
        {
            get { return _italic; }
            set
            {
                _italic = value;
                // Italic and Struckout share one Attributes word: 0x0002 for italic and 0x0008 for
                // struck out. Each setter rebuilds the word from both flags, so both on gives
                // 0x000a whichever is set first.
                if (_italic)
                {
                    if (_struckout) _font.Attributes = 0x000a;
                    else _font.Attributes = 0x0002;
                }
                else
                {
                    if (_struckout) _font.Attributes = 0x0008;
                    else _font.Attributes = 0;
                }
                _fontUpdated = true;
            }
        }
        public bool Struckout
        {
            get { return _struckout; }
            set
            {
                _struckout = value;
                // Mirrors the Italic setter and rebuilds the same attribute word from both flags.
                if (_struckout)
                {
                    if (_italic) _font.Attributes = 0x000a;
                    else _font.Attributes = 0x0008;
                }
                else
                {
                    if (_italic) _font.Attributes = 0x0002;
                    else _font.Attributes = 0;
                }
                _fontUpdated = true;
            }
        }
        public bool Bold
        {
            get { return _bold; }
            set
            {
                _bold = value;
                // Bold writes 700 and normal writes 400; this class offers no other weights.
                if (_bold) _font.BoldWeight = 700;
                else _font.BoldWeight = 400;
                _fontUpdated = true;
            }
        }
        public FontUnderlineTypeEnum Underline
        {
            get { return _underline; }
            set
            {
                _underline = value;
                // Enum values are cast straight into the record fields, and Underline, Family and
                // CharacterSet are narrowed to one byte.
                _font.Underline = (byte)_underline;
                _fontUpdated = true;
            }
        }
        public ColoursEnum Colour
        {
            get { return _colour; }
            set
            {
                _colour = value;
                _font.ColourIndex = (ushort)_colour;
                _fontUpdated = true;
            }
        }
        public FontEscapementEnum Escapement
        {
            get { return _esc; }
            set
            {
                _esc = value;
                _font.Escapement = (ushort)_esc;
                _fontUpdated = true;
            }
        }
        public FontFamilyEnum Family
        {
            get { return _family; }
            set
            {
                _family = value;
                _font.Family = (byte)_family;
                _fontUpdated = true;
            }
        }
        public FontCharacterSetEnum CharacterSet
        {
            get { return _charset; }
            set
            {
                _charset = value;
                _font.Charset = (byte)_charset;
                _fontUpdated = true;
            }
        }

        /// <summary>
        /// True once any public setter has run, including the setters Clone calls; nothing here
        /// resets it.
        /// </summary>
        internal bool FontUpdated
        {
            get { return _fontUpdated; }
        }
        public byte[] WriteRecord()
        {
            return _font.GetBytes();
        }

        /// <summary>
        /// Compares the cached fields, not the record bytes.
        /// </summary>
        public bool Match(ExcelFont fnt)
        {
            // All ten cached settings must be equal. FontUpdated is ignored, so a fresh
            // default-seeded font and a clone of it can still match.
            if (_fontName != fnt.Name) return false;
            if (_italic != fnt.Italic) return false;
            if (_underline != fnt.Underline) return false;
            if (_bold != fnt.Bold) return false;
            if (_charset != fnt.CharacterSet) return false;
            if (_colour != fnt.Colour) return false;
            if (_esc != fnt.Escapement) return false;
            if (_family != fnt.Family) return false;
            if (_size != fnt.Size) return false;
            if (_struckout != fnt.Struckout) return false;
            return true;
        }
    }
}
