using System;
using System.Globalization;
using System.Linq;
using System.Text;

using Ease.Excel.Formulas;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
    /// <summary>
    /// Represents a Cell of an Excel Sheet.
    /// </summary>
    public class Cell
    {
        #region Private Data Members
        private Formula _formula;
        private object _resolvedValue;
        private XlsBiffRKCell _integer;
        private XlsBiffBlankCell _blank;
        private XlsBiffNumberCell _float;
        private XlsBiffLabelSSTCell _label;
        private ushort _col;
        private ushort _row;
        private ushort _sheetNumber;
        private ushort _styleIndex;
        private UInt32 _SSTIndex;
        private WorkBook _workbook;
        private object _value;
        private CellStyle _cellStyle;
        #endregion

        #region Constructor and Destructors.
        public Cell()
        {
            _cellStyle = new CellStyle();
            _styleIndex = 0x0;
        }
        ~Cell()
        {
            _blank = null;
            _label = null;
            _integer = null;
            _float = null;
            _cellStyle = null;
        }
        #endregion

        #region Member Functions

        /// <summary>
        /// Only runs for a non-empty value. Workbook must already be set because its ExternSheet
        /// and SheetNames are read.
        /// </summary>
        internal void Calculate(object sheetCells)
        {
            if (_value == null || _value.ToString().Length <= 0) return;
            if (_formula == null) _formula = new Formula();
            _formula.ExternSheet = Workbook.ExternSheet;
            _formula.FormulaString = _value.ToString();
            _formula.ThisSheetNumber = _sheetNumber;
            _formula.SheetNames = Workbook.SheetNames;
            _resolvedValue = _formula.CalculateCell(sheetCells);
            if (CalculationResolved) _formula.Result = Convert.ToDouble(_resolvedValue);
        }
        /// <summary>
        /// The value other formulas read: a formula's calculated result (empty until resolved), or
        /// any other cell's value.
        /// </summary>
        internal object CalculatedValue
        {
            get { return CellType == ExcelCellTypeEnum.FORMULA ? _resolvedValue : _value; }
        }
        /// <summary>
        /// Gets True if the calculation could be resolved. otherwise returns false.
        /// </summary>
        internal bool CalculationResolved
        {
            get
            {
                // Resolved only when the stored result is non-empty and parses as a number.
                if (_resolvedValue == null || _resolvedValue.ToString().Length <= 0) return false;
                return Global.IsNumeric(Convert.ToString(_resolvedValue, CultureInfo.InvariantCulture));
            }
        }
        /// <summary>
        /// Gets thje cell type of this cell.
        /// </summary>
        /// <remarks>The cell type is determined based on the Value property</remarks>
        internal ExcelCellTypeEnum CellType
        {
            get
            {
                // Null or empty values count as blank. The order of the checks matters because a
                // formula is a string that starts with '='.
                if (_value == null || _value.ToString().Length <= 0) return ExcelCellTypeEnum.BLANK;
                if (_value.GetType() == typeof(System.String))
                {
                    if (_value.ToString().Substring(0, 1) == "=") return ExcelCellTypeEnum.FORMULA;
                    return ExcelCellTypeEnum.LABEL;
                }
                if (_value.GetType() == typeof(System.Byte) ||
                    _value.GetType() == typeof(System.Int16) ||
                    _value.GetType() == typeof(System.UInt16) ||
                    _value.GetType() == typeof(System.Int32) ||
                    _value.GetType() == typeof(System.UInt32) ||
                    _value.GetType() == typeof(System.Int64) ||
                    _value.GetType() == typeof(System.UInt64) ||
                    _value.GetType() == typeof(System.Decimal) ||
                    _value.GetType() == typeof(System.Double) ||
                    _value.GetType() == typeof(System.Single)) return ExcelCellTypeEnum.NUMBER;
                if (_value.GetType() == typeof(System.DateTime)) return ExcelCellTypeEnum.DATE;
                // Booleans, chars and any other type are rejected.
                throw new Exception("Invalid use of data type.");
            }
        }
        /// <summary>
        /// Gets or sets the column number of this cell (0-based.)
        /// </summary>
        internal ushort ColumnNumber
        {
            get { return _col; }
            // A ushort can never be below zero, so the clamp never changes the value.
            set { _col = value < 0 ? (ushort)0 : value; }
        }
        /// <summary>
        /// Gets the cell reference of this cell.
        /// </summary>
        internal string CellReference
        {
            get
            {
                return Global.ConvertColRowToRef(_col, _row);
            }
        }
        /// <summary>
        /// Gets True if this cell has a thick border above. otherwise returns false.
        /// </summary>
        internal bool HasThickBorderAbove
        {
            get { return _cellStyle.TopLineStyle == LineStyleEnum.Double || _cellStyle.TopLineStyle == LineStyleEnum.Thick; }
        }
        /// <summary>
        /// Gets True if this cell has a thick border below. Otherwise returns false.
        /// </summary>
        internal bool HasThickBorderBelow
        {
            get { return _cellStyle.BottomLineStyle == LineStyleEnum.Double || _cellStyle.BottomLineStyle == LineStyleEnum.Thick; }
        }
        /// <summary>
        /// Gets or sets the row number of this cell (0-based.)
        /// </summary>
        internal ushort RowNumber
        {
            get { return _row; }
            set { _row = value < 0 ? (ushort)0 : value; }
        }
        /// <summary>
        /// Gets or sets the sheet number of this sheet.
        /// </summary>
        internal ushort SheetNumber
        {
            get { return _sheetNumber; }
            set { _sheetNumber = value; }
        }
        /// <summary>
        /// Gets or sets the style of this cell.
        /// </summary>
        internal ushort StyleIndex
        {
            get { return _styleIndex; }
            set { _styleIndex = value; }
        }
        /// <summary>
        /// Gets or sets the SST(Shared String Table) Index of this cell.
        /// </summary>
        internal UInt32 SSTindex
        {
            get { return _SSTIndex; }
            set { _SSTIndex = value; }
        }
        internal WorkBook Workbook
        {
            get { return _workbook; }
            set { _workbook = value; }
        }
        /// <summary>
        /// Serializes the byte code for this cell.
        /// </summary>
        /// <returns>Array of bytes representing this cell.</returns>
        internal Byte[] WriteCell()
        {
            // CellType is recomputed on every check and throws for unsupported types before any
            // bytes are written.
            if (CellType == ExcelCellTypeEnum.BLANK)
            {
                if (_blank == null) _blank = new XlsBiffBlankCell();
                _blank.XFormat = _styleIndex;
                _blank.RowIndex = _row;
                _blank.ColumnIndex = _col;
                return _blank.GetBytes();
            }
            if (CellType == ExcelCellTypeEnum.LABEL)
            {
                // This cannot be reached for an empty string because CellType already reports that
                // as BLANK.
                if (_value == null || _value.ToString().Length <= 0)
                {
                    if (_blank == null) _blank = new XlsBiffBlankCell();
                    _blank.XFormat = _styleIndex;
                    _blank.RowIndex = _row;
                    _blank.ColumnIndex = _col;
                    return _blank.GetBytes();
                }
                if (_label == null) _label = new XlsBiffLabelSSTCell();
                _label.XFormat = _styleIndex;
                _label.RowIndex = _row;
                _label.ColumnIndex = _col;
                // The SST index must already point at this cell's text in the workbook's shared
                // string table.
                _label.SSTIndex = _SSTIndex;
                return _label.GetBytes();
            }
            if (CellType == ExcelCellTypeEnum.FORMULA)
            {
                if (_formula == null) _formula = new Formula();
                _formula.ExternSheet = Workbook.ExternSheet;
                _formula.CellStyle = _styleIndex;
                _formula.Row = _row;
                _formula.Column = _col;
                _formula.FormulaString = _value.ToString();
                return _formula.Serialize();
            }
            if (CellType == ExcelCellTypeEnum.DATE)
            {
                // A date with a time part has a fractional OA date and is written as a double. A
                // whole day is written as an RK integer.
                string oaDate = ((DateTime)_value).ToOADate().ToString(CultureInfo.InvariantCulture);
                if (oaDate.IndexOf('.') != -1)
                {
                    if (_float == null) _float = new XlsBiffNumberCell();
                    _float.XFormat = _styleIndex;
                    _float.RowIndex = _row;
                    _float.ColumnIndex = _col;
                    _float.Value = Convert.ToDouble(oaDate, CultureInfo.InvariantCulture);
                    return _float.GetBytes();
                }
                else
                {
                    if (_integer == null) _integer = new XlsBiffRKCell();
                    _integer.XFormat = _styleIndex;
                    _integer.RowIndex = _row;
                    _integer.ColumnIndex = _col;
                    _integer.RKValue = Convert.ToInt32(oaDate);
                    return _integer.GetBytes();
                }

            }
            if (CellType == ExcelCellTypeEnum.NUMBER)
            {
                // Integers outside the 30-bit signed range of an RK record go in a NUMBER record.
                if (_value.GetType() == typeof(Single) ||
                    _value.GetType() == typeof(Decimal) ||
                    _value.GetType() == typeof(Double) ||
                    _value.GetType() == typeof(Byte) ||
                    Math.Abs(Convert.ToDouble(_value)) >= 0x20000000)
                {
                    if (_float == null) _float = new XlsBiffNumberCell();
                    _float.XFormat = _styleIndex;
                    _float.RowIndex = _row;
                    _float.ColumnIndex = _col;
                    _float.Value = Convert.ToDouble(_value);
                    return _float.GetBytes();
                }
                if (_value.GetType() == typeof(Int16) ||
                    _value.GetType() == typeof(UInt16) ||
                    _value.GetType() == typeof(Int32) ||
                    _value.GetType() == typeof(UInt32) ||
                    _value.GetType() == typeof(Int64) ||
                    _value.GetType() == typeof(UInt64))
                {
                    if (_integer == null) _integer = new XlsBiffRKCell();
                    _integer.XFormat = _styleIndex;
                    _integer.RowIndex = _row;
                    _integer.ColumnIndex = _col;
                    _integer.RKValue = Convert.ToInt32(_value);
                    return _integer.GetBytes();
                }
            }
            // Types that no branch handles give null, and no record is written for them.
            return null;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Gets or sets the value of this cell.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                if (_value != null && _value.GetType() == typeof(string))
                {
                    // For formulas the previous resolved value is kept until Calculate runs.
                    if (_value.ToString().StartsWith("=")) return;
                }
                // Length is never negative, so any non-null value is copied. Setting null leaves
                // the old resolved value in place.
                if (_value != null && _value.ToString().Length >= 0) _resolvedValue = _value;
            }
        }
        /// <summary>
        /// Gets or sets the style of this cell.
        /// </summary>
        public CellStyle Style
        {
            get { return _cellStyle; }
            set { _cellStyle = value; }
        }
        #endregion
    }
}
