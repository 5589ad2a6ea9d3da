/*
 * Describes one run of columns. SetColumnStyle stores the range and style index, which the
 * internal getters report back, and copies range, width, style and hidden flag into an
 * XlsBiffColumn record that WriteRecord serialises. Call SetColumnStyle before WriteRecord, or the
 * record keeps its defaults.
 */
using System.Linq;
using System.Text;
namespace Ease.Excel.Writer
{
    using Ease.Excel.Common;
    public class Column
    {
        private ushort _to;
        private ushort _from;
        private ushort _styleIndex;
        private XlsBiffColumn _column;

        public Column()
        {
            _column = new XlsBiffColumn();
        }
        
        ~Column()
        {
            _column = null;
        }

        internal byte[] WriteRecord()
        {
            return _column.GetBytes();
        }

        internal ushort FromColumn
        {
            get { return _from; }
        }
        internal ushort ToColumn
        {
            get { return _to; }
        }
        internal ushort StyleIndex
        {
            get { return _styleIndex; }
        }

        internal void SetColumnStyle(ushort from, ushort to, ushort width, ushort styleIndex)
        {
            // The short overload leaves the columns visible.
            SetColumnStyle(from, to, width, styleIndex, false);
        }
        internal void SetColumnStyle(ushort from, ushort to, ushort width, ushort styleIndex, bool hidden)
        {
            _from = from;
            _to = to;
            _styleIndex = styleIndex;

            _column.Hidden = hidden;
            _column.FirstDefinedColumn = from;
            _column.LastDefinedColumn = to;
            _column.Width = width;
            _column.XFormat = styleIndex;
        }
    }
}
