using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// ROW record (0x0208), 16 data bytes. The height is kept in pixels and written in twips
	/// (15 a pixel at 96 dpi); an unset height writes the default 0x00FF without the custom
	/// height bit. The column range is written as 0 to 0, which readers accept.
	/// </summary>
	internal class XlsBiffRow
	{
		private ushort _rowIndex;
		private ushort _xFormat = 15;
		private ushort _rowHeightInPixel;
		private bool _hidden;
		private bool _additionalSpaceAbove;
		private bool _additionalSpaceBelow;

		internal ushort RowIndex
		{
			set { _rowIndex = value; }
		}

		internal ushort XFormat
		{
			set { _xFormat = value; }
		}

		internal ushort RowHeightInPixel
		{
			get { return _rowHeightInPixel; }
			set { _rowHeightInPixel = value; }
		}

		internal bool Hidden
		{
			set { _hidden = value; }
		}

		internal bool AdditionalSpaceAbove
		{
			set { _additionalSpaceAbove = value; }
		}

		internal bool AdditionalSpaceBelow
		{
			set { _additionalSpaceBelow = value; }
		}

		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[20];
			uint grbit = 0x100 | ((uint)(_xFormat & 0x0FFF) << 16);

			if (_hidden)
				grbit |= 0x20;
			if (_rowHeightInPixel != 0)
				grbit |= 0x40;
			if (_xFormat != 15)
				grbit |= 0x80;
			if (_additionalSpaceAbove)
				grbit |= 0x10000000;
			if (_additionalSpaceBelow)
				grbit |= 0x20000000;

			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x0208), 0, buffer, 0, 2);
			buffer[2] = 16;
			Buffer.BlockCopy(BitConverter.GetBytes(_rowIndex), 0, buffer, 4, 2);
			//miyRw: the height in twips
			Buffer.BlockCopy(BitConverter.GetBytes(_rowHeightInPixel != 0 ? (ushort)(_rowHeightInPixel * 15) : (ushort)0x00FF), 0, buffer, 10, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(grbit), 0, buffer, 16, 4);
			return buffer;
		}
	}
}
