/*
 * Builds an RDL 2008 table object from a TableComponent by filling the TableType's parallel Items
 * and ItemsElementName arrays with header, detail, footer, column, group, filter, sorting and
 * layout elements. The constructor used decides the header: one makes a single caption row, the
 * other stacks the rows from a ComplexTableHeaderComponent above that caption row. Both paths
 * share the same small factories. These walk _tc.SelectedColumns in order, so each header, detail
 * and footer row lines up with the columns, and they hand each cell's text to the sibling
 * text-box, style and report-item builders. Fields carry each built part from its factory back to
 * the method that assembles the table. The finished table and a success flag are read through
 * Table and TableCreated after construction.
 */
using System;
using System.Globalization;
using Ease.Core;
using Ease.Core.Framework;
using System.Windows.Forms;
using System.Collections.Generic;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// All the work happens inside a constructor, and the result is exposed only through Table and
    /// TableCreated, so one instance builds exactly one table.
    /// </summary>
    internal class TableTypeSchemaBuilder
    {
        /// <summary>
        /// The source component. Besides being read, its Top is overwritten by the first
        /// constructor before the build starts.
        /// </summary>
        private TableComponent _tc = null;
        private Rdl.TableType _table = null;
        /// <summary>
        /// Set only by the complex-header constructor. When it is null,
        /// CreateComplexTableHeaderRows returns a rows object whose TableRow stays null.
        /// </summary>
        private ComplexTableHeaderComponent _cth = null;
        /// <summary>
        /// Set to true after CreateTable or CreateComplexTable copies the item lists into _table,
        /// and back to false when either of them throws.
        /// </summary>
        private bool _tableCreated = false;

        /// <summary>
        /// The string fields below are written as items only when they are non-blank after Trim.
        /// The enum, bool and uint fields are written unconditionally with whatever value they
        /// hold.
        /// </summary>
        private string _bookMark = string.Empty;
        private Rdl.CustomPropertiesType _customProperties = null;
        private string _dataElementName = string.Empty;
        private Rdl.TableTypeDataElementOutput _dataElementOutput = Rdl.TableTypeDataElementOutput.Auto;
        private string _dataSetName = string.Empty;
        private string _detailDataCollectionName = string.Empty;
        private string _detailDataElementName = string.Empty;
        private Rdl.TableTypeDetailDataElementOutput _detailDataElementOutput = Rdl.TableTypeDetailDataElementOutput.Output;
        private Rdl.DetailsType _details = null;
        private bool _fillPage = false;
        private Rdl.FiltersType _filters = null;
        private Rdl.FooterType _footer = null;
        private Rdl.HeaderType _header = null;
        /// <summary>
        /// Fallback height, used when _tc.Height is not positive. A positive Height such as 12
        /// replaces it with "12pt".
        /// </summary>
        private string _hight = "11pt";
        private bool _keepTogether = false;
        private string _label = string.Empty;
        /// <summary>
        /// Fallback left offset, kept only when _tc.Left is negative.
        /// </summary>
        private string _left = "5pt";
        private string _linkToChild = string.Empty;
        private string _noRows = string.Empty;
        private bool _pageBreakAtEnd = false;
        private bool _pageBreakAtStart = false;
        private string _repeatWith = string.Empty;
        private Rdl.StyleType _style = null;
        private Rdl.TableColumnsType _columns = null;
        private Rdl.TableGroupsType _groups = null;
        private string _tooltip = string.Empty;
        /// <summary>
        /// Fallback top offset, kept only when _tc.Top is negative. The two build paths format a
        /// non-negative Top in different units.
        /// </summary>
        private string _top = "5pt";
        private Rdl.VisibilityType _visibility = null;
        /// <summary>
        /// Empty by default, so the Width element is left out unless _tc.Width is positive.
        /// </summary>
        private string _width = string.Empty;
        /// <summary>
        /// Appended as the final ZIndex item in the simple-table path.
        /// </summary>
        private uint _zindex = 0;

        /// <summary>
        /// Simple-table constructor. It stores the top offset on the component itself, and
        /// CreateTable later reads it back from _tc.Top. A negative zindex makes Convert.ToUInt32
        /// throw OverflowException, which the catch passes on to the caller.
        /// </summary>
        internal TableTypeSchemaBuilder(TableComponent tc, string datasetName, double top, int zindex)
        {
            try
            {
                if (tc == null)
                    throw new Exception("Invalid Report Type. (Source :: RDLSchemaBuilderForTable Initializer)");

                _tc = tc;
                // This changes the caller's TableComponent, so anyone reading tc.Top afterwards
                // sees this value.
                _tc.Top = top;
                _dataSetName = datasetName;
                _zindex = Convert.ToUInt32(zindex);

                // Has to run last, because CreateTable reads _tc, _dataSetName and _zindex, which
                // are all assigned above.
                CreateTable();
            }
            catch (Exception ex)
            {
                // Any exception, including the "Error::" wrapped ones from CreateTable, reaches
                // the caller, so a failed build never produces an instance.
                throw ex;
            }
        }

        /// <summary>
        /// Complex-header constructor. Unlike the first constructor it leaves _tc.Top as the
        /// component already has it, and the header comes from cth. A null cth is accepted here and
        /// gives a header with no rows.
        /// </summary>
        internal TableTypeSchemaBuilder(TableComponent tc, string datasetName, ComplexTableHeaderComponent cth, int zindex)
        {
            try
            {
                if (tc == null)
                    throw new Exception("Invalid Report Type. (Source :: RDLSchemaBuilderForTable Initializer)");

                _tc = tc;
                _dataSetName = datasetName;
                _cth = cth;
                _zindex = Convert.ToUInt32(zindex);

                // Runs after _cth is stored, because CreateComplexHeader reads it.
                CreateComplexTable();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Holds the built table with its items and generated name. The catch blocks in the build
        /// methods reset it to null before rethrowing.
        /// </summary>
        public Rdl.TableType Table
        {
            get
            {
                return _table;
            }
        }

        public bool TableCreated
        {
            get
            {
                return _tableCreated;
            }
        }

        /// <summary>
        /// Appends each element to items and its tag to itemElementName in one fixed sequence, so
        /// index i of both lists always describes the same element. XmlSerializer's
        /// choice-identifier pattern uses the tag to decide which element name each object is
        /// written under. Optional parts are appended only when their factory produced something.
        /// </summary>
        private void CreateTable()
        {
            List<object> items = new List<object>();
            List<Rdl.ItemsChoiceType21> itemElementName = new List<Rdl.ItemsChoiceType21>();

            try
            {
                _table = new Rdl.TableType();

                // The action builder gets no input here. Its item is included only when the
                // builder reports that an action was built.
                ActionTypeRDLSchemaBuilder atype = new ActionTypeRDLSchemaBuilder();
                if (atype.ActionTypeCreated)
                {
                    items.Add(atype.ActionType);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Action);
                }

                // Trimming before the comparison rejects whitespace-only strings as well as empty
                // ones.
                if (!_bookMark.Trim().Equals(string.Empty))
                {
                    items.Add(_bookMark);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Bookmark);
                }

                CreateCustomProperties();

                if (_customProperties != null)
                {
                    items.Add(_customProperties);
                    itemElementName.Add(Rdl.ItemsChoiceType21.CustomProperties);
                }

                if (!_dataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_dataElementName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DataElementName);
                }

                items.Add(_dataElementOutput);
                itemElementName.Add(Rdl.ItemsChoiceType21.DataElementOutput);

                // A blank dataset name passed to the constructor leaves the table without a
                // DataSetName element.
                if (!_dataSetName.Trim().Equals(string.Empty))
                {
                    items.Add(_dataSetName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DataSetName);
                }

                if (!_detailDataCollectionName.Trim().Equals(string.Empty))
                {
                    items.Add(_detailDataCollectionName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataCollectionName);
                }

                if (!_dataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_detailDataElementName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataCollectionName);
                }

                items.Add(_detailDataElementOutput);
                itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataElementOutput);

                // CreateDetails always assigns a new DetailsType, so the Details item is present
                // on every successful build.
                CreateDetails();

                if (_details != null)
                {
                    items.Add(_details);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Details);
                }

                // Written unconditionally, like the other bool flags in this sequence.
                items.Add(_fillPage);
                itemElementName.Add(Rdl.ItemsChoiceType21.FillPage);

                // Rebuilds _filters from the component. Null or empty filters leave it null, and
                // the item is skipped.
                CreateFilters(_tc.Filters);

                if (_filters != null)
                {
                    items.Add(_filters);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Filters);
                }

                // Produces a footer only when at least one selected column is marked as a table
                // footer.
                CreateFooter();

                if (_footer != null)
                {
                    items.Add(_footer);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Footer);
                }

                // CreateHeader always assigns _header, so this path always writes a Header.
                CreateHeader();

                if (_header != null)
                {
                    items.Add(_header);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Header);
                }

                // Example: Height 12 gives "12pt", while a Height of 0 or below keeps the "11pt"
                // default. InvariantCulture keeps the decimal point a dot, so 10.5 gives "10.5pt"
                // under any locale.
                if (_tc.Height > 0)
                    _hight = string.Format(CultureInfo.InvariantCulture, "{0}pt", _tc.Height);

                items.Add(_hight);
                itemElementName.Add(Rdl.ItemsChoiceType21.Height);

                items.Add(_keepTogether);
                itemElementName.Add(Rdl.ItemsChoiceType21.KeepTogether);

                if (!_label.Trim().Equals(string.Empty))
                {
                    items.Add(_label);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Label);
                }

                // Zero counts as a real position here, so Left 0 gives "0pt" rather than the "5pt"
                // default.
                if (_tc.Left >= 0)
                    _left = string.Format(CultureInfo.InvariantCulture, "{0}pt", _tc.Left);

                items.Add(_left);
                itemElementName.Add(Rdl.ItemsChoiceType21.Left);

                if (!_linkToChild.Trim().Equals(string.Empty))
                {
                    items.Add(_linkToChild);
                    itemElementName.Add(Rdl.ItemsChoiceType21.LinkToChild);
                }

                if (!_noRows.Trim().Equals(string.Empty))
                {
                    items.Add(_noRows);
                    itemElementName.Add(Rdl.ItemsChoiceType21.NoRows);
                }

                items.Add(_pageBreakAtEnd);
                itemElementName.Add(Rdl.ItemsChoiceType21.PageBreakAtEnd);

                items.Add(_pageBreakAtStart);
                itemElementName.Add(Rdl.ItemsChoiceType21.PageBreakAtStart);

                if (!_repeatWith.Trim().Equals(string.Empty))
                {
                    items.Add(_repeatWith);
                    itemElementName.Add(Rdl.ItemsChoiceType21.RepeatWith);
                }

                //Style
                StyleTypeRDLSchemaBuilder styleType = new StyleTypeRDLSchemaBuilder(_tc.Style);
                // The component-level style is added only when the style builder reports success.
                if (styleType.StyleTypeCreated)
                {
                    items.Add(styleType.StyleType);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Style);
                }

                // Builds one TableColumn per selected column, in the same order as the cells of
                // every row, so the width at index i applies to cell i.
                CreateTableColumns();

                if (_columns != null)
                {
                    items.Add(_columns);
                    itemElementName.Add(Rdl.ItemsChoiceType21.TableColumns);
                }

                // Null when the component has no group columns, which leaves TableGroups out.
                CreateTableGroups();

                if (_groups != null)
                {
                    items.Add(_groups);
                    itemElementName.Add(Rdl.ItemsChoiceType21.TableGroups);
                }

                if (!_tooltip.Trim().Equals(string.Empty))
                {
                    items.Add(_tooltip);
                    itemElementName.Add(Rdl.ItemsChoiceType21.ToolTip);
                }

                // Top is written in inches here: 0 becomes the fixed "0.75in", 1.5 becomes
                // "1.5in", and a negative Top keeps the "5pt" default.
                if (_tc.Top >= 0)
                    _top = _tc.Top == 0 ? "0.75in" : string.Format(CultureInfo.InvariantCulture, "{0}in", _tc.Top);

                items.Add(_top);
                itemElementName.Add(Rdl.ItemsChoiceType21.Top);

                if (_visibility != null)
                {
                    items.Add(_visibility);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Visibility);
                }

                // Width is in inches: 6 gives "6in". A Width of zero or below leaves _width empty,
                // and the next check leaves the element out.
                if (_tc.Width > 0)
                    _width = string.Format(CultureInfo.InvariantCulture, "{0}in", _tc.Width);

                if (!_width.Trim().Equals(string.Empty))
                {
                    items.Add(_width);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Width);
                }

                // Example: a zindex of 3 passed to the constructor is written here as the uint 3.
                items.Add(_zindex);
                itemElementName.Add(Rdl.ItemsChoiceType21.ZIndex);

                // Every append to one list is paired with an append to the other, and
                // DataElementOutput is always added. So whenever nothing above threw, this test
                // passes and the table is marked created.
                if (itemElementName != null && itemElementName.Count > 0 && items != null && items.Count > 0 && itemElementName.Count == items.Count)
                {
                    _table.Items = new object[items.Count];
                    _table.ItemsElementName = new Rdl.ItemsChoiceType21[itemElementName.Count];

                    // The lists are copied into fixed arrays because the RDL object exposes
                    // arrays. The shared index keeps each tag beside its value.
                    for (int i = 0; i < itemElementName.Count; i++)
                    {
                        _table.Items[i] = items[i];
                        _table.ItemsElementName[i] = itemElementName[i];
                    }

                    _tableCreated = true;
                }

                // The name is kept outside the item arrays. Each build takes the next number from
                // CurrentReporContext.GetNextNo, giving a name such as "Table_7".
                _table.Name = "Table_" + CurrentReporContext.GetNextNo().ToString();
            }
            catch (Exception ex)
            {
                // On any failure the partly built table is dropped. The error is rewrapped with an
                // "Error::" prefix, and the original exception is kept as InnerException.
                _tableCreated = false;
                _table = null;
                throw new Exception("Error::" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Follows the same append sequence as CreateTable. It differs in that the header comes
        /// from CreateComplexHeader, Top is formatted in points, and no ZIndex item follows Width.
        /// </summary>
        private void CreateComplexTable()
        {
            List<object> items = new List<object>();
            List<Rdl.ItemsChoiceType21> itemElementName = new List<Rdl.ItemsChoiceType21>();

            try
            {
                _table = new Rdl.TableType();

                ActionTypeRDLSchemaBuilder atype = new ActionTypeRDLSchemaBuilder();
                if (atype.ActionTypeCreated)
                {
                    items.Add(atype.ActionType);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Action);
                }

                if (!_bookMark.Trim().Equals(string.Empty))
                {
                    items.Add(_bookMark);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Bookmark);
                }

                CreateCustomProperties();

                if (_customProperties != null)
                {
                    items.Add(_customProperties);
                    itemElementName.Add(Rdl.ItemsChoiceType21.CustomProperties);
                }

                if (!_dataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_dataElementName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DataElementName);
                }

                items.Add(_dataElementOutput);
                itemElementName.Add(Rdl.ItemsChoiceType21.DataElementOutput);

                if (!_dataSetName.Trim().Equals(string.Empty))
                {
                    items.Add(_dataSetName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DataSetName);
                }

                if (!_detailDataCollectionName.Trim().Equals(string.Empty))
                {
                    items.Add(_detailDataCollectionName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataCollectionName);
                }

                if (!_dataElementName.Trim().Equals(string.Empty))
                {
                    items.Add(_detailDataElementName);
                    itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataCollectionName);
                }

                items.Add(_detailDataElementOutput);
                itemElementName.Add(Rdl.ItemsChoiceType21.DetailDataElementOutput);

                CreateDetails();

                if (_details != null)
                {
                    items.Add(_details);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Details);
                }

                items.Add(_fillPage);
                itemElementName.Add(Rdl.ItemsChoiceType21.FillPage);

                // Same filter handling as the simple path: the item appears only for a non-empty
                // filter collection.
                CreateFilters(_tc.Filters);

                if (_filters != null)
                {
                    items.Add(_filters);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Filters);
                }

                CreateFooter();

                if (_footer != null)
                {
                    items.Add(_footer);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Footer);
                }

                // The header rows are the complex group rows first, then the per-column caption
                // row at the end.
                CreateComplexHeader();

                if (_header != null)
                {
                    items.Add(_header);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Header);
                }

                // Same point conversion and "11pt" fallback as in the simple path.
                if (_tc.Height > 0)
                    _hight = string.Format(CultureInfo.InvariantCulture, "{0}pt", _tc.Height);

                items.Add(_hight);
                itemElementName.Add(Rdl.ItemsChoiceType21.Height);

                items.Add(_keepTogether);
                itemElementName.Add(Rdl.ItemsChoiceType21.KeepTogether);

                if (!_label.Trim().Equals(string.Empty))
                {
                    items.Add(_label);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Label);
                }

                if (_tc.Left >= 0)
                    _left = string.Format(CultureInfo.InvariantCulture, "{0}pt", _tc.Left);

                items.Add(_left);
                itemElementName.Add(Rdl.ItemsChoiceType21.Left);

                if (!_linkToChild.Trim().Equals(string.Empty))
                {
                    items.Add(_top);
                    itemElementName.Add(Rdl.ItemsChoiceType21.LinkToChild);
                }

                if (!_noRows.Trim().Equals(string.Empty))
                {
                    items.Add(_noRows);
                    itemElementName.Add(Rdl.ItemsChoiceType21.NoRows);
                }

                items.Add(_pageBreakAtEnd);
                itemElementName.Add(Rdl.ItemsChoiceType21.PageBreakAtEnd);

                items.Add(_pageBreakAtStart);
                itemElementName.Add(Rdl.ItemsChoiceType21.PageBreakAtStart);

                if (!_repeatWith.Trim().Equals(string.Empty))
                {
                    items.Add(_repeatWith);
                    itemElementName.Add(Rdl.ItemsChoiceType21.RepeatWith);
                }

                //Style
                StyleTypeRDLSchemaBuilder styleType = new StyleTypeRDLSchemaBuilder(_tc.Style);
                if (styleType.StyleTypeCreated)
                {
                    items.Add(styleType.StyleType);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Style);
                }

                CreateTableColumns();

                if (_columns != null)
                {
                    items.Add(_columns);
                    itemElementName.Add(Rdl.ItemsChoiceType21.TableColumns);
                }

                CreateTableGroups();

                if (_groups != null)
                {
                    items.Add(_groups);
                    itemElementName.Add(Rdl.ItemsChoiceType21.TableGroups);
                }

                if (!_tooltip.Trim().Equals(string.Empty))
                {
                    items.Add(_tooltip);
                    itemElementName.Add(Rdl.ItemsChoiceType21.ToolTip);
                }

                // Here Top is in points, with no special case: 0 gives "0pt" and 36 gives "36pt",
                // while a negative Top keeps "5pt".
                if (_tc.Top >= 0)
                    _top = string.Format(CultureInfo.InvariantCulture, "{0}pt", _tc.Top);

                items.Add(_top);
                itemElementName.Add(Rdl.ItemsChoiceType21.Top);

                if (_visibility != null)
                {
                    items.Add(_visibility);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Visibility);
                }

                if (_tc.Width > 0)
                    _width = string.Format(CultureInfo.InvariantCulture, "{0}in", _tc.Width);

                if (!_width.Trim().Equals(string.Empty))
                {
                    items.Add(_width);
                    itemElementName.Add(Rdl.ItemsChoiceType21.Width);
                }

                // As in CreateTable, the paired appends make this test pass whenever nothing above
                // threw.
                if (itemElementName != null && itemElementName.Count > 0 && items != null && items.Count > 0 && itemElementName.Count == items.Count)
                {
                    _table.Items = new object[items.Count];
                    _table.ItemsElementName = new Rdl.ItemsChoiceType21[itemElementName.Count];

                    for (int i = 0; i < itemElementName.Count; i++)
                    {
                        _table.Items[i] = items[i];
                        _table.ItemsElementName[i] = itemElementName[i];
                    }

                    _tableCreated = true;
                }

                // Takes a number from the same shared counter as the simple path.
                _table.Name = "Table_" + CurrentReporContext.GetNextNo().ToString();
            }
            catch (Exception ex)
            {
                // Same failure handling as CreateTable: the table is dropped and the exception
                // wrapped.
                _tableCreated = false;
                _table = null;
                throw new Exception("Error::" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Resets _filters to null first, so a null or empty collection leaves no filters behind.
        /// Each source filter gets the slot at its own index, and a slot whose builder reports
        /// failure stays null.
        /// </summary>
        private void CreateFilters(Filters filters)
        {
            _filters = null;

            if (filters != null && filters.Count > 0)
            {
                _filters = new Rdl.FiltersType();
                _filters.Filter = new Rdl.FilterType[filters.Count];

                for (int i = 0; i < filters.Count; i++)
                {
                    FilterTypeRDLSchemaBuilder filterObj = new FilterTypeRDLSchemaBuilder(filters[i]);
                    if (filterObj.FilterTypeCreated)
                    {
                        _filters.Filter[i] = filterObj.FilterType;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the flagged columns only to decide whether to build a footer. The footer row
        /// still has a cell for every selected column, with blank text in the columns that are not
        /// flagged.
        /// </summary>
        private void CreateFooter()
        {
            int footerSize = 0;

            foreach (RDLReportColumn rc in _tc.SelectedColumns)
            {
                if (rc.IsTableFooter)
                    footerSize++;
            }

            if (footerSize <= 0)
                _footer = null;
            else
            {
                _footer = new Rdl.FooterType();
                // The footer's items are one TableRows object followed by false. No
                // ItemsElementName array is set for the footer.
                _footer.Items = new object[] { CreateFooterTableRows(), false };
            }
        }

        private Rdl.TableRowsType CreateFooterTableRows()
        {
            Rdl.TableRowsType retVal = new Rdl.TableRowsType();
            // The footer always has exactly one row.
            retVal.TableRow = new Rdl.TableRowType[] { CreateFooterTableRow() };
            return retVal;
        }

        private Rdl.TableRowType CreateFooterTableRow()
        {
            Rdl.TableRowType retVal = new Rdl.TableRowType();
            // The "0.25in" string is the row height. Every row this class builds uses the same
            // height.
            retVal.Items = new object[] { CreateFooterTableCells(), "0.25in" };
            return retVal;
        }

        private Rdl.TableCellsType CreateFooterTableCells()
        {
            Rdl.TableCellsType retVal = new Rdl.TableCellsType();
            // Sized to the selected columns, so the footer lines up cell for cell with the header
            // and detail rows.
            retVal.TableCell = new Rdl.TableCellType[_tc.SelectedColumns.Count];

            for (int i = 0; i < _tc.SelectedColumns.Count; i++)
            {
                retVal.TableCell[i] = CreateFooterTableCell(_tc.SelectedColumns[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the header and detail cell factories, this one does not throw on a null report
        /// item. The cell simply holds a null entry.
        /// </summary>
        private Rdl.TableCellType CreateFooterTableCell(RDLReportColumn column)
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateTableFooterCellReportItems(column);

            cellType.Items = new object[] { reportItems };

            return cellType;
        }

        private Rdl.ReportItemsType CreateTableFooterCellReportItems(RDLReportColumn column)
        {
            TextBoxTypeRDLSchemaBuilder textBoxObj = null;
            ReportItemRDLSchemaBuilder reportItemObj = null;

            // Saves the two style values that are overridden below, so that the shared DetailStyle
            // object can be restored afterwards.
            string oldbgColor = column.DetailStyle.BackGroundColor;

            string oldfontweight = column.DetailStyle.FontWeight;
            if (column.IsTableFooter)
            {
                // The overrides have to be in place when StyleTypeRDLSchemaBuilder runs, because
                // the bold, Gainsboro footer style is taken from this object at that moment.
                // Restoring the values right after keeps the column's detail style as it was for
                // any later use.
                column.DetailStyle.FontWeight = "Bold";
                column.DetailStyle.BackGroundColor = "Gainsboro";
                textBoxObj = new TextBoxTypeRDLSchemaBuilder(column.TableFooterExpression, new StyleTypeRDLSchemaBuilder(column.DetailStyle).StyleType);
                column.DetailStyle.FontWeight = oldfontweight;
                column.DetailStyle.BackGroundColor = oldbgColor;
            }
            else
            {
                // Columns that are not footers get an empty text box with the normal detail style.
                // This keeps the footer row's cell count equal to the column count.
                textBoxObj = new TextBoxTypeRDLSchemaBuilder(string.Empty, new StyleTypeRDLSchemaBuilder(column.DetailStyle).StyleType);
            }

            if (textBoxObj.TextBoxCreated)
            {
                reportItemObj = new ReportItemRDLSchemaBuilder(textBoxObj.TextBox);
                if (reportItemObj.ReportItemCreated)
                {
                    return reportItemObj.ReportItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The header items are matched to tags by position: the rows are tagged TableRows and true
        /// is tagged RepeatOnNewPage, in that order.
        /// </summary>
        private void CreateComplexHeader()
        {
            _header = new Rdl.HeaderType();
            _header.Items = new object[] { CreateComplexTableHeaderRows(), true };
            _header.ItemsElementName = new Rdl.ItemsChoiceType20[] { Rdl.ItemsChoiceType20.TableRows, Rdl.ItemsChoiceType20.RepeatOnNewPage };
        }

        /// <summary>
        /// Example: if PrepareHeaderRows returns two rows, TableRow gets three entries: the two
        /// complex rows at 0 and 1, and the caption row from CreateHeaderTableRow at 2. With _cth
        /// null, TableRow stays null.
        /// </summary>
        private Rdl.TableRowsType CreateComplexTableHeaderRows()
        {
            Rdl.TableRowsType result = new Rdl.TableRowsType();

            if (_cth != null)
            {
                ComplexHeaderRow[] rows = _cth.PrepareHeaderRows();
                // The extra slot holds the plain per-column caption row.
                result.TableRow = new Rdl.TableRowType[rows.Length + 1];

                for (int i = 0; i < rows.Length; i++)
                {
                    result.TableRow[i] = CreateComplexTableHeaderRow(rows[i]);
                }
                result.TableRow[rows.Length] = CreateHeaderTableRow();
            }

            return result;
        }

        private Rdl.TableRowType CreateComplexTableHeaderRow(ComplexHeaderRow hrow)
        {
            Rdl.TableRowType trow = new Rdl.TableRowType();
            // Complex rows use the same fixed 0.25in height as the other rows.
            trow.Items = new object[] { CreateComplexTableHeaderCells(hrow), "0.25in" };
            return trow;
        }

        private Rdl.TableCellsType CreateComplexTableHeaderCells(ComplexHeaderRow hrow)
        {
            Rdl.TableCellsType result = new Rdl.TableCellsType();
            // Builds one cell per group rather than one per column. Each group's ColSpan makes its
            // cell cover that many columns.
            result.TableCell = new Rdl.TableCellType[hrow.Group.Count];

            for (int i = 0; i < hrow.Group.Count; i++)
            {
                result.TableCell[i] = CreateTableCellWithSpan(hrow.Group[i]);
            }

            return result;
        }

        /// <summary>
        /// The cell items put the span first and the report items second. Convert.ToUInt32 throws
        /// OverflowException for a negative ColSpan, and a missing report item raises an exception
        /// instead of leaving an empty cell.
        /// </summary>
        private Rdl.TableCellType CreateTableCellWithSpan(ColumHeaderGroup group)
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateComplexHeaderCellReportItems(group);

            if (reportItems != null)
                cellType.Items = new object[] { Convert.ToUInt32(group.ColSpan), reportItems };
            else
                throw new Exception("Unable to Create Report Item;");

            return cellType;
        }

        private Rdl.ReportItemsType CreateComplexHeaderCellReportItems(ColumHeaderGroup group)
        {
            ReportItemRDLSchemaBuilder reportItemObj = null;
            TextBoxTypeRDLSchemaBuilder textBoxObj = null;
            // Dummy groups pass null to the style builder instead of their own style, while their
            // caption is still used as the text.
            Style groupStyle = group.DummyGroup ? null : group.Style;

            textBoxObj = new TextBoxTypeRDLSchemaBuilder(group.Caption, new StyleTypeRDLSchemaBuilder(groupStyle).StyleType);
            if (textBoxObj.TextBoxCreated)
            {
                reportItemObj = new ReportItemRDLSchemaBuilder(textBoxObj.TextBox);
                if (reportItemObj.ReportItemCreated)
                {
                    return reportItemObj.ReportItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same tag pairing as CreateComplexHeader, but with only the single caption row.
        /// </summary>
        private void CreateHeader()
        {
            _header = new Rdl.HeaderType();
            _header.Items = new object[] { CreateHeaderTableRows(), true };
            _header.ItemsElementName = new Rdl.ItemsChoiceType20[] { Rdl.ItemsChoiceType20.TableRows, Rdl.ItemsChoiceType20.RepeatOnNewPage };
        }

        private Rdl.TableRowsType CreateHeaderTableRows()
        {
            Rdl.TableRowsType retVal = new Rdl.TableRowsType();
            retVal.TableRow = new Rdl.TableRowType[] { CreateHeaderTableRow() };
            return retVal;
        }

        private Rdl.TableRowType CreateHeaderTableRow()
        {
            Rdl.TableRowType retVal = new Rdl.TableRowType();
            retVal.Items = new object[] { CreateHeaderTableCells(), "0.25in" };
            return retVal;
        }

        /// <summary>
        /// Builds one caption cell per selected column, in column order.
        /// </summary>
        private Rdl.TableCellsType CreateHeaderTableCells()
        {
            Rdl.TableCellsType retVal = new Rdl.TableCellsType();
            retVal.TableCell = new Rdl.TableCellType[_tc.SelectedColumns.Count];

            for (int i = 0; i < _tc.SelectedColumns.Count; i++)
            {
                retVal.TableCell[i] = CreateHeaderTableCell(_tc.SelectedColumns[i]);
            }
            return retVal;
        }

        private Rdl.TableCellType CreateHeaderTableCell(RDLReportColumn column)
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateTableHeaderCellReportItems(column);

            // Any header cell without a report item aborts the whole build through this exception,
            // which the build method catches and rewraps.
            if (reportItems != null)
                cellType.Items = new object[] { reportItems };
            else
                throw new Exception("Unable to Create Report Item;");

            return cellType;
        }

        private Rdl.ReportItemsType CreateTableHeaderCellReportItems(RDLReportColumn column)
        {
            ReportItemRDLSchemaBuilder reportItemObj = null;
            // The caption text is styled with the column's HeaderStyle, not its DetailStyle.
            TextBoxTypeRDLSchemaBuilder textBoxObj = new TextBoxTypeRDLSchemaBuilder(column.ColumnCaption, new StyleTypeRDLSchemaBuilder(column.HeaderStyle).StyleType);
            if (textBoxObj.TextBoxCreated)
            {
                reportItemObj = new ReportItemRDLSchemaBuilder(textBoxObj.TextBox);
                if (reportItemObj.ReportItemCreated)
                {
                    return reportItemObj.ReportItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The detail items are the sorting first, which is null when the component has no
        /// sortings, then one detail row built from the selected columns.
        /// </summary>
        private void CreateDetails()
        {
            _details = new Rdl.DetailsType();
            _details.Items = new object[] { CreateSortingType(_tc.Sortings), CreateTableRows(_tc.SelectedColumns) };
        }

        private Rdl.GroupingType CreateDetailGroups()
        {
            return null;
        }

        private Rdl.TableRowsType CreateTableRows(RDLReportColumnCollection columns)
        {
            Rdl.TableRowsType retVal = new Rdl.TableRowsType();
            // Details always hold exactly one row.
            retVal.TableRow = new Rdl.TableRowType[] { CreateTableRow(columns) };
            return retVal;
        }

        private Rdl.TableRowType CreateTableRow(RDLReportColumnCollection columns)
        {
            Rdl.TableRowType retVal = new Rdl.TableRowType();
            retVal.Items = new object[] { CreateTableCells(columns), "0.25in" };
            return retVal;
        }

        private Rdl.TableCellsType CreateTableCells(RDLReportColumnCollection columns)
        {
            Rdl.TableCellsType retVal = new Rdl.TableCellsType();
            // Example: three selected columns give three cells, built in order from columns[0] to
            // columns[2].
            retVal.TableCell = new Rdl.TableCellType[columns.Count];

            for (int i = 0; i < columns.Count; i++)
            {
                retVal.TableCell[i] = CreateTableCell(columns[i]);
            }
            return retVal;
        }

        private Rdl.TableCellType CreateTableCell(RDLReportColumn column)
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateTableCellReportItems(column);

            // A missing report item aborts the build, so every detail cell that exists holds
            // content.
            if (reportItems != null)
                cellType.Items = new object[] { reportItems };
            else
                throw new Exception("Unable to Create Report Item;");

            return cellType;
        }

        /// <summary>
        /// Builds a blank cell with the default detail style instead of a column's style. It throws
        /// when no report item results, like the other cell factories.
        /// </summary>
        private Rdl.TableCellType CreateEmptyTableCell()
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateEmptyTableCellReportItems();

            if (reportItems != null)
                cellType.Items = new object[] { reportItems };
            else
                throw new Exception("Unable to Create Report Item;");

            return cellType;
        }

        private Rdl.ReportItemsType CreateTableCellReportItems(RDLReportColumn column)
        {
            ReportItemRDLSchemaBuilder reportItemObj = null;
            TextBoxTypeRDLSchemaBuilder textBoxObj = null;

            // A non-empty HideDuplicate is passed to the three-argument text-box builder;
            // otherwise the two-argument form is used. In both cases the cell shows the column's
            // FormatExpression with its DetailStyle.
            if (!column.HideDuplicate.Equals(string.Empty))
            {
                textBoxObj = new TextBoxTypeRDLSchemaBuilder(column.FormatExpression, new StyleTypeRDLSchemaBuilder(column.DetailStyle).StyleType, column.HideDuplicate);
            }
            else
            {
                textBoxObj = new TextBoxTypeRDLSchemaBuilder(column.FormatExpression, new StyleTypeRDLSchemaBuilder(column.DetailStyle).StyleType);
            }

            if (textBoxObj.TextBoxCreated)
            {
                // The text box is wrapped in a ReportItems container. A failure at either step
                // returns null, which the calling cell factory turns into an exception.
                reportItemObj = new ReportItemRDLSchemaBuilder(textBoxObj.TextBox);
                if (reportItemObj.ReportItemCreated)
                {
                    return reportItemObj.ReportItem;
                }
            }
            return null;
        }

        private Rdl.ReportItemsType CreateEmptyTableCellReportItems()
        {
            ReportItemRDLSchemaBuilder reportItemObj = null;
            TextBoxTypeRDLSchemaBuilder textBoxObj = new TextBoxTypeRDLSchemaBuilder(string.Empty, StyleTypeRDLSchemaBuilder.CreateDefaultDetailStyle());
            if (textBoxObj.TextBoxCreated)
            {
                reportItemObj = new ReportItemRDLSchemaBuilder(textBoxObj.TextBox);
                if (reportItemObj.ReportItemCreated)
                {
                    return reportItemObj.ReportItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Recreated on every call. The array length equals the selected-column count, so zero
        /// selected columns give an empty array.
        /// </summary>
        private void CreateTableColumns()
        {
            _columns = new Rdl.TableColumnsType();
            _columns.TableColumn = new Rdl.TableColumnType[_tc.SelectedColumns.Count];

            for (int i = 0; i < _tc.SelectedColumns.Count; i++)
            {
                _columns.TableColumn[i] = CreateTableColumn(_tc.SelectedColumns[i]);
            }
        }

        private Rdl.TableColumnType CreateTableColumn(RDLReportColumn column)
        {
            Rdl.TableColumnType retVal = new Rdl.TableColumnType();
            // Widths are in centimetres: a ColumnWidth of 2.5 gives "2.5cm" under
            // InvariantCulture.
            retVal.Items = new object[] { string.Format(CultureInfo.InvariantCulture, "{0}cm", column.ColumnWidth) };

            return retVal;
        }

        private void CreateTableGroups()
        {
            _groups = null;

            // A null or empty group list leaves _groups null, so no TableGroups element is
            // written.
            if (_tc.TableGroupColumns != null && _tc.TableGroupColumns.Count > 0)
            {
                _groups = new Rdl.TableGroupsType();
                _groups.TableGroup = new Rdl.TableGroupType[_tc.TableGroupColumns.Count];

                for (int i = 0; i < _tc.TableGroupColumns.Count; i++)
                {
                    // The cast requires every entry to be a TableGroupTypeColumn. A null entry
                    // passes the cast, CreateTableGroup returns null for it, and its slot stays
                    // null.
                    Rdl.TableGroupType tGroup = CreateTableGroup((TableGroupTypeColumn)_tc.TableGroupColumns[i]);
                    if (tGroup != null)
                    {
                        _groups.TableGroup[i] = tGroup;
                    }
                }
            }
        }

        /// <summary>
        /// Group items are added in this order, when present: sorting, grouping, header (only
        /// when the column shows its group header). The filters go into the grouping. Absent
        /// parts are skipped, so the array holds only the parts that were built. Returns null for
        /// a null column.
        /// </summary>
        private Rdl.TableGroupType CreateTableGroup(TableGroupTypeColumn groupColumn)
        {
            Rdl.TableGroupType retVal = null;
            List<object> items = new List<object>();

            if (groupColumn != null)
            {
                Rdl.SortingType sortings = CreateSortingType(groupColumn.Sortings);
                if (sortings != null)
                {
                    items.Add(sortings);
                }

                GroupingTypeRDLSchemaBuilder gType = new GroupingTypeRDLSchemaBuilder(groupColumn);
                if (gType.GroupingTypeCreated)
                {
                    items.Add(gType.GroupingType);
                }

                // The header is always built, because CreateHeaderType always gets rows back, but
                // it is added only when ShowGroupHeader is set. An exception while building it
                // still aborts the build even when the header would not be shown.
                Rdl.HeaderType hType = CreateHeaderType(groupColumn);
                if (hType != null && groupColumn.ShowGroupHeader)
                {
                    items.Add(hType);
                }

                // The items array is sized to what was collected, so it holds between zero and
                // three entries.
                retVal = new Rdl.TableGroupType();
                retVal.Items = new object[items.Count];

                for (int i = 0; i < items.Count; i++)
                {
                    retVal.Items[i] = items[i];
                }
            }
            return retVal;
        }

        /// <summary>
        /// The tag order here is RepeatOnNewPage, then TableRows, the reverse of the table header.
        /// The items array follows the same order, so each value still matches its tag.
        /// </summary>
        private Rdl.HeaderType CreateHeaderType(TableGroupTypeColumn groupColumn)
        {
            Rdl.HeaderType retVal = null;
            Rdl.TableRowsType tRows = CreateGroupTableRows(groupColumn);

            if (tRows != null)
            {
                retVal = new Rdl.HeaderType();
                retVal.Items = new object[] { true, tRows };
                retVal.ItemsElementName = new Rdl.ItemsChoiceType20[] { Rdl.ItemsChoiceType20.RepeatOnNewPage, Rdl.ItemsChoiceType20.TableRows };
            }
            return retVal;
        }

        private Rdl.TableRowsType CreateGroupTableRows(TableGroupTypeColumn groupColumn)
        {
            Rdl.TableRowsType retVal = new Rdl.TableRowsType();
            // A group header always has exactly one row.
            retVal.TableRow = new Rdl.TableRowType[] { CreateGroupTableRow(groupColumn) };
            return retVal;
        }

        private Rdl.TableRowType CreateGroupTableRow(TableGroupTypeColumn groupColumn)
        {
            Rdl.TableRowType retVal = new Rdl.TableRowType();
            retVal.Items = new object[] { CreateTableGroupCells(groupColumn), "0.25in" };
            return retVal;
        }

        /// <summary>
        /// Example: with five selected columns, the group header row is a single cell spanning all
        /// five.
        /// </summary>
        private Rdl.TableCellsType CreateTableGroupCells(TableGroupTypeColumn groupColumn)
        {
            Rdl.TableCellsType retVal = new Rdl.TableCellsType();
            retVal.TableCell = new Rdl.TableCellType[1];
            retVal.TableCell[0] = CreateTableCellWithSpan(groupColumn, _tc.SelectedColumns.Count);

            return retVal;
        }

        /// <summary>
        /// This overload passes the group column through CreateTableCellReportItems, so the header
        /// shows that column's FormatExpression with its DetailStyle and HideDuplicate handling. A
        /// negative colspan makes Convert.ToUInt32 throw.
        /// </summary>
        private Rdl.TableCellType CreateTableCellWithSpan(TableGroupTypeColumn column, int colspan)
        {
            Rdl.TableCellType cellType = new Rdl.TableCellType();
            Rdl.ReportItemsType reportItems = CreateTableCellReportItems(column);

            if (reportItems != null)
                cellType.Items = new object[] { Convert.ToUInt32(colspan), reportItems };
            else
                throw new Exception("Unable to Create Report Item;");

            return cellType;
        }

        /// <summary>
        /// Returns null for a null or empty collection, which callers treat as no sorting. Each
        /// entry gets the SortBy slot at its own index, and a slot whose builder reports failure
        /// stays null.
        /// </summary>
        private Rdl.SortingType CreateSortingType(Sortings sortByColumns)
        {
            Rdl.SortingType retVal = null;

            if (sortByColumns != null && sortByColumns.Count > 0)
            {
                retVal = new Rdl.SortingType();
                retVal.SortBy = new Rdl.SortByType[sortByColumns.Count];

                for (int i = 0; i < sortByColumns.Count; i++)
                {
                    // Each sort entry is converted on its own. The success flag checked below
                    // decides whether its slot is filled.
                    SortByTypeRDLSchemaBuilder sortObj = new SortByTypeRDLSchemaBuilder(sortByColumns[i]);
                    if (sortObj.SortByTypeDirectionCreated)
                    {
                        retVal.SortBy[i] = sortObj.SortType;
                    }
                }
            }
            return retVal;
        }

        private void CreateCustomProperties()
        {
            _customProperties = null;
        }
    }
}
