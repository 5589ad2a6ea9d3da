using System.Text;
using System.Data;
using Ease.Excel.Common;


namespace Ease.Excel.Writer
{
	/// <summary>
	/// Row class that has its own parameters and acts as data source for cells in a worksheet
	/// </summary>
	public class Row
	{
		private Cell [] _arrCells;
		private XlsBiffRow _row;
		private bool _initFirst = false;
		private bool _initLast = false;
		private ushort _firstCol = 0;
		private ushort _lastCol = 0;
		private ushort _sheetNumber;
		private CellStyle _cellStyle;
		private ushort _rowNumber;
		private ushort _styleIndex;
		private bool _hidden;
		private ushort _rowBlock;
		private int _streamPosition;
	

		public Row()
		{
			// There are 256 fixed slots, one a BIFF8 column. Cell, AddCell and DeleteCell accept
			// indexes 0 to 255 and throw outside that range, except that Cell returns null for -1.
			_arrCells = new Cell[256];
			_row = new Ease.Excel.Common.XlsBiffRow();
			_cellStyle = new CellStyle();
			_styleIndex = 15;				// default row style
			_firstCol = 0;					// used to set dimensions
			_lastCol = 0;
			_initFirst = true;
			_initLast = true;
		}
		
		~Row()
		{
			_row = null;
			_cellStyle = null;
		}
		
		#region Internal Methods

		internal Cell Cell( int index )
		{
			if ( -1 == index )
				return null;
			return _arrCells [ index ];
		}
		internal ushort FirstUsedCol
		{
			get { return  _firstCol; }
		}
		internal ushort LastUsedCol
		{
			get { return  _lastCol; }
		}
		internal ushort SheetNumber
		{
			set	{ _sheetNumber = value;	}
		}
		internal void DeleteCell( int index )
		{
				_arrCells[index] = null;
		}

		internal void AddCell ( int index, Cell cell )
		{
			_arrCells [ index ] = cell;
		}

		/// <summary>
		/// The first call sets both first and last to that column. After that, a lower column moves
		/// the first, and a higher one the last. For example, columns 5, 2, 9 give first 2 and
		/// last 9, while a lone 5 gives last 5.
		/// </summary>
		internal void SetFirstLastCol( ushort column )
		{
			// Calculates First and Last columns in the row to be used to update Workbook
			// dimension records
			if ( _initFirst )
			{
				_initFirst = false;
				_firstCol = column;
			}
			else if ( column < _firstCol )
				_firstCol = column;

			if ( _initLast )
			{
				_lastCol = column;
				_initLast = false;
			}
			else if ( column > _lastCol )
				_lastCol = column;
		}



		internal byte[] WriteRecord()
		{
			return _row.GetBytes();
		}

		#endregion
		#region Public Properties
		public CellStyle Style
		{
			get { return _cellStyle;}
		}
		/// <summary>
		/// These setters also push the value into the row record, so WriteRecord reflects them.
		/// </summary>
		internal ushort RowNumber
		{
			get { return _rowNumber; }
			set { _rowNumber = value; _row.RowIndex = value; }
		}
		internal ushort StyleIndex
		{
			get { return _styleIndex; }
			set { _styleIndex = value; _row.XFormat = value;}
		}
		public ushort Height
		{
			get { return _row.RowHeightInPixel; }
			set { _row.RowHeightInPixel = value; }
		}
		public bool Hidden
		{
			get {return _hidden;}
			set {_hidden=value; _row.Hidden = value;}
		}
		internal ushort RowBlock
		{
			get { return _rowBlock; }
			set { _rowBlock = value; }
		}
		internal bool AdditionalSpaceAbove
		{
			set { _row.AdditionalSpaceAbove = value;}
		}
		internal bool AdditionalSpaceBelow
		{
			set {_row.AdditionalSpaceBelow = value;}
		}
		internal int StreamPosition 
		{
			get { return _streamPosition; }
			set { _streamPosition = value; }
		}
		#endregion
	}
}
