/*
 * Wraps one default column width record: WriteRecord returns its bytes, and StreamOffset only
 * keeps a position that callers set and read.
 */
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	internal class DefaultColumnWidth
	{
		private XlsBiffDefaultColumnWidth _def;
		private uint _streamOffset;

		public DefaultColumnWidth()
		{
			_def = new XlsBiffDefaultColumnWidth();
		}

		~DefaultColumnWidth()
		{
			_def = null;
		}

		internal byte[] WriteRecord()
		{
			return _def.GetBytes();
		}

		internal uint StreamOffset{
			get {
				return _streamOffset;
			}
			set {
				_streamOffset = value;
			}
		}
	}
}
