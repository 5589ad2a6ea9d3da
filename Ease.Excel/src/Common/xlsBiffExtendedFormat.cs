/*
 * Builds an extended-format record (type 0xE0, 20-byte body) through write-only setters. Most
 * setters store one attribute, already shifted to its bit position, in a private field. They then
 * rebuild the packed value it belongs to by clearing it and ORing in every part: the alignment
 * byte, two 32-bit border words, or the 16-bit fill palette word. Because of this, settings can be
 * made in any order and each one keeps the others. GetBytes copies the packed values to fixed
 * offsets, and nothing here parses an existing record.
 */
#pragma warning disable 1591

namespace Ease.Excel.Common 
{ 
    internal class xlsBiffExtendedFormat 
    { 
        private uint _diagTRBL; 
        /// <summary>
        /// Packed from _hAlign (unshifted), _wrapText (0x08) and _vAlign (shifted by 4), and
        /// rebuilt only by the three alignment setters.
        /// </summary>
        private byte _alignmentOptions; 
        private byte _indentationOptions=0; 
        /// <summary>
        /// Packed from the left, right, top and bottom line styles at bits 0, 4, 8 and 12, the left
        /// colour at bit 16, the right colour at bit 23, and the two diagonal flags at bits 30 and
        /// 31.
        /// </summary>
        private uint _borderOptions1; 
        /// <summary>
        /// Packed from the top colour at bit 0, the bottom colour at bit 7, the diagonal colour at
        /// bit 14, the diagonal line style at bit 21 and the fill pattern at bit 26.
        /// </summary>
        private uint _borderOptions2; 
        /// <summary>
        /// Holds the pattern foreground colour in the low 7 bits and the background colour from bit
        /// 7 up, and is rebuilt by the two pattern colour setters.
        /// </summary>
        private ushort _fillPalleteOptions; 
        private ushort _fontIndex; 
        private ushort _formatIndex; 
        private short _cellOptions; 
        private byte _hAlign; 
        private uint _diagTLBR; 
        private byte _wrapText; 
        private byte _vAlign; 
        private byte _rotationOptions; 
        private byte _usedAttribute; 
        /// <summary>
        /// Each part field holds its value already multiplied into position, so rebuilding a packed
        /// word is a plain OR of its parts.
        /// </summary>
        private uint _leftLineStyle; 
        private uint _leftColourIndex; 
        private uint _rightLineStyle; 
        private uint _rightColourIndex; 
        private uint _topLineStyle; 
        private uint _topColourIndex; 
        private uint _bottomLineStyle; 
        private uint _bottomColourIndex; 
        private uint _diagLineStyle; 
        private uint _diagColourIndex; 
        private uint _fillPattern; 
        private ushort _patternFore; 
        private ushort _patternBack;

        public xlsBiffExtendedFormat()
        {
        }

        /// <summary>
        /// Writes the 4-byte header (type 0x00E0, length 20) and then the body at offsets 4–23; any
        /// attribute that was never set is written as zero.
        /// </summary>
        internal byte[] GetBytes()
        {
            byte[] data = new byte[24];
            System.Buffer.BlockCopy(System.BitConverter.GetBytes((ushort)0xE0), 0, data, 0, 2);
            data[2] = 0x14;
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_fontIndex), 0, data, 4, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_formatIndex), 0, data, 6, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_cellOptions), 0, data, 8, 2);

            data[10] = _alignmentOptions;
            data[11] = _rotationOptions;
            data[12] = _indentationOptions;
            data[13] = _usedAttribute;

            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_borderOptions1), 0, data, 14, 4);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_borderOptions2), 0, data, 18, 4);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_fillPalleteOptions), 0, data, 22, 2);
            return data;
        }

        internal ushort FontIndex
        {
            set { _fontIndex = value; }
        }

        internal ushort FormatIndex
        {
            set { _formatIndex = value; }
        }

        /// <summary>
        /// Uses bit 0 of _cellOptions, and setting false clears only that bit; FormulaHidden
        /// handles bit 1 the same way.
        /// </summary>
        internal bool CellIsLocked
        {
            set
            {
                if (value)
                    _cellOptions |= 1;
                else
                    _cellOptions &= ~1;
            }
        }

        internal bool FormulaHidden
        {
            set
            {
                if (value)
                    _cellOptions |= 2;
                else
                    _cellOptions &= ~2;
            }
        }

        internal byte StyleType
        {
            set
            {
                // Value 1 sets bit 2 and also bits 4–15 (0xFFF0). Any other value clears bit 2
                // only, so bits 4–15 stay set once a 1 has been assigned.
                if (value == 1)
                {
                    _cellOptions |= 4;
                    _cellOptions |= unchecked((short)0xFFF0);
                }
                else
                    _cellOptions &= ~4;
            }
        }

        internal byte HorizontalAlignment
        {
            set
            {
                // The horizontal value goes in unshifted: with wrap on and vertical 1 (0x10),
                // horizontal 2 gives 0x02 | 0x08 | 0x10 = 0x1A.
                _hAlign = value;
                _alignmentOptions = 0x00;
                _alignmentOptions |= _hAlign;
                _alignmentOptions |= _wrapText;
                _alignmentOptions |= _vAlign;
            }
        }

        internal bool WrapText
        {
            set
            {
                if (value)
                    _wrapText = 0x08;
                else
                    _wrapText = 0x00;

                _alignmentOptions = 0x00;
                _alignmentOptions |= _hAlign;
                _alignmentOptions |= _wrapText;
                _alignmentOptions |= _vAlign;
            }
        }

        internal byte VerticalAlignment
        {
            set
            {
                _vAlign = value;
                // Byte arithmetic moves the value into the high nibble, so 2 becomes 0x20, but
                // values above 15 lose their high bits (17 × 16 = 272 wraps to 16).
                _vAlign *= 16;
                _alignmentOptions = 0x00;
                _alignmentOptions |= _hAlign;
                _alignmentOptions |= _wrapText;
                _alignmentOptions |= _vAlign;
            }
        }

        internal byte TextRotationAngle
        {
            set
            {
                // Replaces the whole rotation byte, including any 0xFF written earlier by
                // StackText.
                _rotationOptions = value;
            }
        }

        internal bool StackText
        {
            set
            {
                // False leaves the rotation byte as it was rather than clearing an earlier 0xFF.
                if (value)
                    _rotationOptions = 0xFF;
            }
        }

        internal byte UsedAttribute
        {
            set
            {
                // Replaces the whole byte and so drops the 0x20 flag that the line-style and
                // diagonal setters OR in; call it before them or include 0x20 yourself.
                _usedAttribute = value;
            }
        }

        internal byte LeftLineStyle
        {
            set
            {
                // Stored unshifted, so the left style fills bits 0–3. Every line-style and
                // diagonal setter marks borders as used with 0x20, but the colour setters do not.
                // As with all the 4-bit styles, a value above 15 spills into the next field when
                // ORed.
                _leftLineStyle = value;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte LeftLineColour
        {
            set
            {
                _leftColourIndex = value;
                // Multiplying by 65536 shifts left 16, so colour 8 becomes 0x00080000; a colour of
                // 128 or more reaches bit 23, where the right colour starts.
                _leftColourIndex *= 65536;

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte RightLineStyle
        {
            set
            {
                _rightLineStyle = value;
                _rightLineStyle *= 16;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte RightLineColour
        {
            set
            {
                _rightColourIndex = value;
                // 8388608 is 2^23, so right colour 1 becomes 0x00800000; a colour of 128 or more
                // reaches bit 30, the top-left diagonal flag.
                _rightColourIndex *= 8388608;

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte TopLineStyle
        {
            set
            {
                _topLineStyle = value;
                // Multiplying by 256 puts the top style in bits 8–11, so style 2 gives 0x200.
                _topLineStyle *= 256;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte TopLineColour
        {
            set
            {
                // Stored unshifted in the low bits of _borderOptions2, just below the bottom
                // colour at bit 7.
                _topColourIndex = value;

                _borderOptions2 = 0x00000000;
                _borderOptions2 |= _topColourIndex;
                _borderOptions2 |= _bottomColourIndex;
                _borderOptions2 |= _diagColourIndex;
                _borderOptions2 |= _diagLineStyle;
                _borderOptions2 |= _fillPattern;
            }
        }

        internal byte BottomLineStyle
        {
            set
            {
                _bottomLineStyle = value;
                // Multiplying by 4096 puts the bottom style in bits 12–15, just below the left
                // colour at bit 16.
                _bottomLineStyle *= 4096;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte BottomLineColour
        {
            set
            {
                _bottomColourIndex = value;
                // Multiplying by 128 places the bottom colour at bit 7, so colour 10 becomes
                // 0x500.
                _bottomColourIndex *= 128;

                _borderOptions2 = 0x00000000;
                _borderOptions2 |= _topColourIndex;
                _borderOptions2 |= _bottomColourIndex;
                _borderOptions2 |= _diagColourIndex;
                _borderOptions2 |= _diagLineStyle;
                _borderOptions2 |= _fillPattern;
            }
        }

        internal byte DiagLineTopLeftToBottonRight
        {
            set
            {
                _diagTLBR = value;
                // 1073741824 is 2^30, so value 1 sets bit 30; values 2 and 3 reach bit 31, the
                // other diagonal, and 4 or more overflow the uint.
                _diagTLBR *= 1073741824;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte DiagLineTopRightToBottonLeft
        {
            set
            {
                _diagTRBL = value;
                // Multiplying by 2147483648 shifts left 31, so 1 sets bit 31 and 0 leaves it clear.
                _diagTRBL *= 2147483648;
                _usedAttribute |= 0x20;

                _borderOptions1 = 0x00000000;
                _borderOptions1 |= _leftLineStyle;
                _borderOptions1 |= _rightLineStyle;
                _borderOptions1 |= _topLineStyle;
                _borderOptions1 |= _bottomLineStyle;
                _borderOptions1 |= _leftColourIndex;
                _borderOptions1 |= _rightColourIndex;
                _borderOptions1 |= _diagTLBR;
                _borderOptions1 |= _diagTRBL;
            }
        }

        internal byte DiagLineStyle
        {
            set
            {
                _diagLineStyle = value;
                // 2097152 is 2^21, so diagonal style 1 becomes 0x00200000 in _borderOptions2.
                _diagLineStyle *= 2097152;
                _usedAttribute = (byte)(_usedAttribute | 0x20);

                _borderOptions2 = 0x00000000;
                _borderOptions2 |= _topColourIndex;
                _borderOptions2 |= _bottomColourIndex;
                _borderOptions2 |= _diagColourIndex;
                _borderOptions2 |= _diagLineStyle;
                _borderOptions2 |= _fillPattern;
            }
        }

        internal byte DiagLineColour
        {
            set
            {
                _diagColourIndex = value;
                // 16384 is 2^14, which places the diagonal colour at bit 14, between the bottom
                // colour and the diagonal style.
                _diagColourIndex *= 16384;

                _borderOptions2 = 0x00000000;
                _borderOptions2 |= _topColourIndex;
                _borderOptions2 |= _bottomColourIndex;
                _borderOptions2 |= _diagColourIndex;
                _borderOptions2 |= _diagLineStyle;
                _borderOptions2 |= _fillPattern;
            }
        }

        internal byte FillPattern
        {
            set
            {
                _fillPattern = value;
                // 67108864 is 2^26, so pattern 1 becomes 0x04000000; patterns above 63 run past
                // bit 31 and lose their high bits.
                _fillPattern *= 67108864;

                _borderOptions2 = 0x00000000;
                _borderOptions2 |= _topColourIndex;
                _borderOptions2 |= _bottomColourIndex;
                _borderOptions2 |= _diagColourIndex;
                _borderOptions2 |= _diagLineStyle;
                _borderOptions2 |= _fillPattern;
            }
        }

        internal byte PatternForeColour
        {
            set
            {
                _patternFore = value;
                _patternFore = _patternFore;
                // The foreground goes in unshifted: foreground 64 with background 65 packs to
                // 0x0040 | 0x2080 = 0x20C0.
                _fillPalleteOptions = 0x0000;
                _fillPalleteOptions |= _patternFore;
                _fillPalleteOptions |= _patternBack;
            }
        }

        internal byte PatternBackColour
        {
            set
            {
                _patternBack = value;
                // Multiplying by 128 in ushort arithmetic fits even for 255, which gives 32640.
                _patternBack *= 128;
                _fillPalleteOptions = 0x0000;
                _fillPalleteOptions |= _patternFore;
                _fillPalleteOptions |= _patternBack;
            }
        }
    }
}
