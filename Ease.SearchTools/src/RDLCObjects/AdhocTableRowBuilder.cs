/*
 * Builds one RDL table row from parallel arrays of cell expressions and styles. The constructor
 * stores both arrays and the cell count, then calls CreateTableRow. That method nests one
 * TableCells element holding one TableCell per expression. Each cell wraps a ReportItems element
 * holding a single textbox, whose Value is the expression, whose Style comes from
 * StyleTypeRDLSchemaBuilder, and which can grow. The finished row is exposed through Row. Each
 * textbox name takes the next number from CurrentReporContext.GetNextNo.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.SearchTools.Objects;
namespace Ease.SearchTools.RDLCObjects
{
    internal class AdhocTableRowBuilder
    {
        //Data members
        private Style[] _styles;
        private Rdl.TableRowType _row;
        private Rdl.TableRowType _rowType = null;
        /// <summary>
        /// Number of cells to build; both constructors overwrite this default before the row is
        /// created.
        /// </summary>
        private int _cellNo = 1;
        private string[] _expressions = null;
        private bool _rowCreated = false;

        /********************************************************************************/
        internal AdhocTableRowBuilder(string[] expressions, Style[] styles)
        {
            _expressions = expressions;
            _styles = styles;
            // The cell count comes from the expressions alone, so styles must be at least as long:
            // 3 expressions with 2 styles throw IndexOutOfRangeException at index 2.
            _cellNo = _expressions.Length;
            // CreateTableRow reads the arrays and the count set above, so it must run after them.
            _rowType = CreateTableRow();
            if (_rowType != null)
            {
                // CreateTableRow returns a new object, so this flag is set whenever construction
                // finishes.
                _rowCreated = true;
            }
        }//Constructor End

        /********************************************************************************/
        internal AdhocTableRowBuilder(string expression,Style style)
        {
            //Init Data Member
            _expressions = new string[1] { expression };
            _styles = new Style[1] { style };
            // The single-cell form wraps its arguments in one-element arrays, so it reuses the
            // same creation path.
            _cellNo = 1;
            //Create Row
            _rowType = CreateTableRow();
            if (_rowType!= null )
            {
                _rowCreated = true;
            }
        }//Constructor End

        /********************************************************************************/
        private Rdl.TableRowType CreateTableRow()
        {
            Rdl.TableRowType row = new Rdl.TableRowType();
            // The row items are the cells followed by a fixed row height of 0.25in.
            row.Items = new object[2] {CreateTableCells(),"0.25in" };
            return row;
        }//end of Method

        /********************************************************************************/
        private Rdl.TableCellsType CreateTableCells()
        {
            Rdl.TableCellsType cells = new Rdl.TableCellsType();
            cells.TableCell = new Rdl.TableCellType[_cellNo];
            for (int i = 0; i < _cellNo; i++)
            {
                // Cell i pairs expression i with style i.
                cells.TableCell[i] = CreateTableCell(_expressions[i], _styles[i]);
            }
            return cells;
        }//Method End

        //Properties
        /********************************************************************************/
        public bool RowCreated { get { return _rowCreated; } set { _rowCreated = value; } }

        /********************************************************************************/
        public Rdl.TableRowType Row { get { return _rowType; } set{_rowType = value;} }

        /********************************************************************************/
        private Rdl.TableCellType CreateTableCell(string expression, Style style)
        {
            Rdl.TableCellType cell = new Rdl.TableCellType();
            cell.Items = new object[1] { CreateTableCellReportItems(expression, style)};
            return cell;
        }//end of Method

        /********************************************************************************/
        private Rdl.ReportItemsType CreateTableCellReportItems(string expression, Style style)
        {
            Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();
            reportItems.Items = new object[1] { CreateTableCellTextbox(expression, style)};
            return reportItems;
        }//Method End

        /********************************************************************************/
        private Rdl.TextboxType CreateTableCellTextbox(string expression, Style style)
        {
            Rdl.TextboxType textbox = new Rdl.TextboxType();
            // The prefix is followed by the next number from the report context's counter.
            textbox.Name = "TetxtBox_" + CurrentReporContext.GetNextNo().ToString();
            // Items and ItemsElementName are parallel: position i in Items holds the value for the
            // element named at position i, so both arrays must keep the same length and order.
            textbox.Items = new object[3] {
                        expression,
                        new StyleTypeRDLSchemaBuilder(style).StyleType,
                        true};
            textbox.ItemsElementName = new Rdl.ItemsChoiceType14[3] {
                        Rdl.ItemsChoiceType14.Value,
                        Rdl.ItemsChoiceType14.Style,
                        Rdl.ItemsChoiceType14.CanGrow};
            return textbox;
        }//Method End
    }//class End
}
