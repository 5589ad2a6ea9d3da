/*
 * Turns a MatrixComponent into an RDL MatrixType. The constructor stores the component, dataset
 * name and z-index, then runs CreateMatrix. CreateMatrix pairs each element value with its element
 * name in two parallel lists in a fixed order, and calls helpers for the column and row groupings,
 * corner, filters, matrix columns and matrix rows. Layout depends on ShowstaticField. At column
 * level, data fields become matrix columns inside one row. At row level, each data field gets its
 * own row. In both cases a static grouping is added when there is more than one data field. Any
 * failure clears the matrix and MatrixCreated and rethrows the error wrapped with an "Error::"
 * prefix.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.SearchTools.Objects;
namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    ///  Class to generate RDLC from MatrixReportComponent
    /// </summary>
    internal class MatrixRDLSchemaBuilder
    {
        /// <summary>
        /// Source component; every helper below reads its fields, so it must be set before
        /// CreateMatrix runs.
        /// </summary>
        private MatrixComponent _mc = null;
        private Rdl.MatrixType _matrix = null;
        private bool _matrixCreated = false;
        //MatrixType Variables
        private string _bookMark = string.Empty;
        private string _cellDataElementName = string.Empty;
        private Rdl.ColumnGroupingsType _columnGroupings = null;
        private Rdl.RowGroupingsType _rowGroupings = null;
        private Rdl.CornerType _corner = null;
        private Rdl.CustomPropertiesType _customProperties = null;
        /// <summary>
        /// Written unconditionally as CellDataElementOutput.
        /// </summary>
        private Rdl.MatrixTypeCellDataElementOutput _mtcdOutput = Rdl.MatrixTypeCellDataElementOutput.Output;
        /// <summary>
        /// Written unconditionally as DataElementOutput.
        /// </summary>
        private Rdl.MatrixTypeDataElementOutput _mtdOutPut = Rdl.MatrixTypeDataElementOutput.Auto;
        private string _dataElementName = string.Empty;
        private string _dataSetName = string.Empty;
        private Rdl.FiltersType _filters = null;
        private uint _groupsBeforeRowHeaders = 0;
        /// <summary>
        /// Kept as 11pt unless the component's Height is positive.
        /// </summary>
        private string _hight = "11pt";
        private bool _keepTogether = false;
        private string _label = string.Empty;
        /// <summary>
        /// Kept as 5pt unless the component's Left is zero or more.
        /// </summary>
        private string _left = "5pt";
        private string _top = "5pt";
        private string _linkToChild = string.Empty;
        private Rdl.MatrixColumnsType _matrixColumns = null;
        private string _noOfRows = string.Empty;
        private Rdl.MatrixRowsType _matrixRows = null;
        private bool _pageBreakAtEnd = false;
        private bool _pageBreakAtStart = false;
        private string _repeatWith = string.Empty;
        private string _toolTip = string.Empty;
        private Rdl.VisibilityType _visibility = null;
        /// <summary>
        /// Stays empty, and Width is omitted, unless the component's Width is positive.
        /// </summary>
        private string _width = string.Empty;
        /// <summary>
        /// Taken from the constructor and written as the last element.
        /// </summary>
        private uint _zindex = 0;

        /******************************************************************************/

        internal MatrixRDLSchemaBuilder(MatrixComponent mc, string datasetName,int zindex)
        {
            try
            {
                // A null component is rejected before any state is stored.
                if (mc == null)
                {
                    throw new Exception("Invalid Report Type. (Source :: RDLSchemaBuilderForMatrix Initializer)");
                }
                _mc = mc;
                // Convert.ToUInt32 throws OverflowException for a negative zindex, and the catch
                // rethrows it unchanged.
                _zindex = Convert.ToUInt32(zindex);
                _dataSetName = datasetName;
                // CreateMatrix reads _mc and _dataSetName, so both are assigned first.
                CreateMatrix();
            }
            catch (Exception ex) { throw ex; }
        }//Constructor End

        /******************************************************************************/
        public Rdl.MatrixType Matrix
        {
            get
            {
                return _matrix;
            }
        }//Method End

        /******************************************************************************/
        public bool MatrixCreated
        {
            get
            {
                return this._matrixCreated;
            }
        }//Method End

        /******************************************************************************/

        // Creating Matrix
        private void CreateMatrix()
        {
            // Values and their element names go into two lists that grow together. Every value
            // added is paired with its name, and the pair order becomes the order in Items and
            // ItemsElementName.
            List<object> items = new List<object>();
            List<Rdl.ItemsChoiceType19> elements = new List<Rdl.ItemsChoiceType19>();
            try
            {
                _matrix = new Rdl.MatrixType();

                //Action Type
                ActionTypeRDLSchemaBuilder action = new ActionTypeRDLSchemaBuilder();
                // The action builder takes no arguments; its entry is included only when it
                // reports success.
                if (action.ActionTypeCreated)
                {
                    items.Add(action.ActionType);
                    elements.Add(Rdl.ItemsChoiceType19.Action);
                }

                //Book Mark Type
                if (!_bookMark.Trim().Equals(string.Empty))
                {
                    // Reached only for non-blank text. Optional strings throughout this method are
                    // trimmed, so whitespace-only values are skipped too.
                    items.Add(_bookMark);
                    elements.Add(Rdl.ItemsChoiceType19.Bookmark);
                }

                //CellDataElementname Type
                if (!_cellDataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_cellDataElementName);
                    elements.Add(Rdl.ItemsChoiceType19.CellDataElementName);
                }

                //CelldataElementOutput
                items.Add(_mtcdOutput);
                // Written unconditionally with the field's default value.
                elements.Add(Rdl.ItemsChoiceType19.CellDataElementOutput);

                // ColumnGroupings Type
                this.CreateColumnGroupings();
                // CreateColumnGroupings assigns a new object before filling it; a grouping that
                // cannot be built throws from inside that method.
                if (_columnGroupings != null)
                {
                    items.Add(_columnGroupings);
                    elements.Add(Rdl.ItemsChoiceType19.ColumnGroupings);
                }
                else { throw new Exception("Column Field must be specified"); };

                // RowGroupings Type
                this.CreateRowGroupings();
                if (_rowGroupings != null)
                {
                    items.Add(_rowGroupings);
                    elements.Add(Rdl.ItemsChoiceType19.RowGroupings);
                }
                else { throw new Exception("Row Field must be specified"); };

                //Corner
                this.CreateCorner();
                // The corner stays null, and is left out, when its textbox builder reports
                // failure.
                if (_corner != null)
                {
                    items.Add(_corner);
                    elements.Add(Rdl.ItemsChoiceType19.Corner);
                }

                //Custom Properties
                this.CreateCustomProperties();
                // CreateCustomProperties leaves this field null, so no CustomProperties entry is
                // added.
                if (_customProperties != null)
                {
                    items.Add(_customProperties);
                    elements.Add(Rdl.ItemsChoiceType19.CustomProperties);
                }

                //Data Element name
                if (!_dataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_dataElementName);
                    elements.Add(Rdl.ItemsChoiceType19.DataElementName);
                }

                //Data Element output
                items.Add(_mtdOutPut);
                elements.Add(Rdl.ItemsChoiceType19.DataElementOutput);

                //Data Set Name
                if (!_dataSetName.Trim().Equals(string.Empty))
                {
                    // The dataset name passed to the constructor; a blank name omits DataSetName.
                    items.Add(_dataSetName);
                    elements.Add(Rdl.ItemsChoiceType19.DataSetName);
                }

                //Filters
                _filters = this.CreateFilters(_mc.Filters);
                // CreateFilters returns null for a null or empty filter collection, so Filters
                // appears only when the component has at least one filter.
                if (_filters != null && _filters.Filter.Length > 0)
                {
                    items.Add(_filters);
                    elements.Add(Rdl.ItemsChoiceType19.Filters);
                }

                //Groups before row headers
                items.Add(_groupsBeforeRowHeaders);
                // GroupsBeforeRowHeaders and KeepTogether are always written, with their defaults
                // of 0 and false.
                elements.Add(Rdl.ItemsChoiceType19.GroupsBeforeRowHeaders);

                //Keep TOgether
                items.Add(_keepTogether);
                elements.Add(Rdl.ItemsChoiceType19.KeepTogether);

                //Label
                if (!_label.Trim().Equals(string.Empty))
                {
                    items.Add(_label);
                    elements.Add(Rdl.ItemsChoiceType19.Label);
                }

                //Label
                if (!_label.Trim().Equals(string.Empty))
                {
                    items.Add(_label);
                    elements.Add(Rdl.ItemsChoiceType19.Label);
                }
                
                //Height
                if (_mc.Height > 0)
                {
                    // Height is in points and uses the invariant culture, so 12.5 becomes "12.5pt"
                    // whatever the machine locale. Zero or negative keeps 11pt.
                    _hight = string.Format(CultureInfo.InvariantCulture, "{0}pt", _mc.Height);
                }
                if (!_hight.Trim().Equals(string.Empty))
                {
                    items.Add(_hight);
                    elements.Add(Rdl.ItemsChoiceType19.Height);
                }

                //Layout Direction
                items.Add(Rdl.MatrixTypeLayoutDirection.LTR);
                // Layout direction is fixed to left-to-right.
                elements.Add(Rdl.ItemsChoiceType19.LayoutDirection);

                //Left
                if (_mc.Left >= 0)
                {
                    // Zero is accepted here and gives "0pt"; only a negative Left keeps the 5pt
                    // default.
                    _left = string.Format(CultureInfo.InvariantCulture, "{0}pt", _mc.Left);
                }
                items.Add(_left);
                elements.Add(Rdl.ItemsChoiceType19.Left);

                //Top
                if (_mc.Top >= 0)
                {
                    // Top is in points, as Left is, and zero is moved down to 0.75in. A negative Top
                    // keeps "5pt".
                    _top = _mc.Top == 0 ? "0.75in" : string.Format(CultureInfo.InvariantCulture, "{0}pt", _mc.Top);
                }
                items.Add(_top);
                elements.Add(Rdl.ItemsChoiceType19.Top);
                
                //Link to child
                if (!_linkToChild.Trim().Equals(string.Empty))
                {
                    items.Add(_top);
                    elements.Add(Rdl.ItemsChoiceType19.LinkToChild);
                }

                //Matrix Collumn
                _matrixColumns = this.CreateMatrixColumns();
                // CreateMatrixColumns returns a new object in every case.
                if (_matrixColumns != null)
                {
                    items.Add(_matrixColumns);
                    elements.Add(Rdl.ItemsChoiceType19.MatrixColumns);
                }
                else { throw new Exception("Matrix Column Field must be specified"); };

                //NoRows
                if (!_noOfRows.Trim().Equals(string.Empty))
                {
                    // NoRows is written only when _noOfRows holds text; the field starts empty.
                    items.Add(_noOfRows);
                    elements.Add(Rdl.ItemsChoiceType19.NoRows);
                }

                //Matrix Rows
                this.CreateMatrixRows();
                if (_matrixRows != null)
                {
                    // The matrix rows follow MatrixColumns and NoRows in the element list.
                    items.Add(_matrixRows);
                    elements.Add(Rdl.ItemsChoiceType19.MatrixRows);
                }
                else { throw new Exception("MatrixRows must be specified"); };


                //PageBreakAtEnd
                items.Add(_pageBreakAtEnd);
                // Both page-break flags are always written, with their false defaults.
                elements.Add(Rdl.ItemsChoiceType19.PageBreakAtEnd);

                //PageBreakAtStart
                items.Add(_pageBreakAtStart);
                elements.Add(Rdl.ItemsChoiceType19.PageBreakAtStart);

                //RepeatWith
                if (!_repeatWith.Trim().Equals(string.Empty))
                {
                    items.Add(_repeatWith);
                    elements.Add(Rdl.ItemsChoiceType19.RepeatWith);
                }

                //Style Type
                StyleTypeRDLSchemaBuilder style = new StyleTypeRDLSchemaBuilder(_mc.Style);
                // The style comes from the component's Style and is included only when the builder
                // reports success.
                if (style.StyleTypeCreated)
                {
                    items.Add(style.StyleType);
                    elements.Add(Rdl.ItemsChoiceType19.Style);
                }

                //Tooltip
                if (!_toolTip.Trim().Equals(string.Empty))
                {
                    items.Add(_toolTip);
                    elements.Add(Rdl.ItemsChoiceType19.ToolTip);
                }

                //Visibility
                if (_visibility != null)
                {
                    items.Add(_visibility);
                    elements.Add(Rdl.ItemsChoiceType19.Visibility);
                }

                //Width
                if (_mc.Width > 0)
                {
                    // Width is in inches, unlike Height and Left in points: a Width of 4 gives
                    // "4in".
                    _width = string.Format(CultureInfo.InvariantCulture, "{0}in", _mc.Width);
                }
                if (!_width.Trim().Equals(string.Empty))
                {
                    items.Add(_width);
                    elements.Add(Rdl.ItemsChoiceType19.Width);
                }


                //zIndex
                items.Add(_zindex);
                // zIndex comes last among the elements.
                elements.Add(Rdl.ItemsChoiceType19.ZIndex);

                //add items and formatItens to _matrix
                if (elements != null && elements.Count > 0 && items != null && items.Count > 0 && elements.Count == items.Count)
                {
                    // The lists are copied only when both are non-empty and of equal length.
                    // Otherwise Items stays unset and MatrixCreated stays false, but the matrix is
                    // still named.
                    _matrix.Items = new object[items.Count];
                    _matrix.ItemsElementName = new Rdl.ItemsChoiceType19[elements.Count];
                    for (int i = 0; i < elements.Count; i++) { _matrix.Items[i] = items[i]; _matrix.ItemsElementName[i] = elements[i]; }
                    _matrixCreated = true;
                }

                //Naming the Matrix
                _matrix.Name = "Matrix_" + CurrentReporContext.GetNextNo().ToString();
            }
            catch (Exception ex)
            {
                // Clearing both fields stops Matrix and MatrixCreated from exposing a partly built
                // object; the original exception is kept as the inner exception.
                this._matrixCreated = false;
                this._matrix = null;
                throw new Exception("Error::" + ex.Message, ex);
            }
        }//end of Method

        #region Column Groupings

        /******************************************************************************/
        
        //Create Columngroupings
        private void CreateColumnGroupings()
        {
            this._columnGroupings = new Rdl.ColumnGroupingsType();
            // There is one grouping per column field, plus one slot for a static data-field
            // grouping when static fields are shown at column level with more than one data
            // field. Example: 2 column fields and 3 data fields give 3 slots.
            int col = _mc.ColumnFiels.Count;
            if (_mc.ShowstaticField == ShowStaticField.AtColumnLevel && _mc.DataFields.Count > 1) col++;
            this._columnGroupings.ColumnGrouping = new Rdl.ColumnGroupingType[col];
            for (int i = 0; i < _mc.ColumnFiels.Count; i++)
            {
                // Each column field is cast to MatrixGroupTypeRowColumn; an entry of another type
                // throws InvalidCastException.
                DynamicColumnGroupingTypeRDLSchemaBuilder dColumnGroup = new DynamicColumnGroupingTypeRDLSchemaBuilder((MatrixGroupTypeRowColumn) _mc.ColumnFiels[i]);
                if (dColumnGroup.ColumnGroupingTypeCreated)
                {
                    // Slot i follows the order of ColumnFiels, so dynamic groupings keep the
                    // component's field order.
                    this._columnGroupings.ColumnGrouping[i] = dColumnGroup.ColumnGroupingType;
                }
                else
                {
                    // Any dynamic grouping that cannot be built aborts the whole matrix through
                    // CreateMatrix's catch.
                    throw new Exception("Unable to craete Dynamic Column");
                }
            }
            // The extra slot is filled only when static fields are shown at column level.
            if (_mc.ShowstaticField == ShowStaticField.AtColumnLevel && _mc.DataFields.Count > 1)
            {
                StaticColumnGroupingTypeRDLSchemaBuilder sTemp = new StaticColumnGroupingTypeRDLSchemaBuilder(_mc.DataFields);
                if (sTemp.ColumnGroupingTypeCreated)
                {
                    // The static grouping takes the reserved last slot: with 2 column fields it
                    // goes to index 2 of a 3-slot array.
                    int x = this._columnGroupings.ColumnGrouping.Length - 1;
                    this._columnGroupings.ColumnGrouping[x] = sTemp.ColumnGroupingType;
                }
                else
                {
                    throw new Exception("Unable to craete Static Column");
                }
            }
        }//end of method

        #endregion End Column groupings

        #region Row Grouping

        /******************************************************************************/
        private void CreateRowGroupings()
        {
            this._rowGroupings = new Rdl.RowGroupingsType();
            // Sized like the column groupings but for row level: 1 row field and 2 data fields
            // shown at row level give 2 slots.
            int row=_mc.RowFields.Count;
            if (_mc.ShowstaticField == ShowStaticField.AtRowLevel && _mc.DataFields.Count > 1)
            {
                if (_mc.DataFields.Count > 1) row++;
            }
            this._rowGroupings.RowGrouping = new Rdl.RowGroupingType[row];

            //Create Row grouping
            for (int i = 0; i < _mc.RowFields.Count; i++) 
            {
                DynamicRowTypeRDLSchemaBuilder dRowGroup = new DynamicRowTypeRDLSchemaBuilder((MatrixGroupTypeRowColumn)_mc.RowFields[i]);
                // Unlike the column path, a dynamic row grouping that reports failure leaves its
                // slot null and does not throw.
                if (dRowGroup.RowGroupingCreated)
                {
                    this._rowGroupings.RowGrouping[i] = dRowGroup.RowGrouping;
                }
            }
            if (_mc.ShowstaticField == ShowStaticField.AtRowLevel && _mc.DataFields.Count>1)
            {
                StaticRowGroupingTypeRDLSchemaBuilder sTemp = new StaticRowGroupingTypeRDLSchemaBuilder(_mc.DataFields);
                if (sTemp.RowGroupingTypeCreated)
                {
                    int x = this._rowGroupings.RowGrouping.Length - 1;
                    // The static row grouping fills the reserved last slot after all row fields.
                    this._rowGroupings.RowGrouping[x] = sTemp.RowGroupingType;
                }
                else
                {
                    throw new Exception("Unable to craete Static Column");
                }
            }
        }//end of method

        #endregion End Row grouping

        #region Corner

        /******************************************************************************/
        
        //Create Corner
        private void CreateCorner()
        {
            // The corner holds a textbox with an empty expression and a null style, so the
            // top-left cell is blank.
            TextBoxTypeRDLSchemaBuilder textBox = new TextBoxTypeRDLSchemaBuilder("",null);
            //Creating Head Box
            if (textBox.TextBoxCreated)
            {
                ReportItemRDLSchemaBuilder rItem = new ReportItemRDLSchemaBuilder(textBox.TextBox);
                if (rItem.ReportItemCreated)
                {
                    // A corner is built only when both the textbox and its report-item wrapper
                    // succeed.
                    this._corner = new Rdl.CornerType();
                    _corner.Items = new object[1] { rItem.ReportItem};
                }
                else
                {
                    throw new Exception("Error in Creating ReportItems.");
                }
            }
        }//end of Method

        #endregion End Corner
        
        #region Cutome properties

        /******************************************************************************/
        private void CreateCustomProperties()
        {
            _customProperties = null;
        }//end of method

        #endregion End Cutome properties

        #region Filters

        /******************************************************************************/
        
        //Create Filters
        private Rdl.FiltersType CreateFilters(Filters filters)
        {
            Rdl.FiltersType returnvalue = null;
            // Null or empty filter collections produce null, which CreateMatrix treats as no
            // filters.
            if (filters != null && filters.Count > 0)
            {
                returnvalue = new Rdl.FiltersType();
                returnvalue.Filter = new Rdl.FilterType[filters.Count];
                for (int i = 0; i < filters.Count; i++)
                {
                    // Filter i maps to slot i; a filter whose builder reports failure leaves its
                    // slot null.
                    FilterTypeRDLSchemaBuilder fTemp = new FilterTypeRDLSchemaBuilder(filters[i]);
                    if (fTemp.FilterTypeCreated)
                    {
                        returnvalue.Filter[i] = fTemp.FilterType;
                    }
                }
            }
            return returnvalue;
        }//Method End

        #endregion 

        #region Matirix Columns

        /******************************************************************************/
        
        // Create Matrix Columns
        private Rdl.MatrixColumnsType CreateMatrixColumns()
        {
            Rdl.MatrixColumnsType matrixColumns = new Rdl.MatrixColumnsType();
            matrixColumns.MatrixColumn = this.CreateMatrixColumn();
            return matrixColumns;
        }

        /******************************************************************************/
        private Rdl.MatrixColumnType[] CreateMatrixColumn()
        {
            Rdl.MatrixColumnType[] column;
            // At column level there is one matrix column per data field, so the widths match the
            // data cells built by CreateMatrixCells.
            if (_mc.ShowstaticField == ShowStaticField.AtColumnLevel)
            {
                column = new Rdl.MatrixColumnType[_mc.DataFields.Count];
                for (int i = 0; i < column.Length; i++)
                {
                    column[i] = new Rdl.MatrixColumnType();
                    // ColumnWidth is written in centimetres with the invariant culture: 3.5
                    // becomes "3.5cm".
                    column[i].Items = new object[1] { string.Format(CultureInfo.InvariantCulture, "{0}cm", _mc.DataFields[i].ColumnWidth)}; // item width
                }
            }
            else
            {
                // Any other level gets one fixed 2cm column, since each row then holds a single
                // cell.
                column = new Rdl.MatrixColumnType[1];
                column[0] = new Rdl.MatrixColumnType();
                column[0].Items = new object[1] { string.Format("2cm")};
            }
            return column;
        }//end of method

        #endregion End Matrix Columns

        #region Matrix Rows

        /******************************************************************************/
        private void CreateMatrixRows()
        {
            this._matrixRows = new Rdl.MatrixRowsType();
            this._matrixRows.MatrixRow = CreateMatrixRow();
        }//end of bethod

        //Creating Header row
        private Rdl.MatrixRowType[] CreateMatrixRow()
        {
            Rdl.MatrixRowType[] rows = null;
            // At column level there is one 11pt row with a cell per data field. At row level there
            // is one 11pt row per data field, each with a single cell. Any other ShowstaticField
            // value leaves the array null.
            if (_mc.ShowstaticField == ShowStaticField.AtColumnLevel)
            {
                rows = new Rdl.MatrixRowType[1];
                rows[0] = new Rdl.MatrixRowType();
                // Row items are the height followed by the cells.
                rows[0].Items = new object[2] { "11pt", this.CreateMatrixCells() };
            }
            else if (_mc.ShowstaticField == ShowStaticField.AtRowLevel)
            {
                rows = new Rdl.MatrixRowType[_mc.DataFields.Count];
                for (int i = 0; i < _mc.DataFields.Count; i++)
                {
                    Rdl.MatrixCellsType cell = new Rdl.MatrixCellsType();
                    cell.MatrixCell = new Rdl.MatrixCellType[1];
                    // Row i shows data field i, matching the order of the static row grouping
                    // built from the same DataFields.
                    cell.MatrixCell[0] = CreateMatrixCell(_mc.DataFields[i]);

                    rows[i] = new Rdl.MatrixRowType();
                    rows[i].Items = new object[2] { "11pt", cell };
                }
            }
            
            return rows;
        }//end og method

        /******************************************************************************/
        // Creating Martix Cells
        private Rdl.MatrixCellsType CreateMatrixCells()
        {
            Rdl.MatrixCellsType cells = new Rdl.MatrixCellsType();

            cells.MatrixCell = new Rdl.MatrixCellType[_mc.DataFields.Count];
            // Cell i shows data field i, in the same order as the matrix columns.
            for (int i = 0; i < cells.MatrixCell.Length; i++) { cells.MatrixCell[i] = this.CreateMatrixCell(_mc.DataFields[i]); }
            return cells;
        }//end of method
        /******************************************************************************/

        // Creating Matrix cell
        private Rdl.MatrixCellType CreateMatrixCell(RDLReportColumn column)
        {
            Rdl.MatrixCellType matrixCell = new Rdl.MatrixCellType();
            // The cell shows the field's FormatExpression, styled from its DetailStyle.
            string expression = column.FormatExpression;

            //ReportItems for the data column
            TextBoxTypeRDLSchemaBuilder textBox = new TextBoxTypeRDLSchemaBuilder(expression,new StyleTypeRDLSchemaBuilder(column.DetailStyle).StyleType);
            // If the textbox builder reports failure, the cell is returned without Items instead
            // of throwing.
            if (textBox.TextBoxCreated)
            {
                ReportItemRDLSchemaBuilder rItem = new ReportItemRDLSchemaBuilder(textBox.TextBox);
                if (rItem.ReportItemCreated)
                {
                    matrixCell.Items = new object[] { rItem.ReportItem};
                }
                else
                {
                    throw new Exception("Error in Creating ReportItems.");
                }
            }
            return matrixCell;
        }//Method End

        #endregion End Matirix Rows
    }//End of class matrix
}
