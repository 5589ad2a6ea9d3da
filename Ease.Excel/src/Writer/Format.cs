/*
 * Wraps a format record, passing the format string and index to it and returning its bytes from
 * WriteRecord. FormatUpdated turns true once FormatString is assigned and is never cleared here.
 * Clone copies a null string as empty, so the copy always reports FormatUpdated true. Match
 * compares only the format strings, by value, so formats with equal strings but different indexes
 * match.
 */
using System;
using System.Text;
using System.Data;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	/// <summary>
	/// Class to represent the Format property of a Cell and CellStyle
	/// </summary>
	public class Format
	{
		private XlsBiffFormat _format;
		private ushort _index;
		private string _formatString;
		private bool _formatUpdated = false;

		public Format()
		{
			_format = new XlsBiffFormat();
		}
		
		~Format()
		{
			this._format = null;
		}

		internal Format Clone()
		{
			Format f = new Format();
			f.FormatString = ( _formatString == null ) ? string.Empty : _formatString;
			f.Index = _index;
			return f;
		}
		internal byte[] WriteRecord()
		{
			return _format.GetBytes();
		}

		internal bool Match( Format fmt )
		{
			return _formatString == fmt.FormatString;
		}

		
		internal ushort Index
		{
			get { return _index; }
			set { _index = value; _format.Index = _index; }
		}

 
		public string FormatString
		{
			get { return _formatString; }
			set
			{
				_formatString = value;
				_format.FormatString = _formatString;
				_formatUpdated = true;
			}
		}
		internal bool FormatUpdated
		{
			get { return _formatUpdated; }
		}
	}
}
