using System.Text;

using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
#if XFALSE
    public
#else
    internal
#endif
    class DBCell
    {
        private XlsBiffDbCell _dbCell;
        public DBCell()
        {
            this._dbCell = new XlsBiffDbCell();
        }
        ~DBCell()
        {
            this._dbCell = null;
        }
        internal byte[] WriteRecord()
        {
            return this._dbCell.GetBytes();
        }
        private int _rowOffset;
        internal int RowOffset
        {
            get
            {
                return _rowOffset;
            }
            set
            {
                _rowOffset = value;
                this._dbCell.RowAddress = value;
            }
        }
        private uint[] _cellOffsets;
        internal uint[] CellOffsets
        {
            get
            {
                return _cellOffsets;
            }
            set
            {
                _cellOffsets = value;
                this._dbCell.CellAddresses = value;
            }
        }
        private uint _streamOffset;
        internal uint StreamOffset
        {
            get
            {
                return _streamOffset;
            }
            set
            {
                _streamOffset = value;
            }
        }
    }
}
