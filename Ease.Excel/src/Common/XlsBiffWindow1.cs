/*
 * Builds the fixed 22-byte WINDOW1 record: a 4-byte header followed by 18 data bytes, filled from
 * values the setters collect. Nothing is read back from the record, so any field left unset is
 * written as 0.
 */
using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// WINDOW1 record (0x003D): the workbook window, its size in twips, its bars and tabs.
	/// </summary>
	internal class XlsBiffWindow1
	{
		private ushort _width;
		private ushort _height;
		/// <summary>
		/// Holds the option bits. Each bool setter changes only its own bit, so the setters can be
		/// called in any order and any number of times.
		/// </summary>
		private Window1Flags _flags;
		private ushort _activeTab;
		private ushort _selectedTabCount;
		private ushort _tabRatio;

		internal ushort ActiveTab
		{
			set { _activeTab = value; }
		}

		internal ushort Width
		{
			set { _width = value; }
		}

		internal ushort Height
		{
			set { _height = value; }
		}

		internal bool VerticalScrollBar
		{
			set { SetFlag(Window1Flags.VScrollVisible, value); }
		}

		internal bool HorizontalScrollBar
		{
			set { SetFlag(Window1Flags.HScrollVisible, value); }
		}

		internal bool DisplayTabsAtBottom
		{
			set { SetFlag(Window1Flags.WorkbookTabs, value); }
		}

		internal ushort SelectedTabCount
		{
			set { _selectedTabCount = value; }
		}

		internal ushort TabRatio
		{
			set { _tabRatio = value; }
		}

		private void SetFlag(Window1Flags flag, bool value)
		{
			// Ors the bit in for true and masks it out for false, leaving the other bits as they
			// are.
			_flags = value ? _flags | flag : _flags & ~flag;
		}

		internal byte[] GetBytes()
		{
			// The new array is zero-filled, so the window position at bytes 4 to 7 and the first
			// visible tab at 16 need no writes.
			byte[] buffer = new byte[22];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x003D), 0, buffer, 0, 2);
			buffer[2] = 18;
			//window position 0,0 then its size
			Buffer.BlockCopy(BitConverter.GetBytes(_width), 0, buffer, 8, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(_height), 0, buffer, 10, 2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)_flags), 0, buffer, 12, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(_activeTab), 0, buffer, 14, 2);
			//first visible tab stays 0
			Buffer.BlockCopy(BitConverter.GetBytes(_selectedTabCount), 0, buffer, 18, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(_tabRatio), 0, buffer, 20, 2);
			return buffer;
		}
	}
}
