/*
 * Holds the settings of one font and packs them into a byte record whose length depends on the
 * font name. The setters only store raw values, except that Size converts points to twentieths and
 * Attributes can raise the bold weight. GetBytes builds a new array from the fields at call time,
 * so changes made after a call appear only in later arrays.
 */
using System;
using System.Text;

namespace Ease.Excel.Common
{
	internal class XlsBiffFont
	{
		private ushort _size;
		private ushort _attributes;
		private ushort _colourIndex;
		private ushort _boldWeight;
		private ushort _superSubScript;
		private byte _underline;
		private byte _family;
		private byte _charset;
		private byte _fontNameLen;
		private string _fontName;

		/// <summary>
		/// Create a default font of Tahoma , size 10, normal, 
        /// colour NoColour
		/// </summary>
		public XlsBiffFont()
		{
			Size = 10;
			FontName = "Tahoma";
			BoldWeight = 400;	
			ColourIndex = 32767;
		}

		/// <summary>
		/// Get the byte array of the font record
		/// </summary>
		internal byte[] GetBytes()
		{
			if (_fontName.Length <= 0)
				return null;
			// Four bytes of id and length, 16 fixed bytes, then two bytes per name character: for
			// "Tahoma" that is 6 * 2 + 20 = 32 bytes, and byte 2 gets 28, the size without the
			// 4-byte prefix.
			int retArrSize = ((_fontNameLen * 2) + 20);
			byte[] retData = new byte[retArrSize];

		    Buffer.BlockCopy(BitConverter.GetBytes((ushort) 49), 0, retData, 0, 2);
			retData[2] = (byte)(((_fontNameLen * 2) + 16));
		    Buffer.BlockCopy(BitConverter.GetBytes(_size), 0, retData, 4, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_attributes), 0, retData, 6, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_colourIndex), 0, retData, 8, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_boldWeight), 0, retData, 10, 2);
		    Buffer.BlockCopy(BitConverter.GetBytes(_superSubScript), 0, retData, 12, 2);
			retData[14] = _underline;
			retData[15] = _family;
			retData[16] = _charset;
			retData[17] = 0;
			retData[18] = _fontNameLen;
			retData[19] = 1;
			// The name follows from offset 20 as UTF-16 little-endian from Encoding.Unicode, two
			// bytes per character, which is why the array was sized from twice the character
			// count.
			var fontNameBytes = Encoding.Unicode.GetBytes(_fontName);
		    Buffer.BlockCopy(fontNameBytes, 0, retData, 20, fontNameBytes.Length);
			return retData;
		}
		#region internal properties

		/// <summary>
		/// The field holds twentieths of a point: setting 10 stores 200, and reading gives 200 / 20
		/// = 10; the product is cut to 16 bits, so values above 3276 wrap.
		/// </summary>
		internal ushort Size{
			get { 
				return (ushort)(_size / 20);
			}
			set {
				_size = (ushort)(value * 20);
			}
		}

		internal ushort Attributes{
			set {
				_attributes = value;
				// Bit 0 also forces the bold weight to 700, so whichever of Attributes and
				// BoldWeight is set last decides the weight.
				if ((value & 1) != 0)
					_boldWeight = 700;
			}
		}

		internal ushort ColourIndex{
			set {
				_colourIndex = value;
			}
		}

		internal ushort BoldWeight{
			set {
				_boldWeight = value;
			}
		}

		internal ushort Escapement{
			set {
				_superSubScript = value;
			}
		}

		internal byte Underline{
			set {
				_underline = value;
			}
		}

		internal byte Family{
			set {
				_family = value;
			}
		}

		internal byte Charset{
			set {
				_charset = value;
			}
		}

		internal string FontName{
			set {
				// The character count is kept beside the name because GetBytes sizes the record
				// and fills byte 18 from this count rather than from the string.
				_fontNameLen = (byte)value.Length;
				_fontName = value;
			}
		}
		#endregion
	}
}
