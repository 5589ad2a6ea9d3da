using System.Text;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	/// <summary>
	/// Page header of a worksheet
	/// </summary>
	public class Header : HeaderFooterBase
	{
		private XlsBiffHeader _header;

		public Header()
		{
			_hdrFtr = string.Empty;
			_header = new XlsBiffHeader();
		}

		~Header()
		{
			_header = null;
		}

		internal byte[] WriteRecord()
		{
			// Returns null for empty text, and callers must then skip the record.
			if ( _hdrFtr.Length <= 0 )
				return null;

			// Text without a section code goes to the left section
			string section = ( _hdrFtr.Length >= 2 ) ? _hdrFtr.Substring( 0, 2 ) : string.Empty;
			switch ( section )
			{
				case "&L":
				case "&C":
				case "&R":
					break;
				default:
					// The prefixed text is stored back, so a second call finds &L and does not add
					// the prefix again.
					_hdrFtr = string.Format( "&L{0}", _hdrFtr );
					break;
			}

			// Latin-1 or UTF-16LE, as the SST writes strings.
			byte[] bytes = Common.XlsBiffSST.GetStringBytes( _hdrFtr );
			_header.Value = bytes;
			return _header.GetBytes();
		}
	}
}
