/*
 * Column types used for grouping. GroupTypeRowColumn adds a Filters collection to a mono column.
 * TableGroupTypeColumn adds a flag for showing the group header. MatrixGroupTypeRowColumn adds
 * subtotal settings and ConvertParent, which builds a matrix column from a plain mono column. In
 * the matrix type, the subtotal text, subtotal style and ShowSubTotal flag meet in the SubTotal
 * getter, which builds a fresh SubTotal each time the subtotal is shown.
 */
using System;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public  class GroupTypeRowColumn: MonoRDLReportColumn
    {
        /// <summary>
        /// Not created lazily, so Filters stays null until a collection is assigned.
        /// </summary>
        private Ease.SearchTools.RDLCObjects.Filters _filters;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public GroupTypeRowColumn(string name): base(name)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        public GroupTypeRowColumn(): base()
        {
        }
        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.RDLCObjects.Filters Filters
        {
            get{return _filters;}
            set{_filters = value;}
        }
    }//end of GroupTypeRowColumn

    /// <summary>
    /// 
    /// </summary>
    public  class TableGroupTypeColumn: GroupTypeRowColumn
    {
        private bool _showGroupHeader;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public TableGroupTypeColumn(string name): base(name)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        public TableGroupTypeColumn(): base()
        {
        }
        /// <summary>
        /// 
        /// </summary>
        public bool ShowGroupHeader
        {
            get { return _showGroupHeader;}
            set {_showGroupHeader = value;}
        }
    }//end of TableGroupTypeColumn

    /// <summary>
    /// 
    /// </summary>
    public  class MatrixGroupTypeRowColumn: GroupTypeRowColumn
    {
        /// <summary>
        /// Subtotals are off by default; the empty text set here is replaced with "Total" by both
        /// constructors.
        /// </summary>
        private bool _showSubTotal = false;
        private string _subTotalText = string.Empty;
        private Ease.SearchTools.RDLCObjects.Style _subTotalStyle;
        private Ease.SearchTools.RDLCObjects.SubTotal _subTotal = null;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public MatrixGroupTypeRowColumn(string name): base(name)
        {
            // Assigns the field directly, so no SubTotal object is built during construction.
            this._subTotalText = "Total";
        }
        /// <summary>
        /// 
        /// </summary>
        public MatrixGroupTypeRowColumn(): base()
        {
            this._subTotalText = "Total";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public static MatrixGroupTypeRowColumn ConvertParent(Ease.SearchTools.RDLCObjects.MonoRDLReportColumn column)
        {
            // Copies name, caption, size, data type, styles, sortings and expression from the
            // source column. Filters is cleared and the subtotal text is left empty, unlike the
            // "Total" the constructors give.
            Ease.SearchTools.RDLCObjects.MatrixGroupTypeRowColumn matrixColumn = new MatrixGroupTypeRowColumn(column.ColumnName);
            matrixColumn.ColumnCaption = column.ColumnCaption;
            matrixColumn.ColumnHeight = column.ColumnHeight;
            matrixColumn.ColumnWidth = column.ColumnWidth;
            matrixColumn.DataType = column.DataType;
            matrixColumn.DetailStyle = column.DetailStyle;
            matrixColumn.HeaderStyle = column.HeaderStyle;
            matrixColumn.Sortings = column.Sortings;
            matrixColumn.SortOrder = column.SortOrder;
            matrixColumn.Filters = null;
            // Writes the field instead of calling SubTotalText, so the setter's SubTotal rebuild
            // does not run.
            matrixColumn._subTotalText = string.Empty;
            matrixColumn.Expression = column.Expression;
            return matrixColumn;
        }//end of ConvertParent method

        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.RDLCObjects.Style SubTotalStyle
        {
            get
            {
                if (_subTotalStyle == null)
                {
                    // Created on first read, which also happens when the SubTotalText setter
                    // builds a SubTotal from it.
                    _subTotalStyle = new Style();
                }
                return _subTotalStyle;
            }
            set { _subTotalStyle = value; }
        }//end of SubTotalStyle property

        /// <summary>
        /// 
        /// </summary>
        public bool ShowSubTotal
        {
            get { return _showSubTotal; }
            set { _showSubTotal = value; }
        }//end of ShowSubTotal property

        /// <summary>
        /// 
        /// </summary>
        public string SubTotalText
        {
            get { return _subTotalText; }
            set 
            {
                _subTotalText = value;
                // Non-blank text builds a SubTotal from the current style and text, and blank text
                // clears it. A null value throws when Trim is called.
                if (!_subTotalText.Trim().Equals(string.Empty))
                {
                    _subTotal = new Ease.SearchTools.RDLCObjects.SubTotal(SubTotalStyle, SubTotalText);
                }
                else
                    _subTotal = null;
             }
        }

        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.RDLCObjects.SubTotal SubTotal
        {
            get 
            {
                // The cached _subTotal is ignored here. When ShowSubTotal is true, a new SubTotal
                // is built from the current style and text on every read. When it is false, null
                // is returned whatever text has been set.
                if (_showSubTotal)
                {
                    _subTotal = new Ease.SearchTools.RDLCObjects.SubTotal(SubTotalStyle, _subTotalText);
                    return _subTotal;
                }
                else
                    return null; 
            }
        }//end of SubTotal property
    }//end of MatrixGroupTypeRowColumn class
}
