// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    /// <summary>
    /// MatrixType maps the Matrix report item. Items holds its child elements in the order they are
    /// written, one entry per element. Many of these elements share a CLR type: there are many
    /// strings, three bools and two uints. The serializer cannot pick the element name from the
    /// value's type alone, so each Items[i] is named by the ItemsElementName[i] at the same index.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixType
    {
        /// <summary>
        /// Example: Items = { "DataSet1", "2in", "3in" } with choices for DataSetName, Height and
        /// Width writes
        /// &lt;DataSetName&gt;DataSet1&lt;/DataSetName&gt;&lt;Height&gt;2in&lt;/Height&gt;&lt;Width&gt;3in&lt;/Width&gt;.
        /// Swapping the last two choice entries swaps which element gets which size, because both
        /// values are strings. A null Items writes no child elements.
        /// </summary>
        [XmlElement("Action", typeof(ActionType))]
        [XmlElement("Bookmark", typeof(string))]
        [XmlElement("CellDataElementName", typeof(string))]
        [XmlElement("CellDataElementOutput", typeof(MatrixTypeCellDataElementOutput))]
        [XmlElement("ColumnGroupings", typeof(ColumnGroupingsType))]
        [XmlElement("RowGroupings", typeof(RowGroupingsType))]
        [XmlElement("Corner", typeof(CornerType))]
        [XmlElement("CustomProperties", typeof(CustomPropertiesType))]
        [XmlElement("DataElementName", typeof(string))]
        [XmlElement("DataElementOutput", typeof(MatrixTypeDataElementOutput))]
        [XmlElement("DataSetName", typeof(string))]
        [XmlElement("Filters", typeof(FiltersType))]
        [XmlElement("GroupsBeforeRowHeaders", typeof(uint))]
        [XmlElement("KeepTogether", typeof(bool))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("LayoutDirection", typeof(MatrixTypeLayoutDirection))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("LinkToChild", typeof(string))]
        [XmlElement("MatrixColumns", typeof(MatrixColumnsType))]
        [XmlElement("NoRows", typeof(string))]
        [XmlElement("MatrixRows", typeof(MatrixRowsType))]
        [XmlElement("PageBreakAtEnd", typeof(bool))]
        [XmlElement("PageBreakAtStart", typeof(bool))]
        [XmlElement("RepeatWith", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("ToolTip", typeof(string))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("ZIndex", typeof(uint))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, with the same length and index for index. XmlIgnore
        /// keeps it out of the XML itself. If it is shorter than Items, or an entry names an
        /// element that does not accept the value's type, serialization fails. When reading, the
        /// serializer fills both arrays together.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType19[] ItemsElementName { get; set; }

        /// <summary>
        /// This is written as the Name attribute of the Matrix element. A null value leaves the
        /// attribute out.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ColumnGroupingsType
    {
        /// <summary>
        /// XmlElement on an array flattens it: each entry becomes a sibling ColumnGrouping element
        /// directly inside ColumnGroupings, with no extra wrapper element.
        /// </summary>
        [XmlElement("ColumnGrouping")]
        public ColumnGroupingType[] ColumnGrouping { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ColumnGroupingType
    {
        /// <summary>
        /// Every element here has its own CLR type (bool, string, DynamicColumnsRowsType,
        /// StaticColumnsType), so the value's type alone decides the element name and no choice
        /// identifier is needed.
        /// </summary>
        [XmlElement("FixedHeader", typeof(bool))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("DynamicColumns", typeof(DynamicColumnsRowsType))]
        [XmlElement("StaticColumns", typeof(StaticColumnsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class RowGroupingsType
    {
        [XmlElement("RowGrouping")]
        public RowGroupingType[] RowGrouping { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class RowGroupingType
    {
        /// <summary>
        /// Width is the only string and FixedHeader the only bool, so, as on the column side, the
        /// type of each entry picks its element.
        /// </summary>
        [XmlElement("Width", typeof(string))]
        [XmlElement("DynamicRows", typeof(DynamicColumnsRowsType))]
        [XmlElement("FixedHeader", typeof(bool))]
        [XmlElement("StaticRows", typeof(StaticRowsType))]
        public object[] Items { get; set; }
    }

    /// <summary>
    /// The same type serves both DynamicColumns and DynamicRows, so a change here affects both
    /// kinds of grouping. All five child types differ, so no choice array is kept.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class DynamicColumnsRowsType
    {
        [XmlElement("Grouping", typeof(GroupingType))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Sorting", typeof(SortingType))]
        [XmlElement("Subtotal", typeof(SubtotalType))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticColumnsType
    {
        /// <summary>
        /// Each StaticColumnType entry is written as its own StaticColumn element directly under
        /// StaticColumns.
        /// </summary>
        [XmlElement("StaticColumn")]
        public StaticColumnType[] StaticColumn { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticRowsType
    {
        /// <summary>
        /// Each StaticRowType entry is written as its own StaticRow element directly under
        /// StaticRows.
        /// </summary>
        [XmlElement("StaticRow")]
        public StaticRowType[] StaticRow { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticColumnType
    {
        /// <summary>
        /// The only allowed element is ReportItems, so each entry here must be a ReportItemsType.
        /// </summary>
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticRowType
    {
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class SubtotalType
    {
        /// <summary>
        /// Position is an enum, ReportItems and Style are classes. The three types differ, so each
        /// entry's type names its element.
        /// </summary>
        [XmlElement("Position", typeof(SubtotalTypePosition))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class CornerType
    {
        /// <summary>
        /// The matrix corner holds only ReportItems entries, which are the items drawn in the
        /// top-left cell.
        /// </summary>
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixColumnsType
    {
        /// <summary>
        /// One MatrixColumn element is written per array entry, in array order.
        /// </summary>
        [XmlElement("MatrixColumn")]
        public MatrixColumnType[] MatrixColumn { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixColumnType
    {
        /// <summary>
        /// The column width is a size string such as "1in". It is written unchanged.
        /// </summary>
        [XmlElement("Width", typeof(string))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixRowsType
    {
        [XmlElement("MatrixRow")]
        public MatrixRowType[] MatrixRow { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixRowType
    {
        /// <summary>
        /// Height (a string) and MatrixCells (a class) differ in type, so no choice array is
        /// needed.
        /// </summary>
        [XmlElement("Height", typeof(string))]
        [XmlElement("MatrixCells", typeof(MatrixCellsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixCellsType
    {
        /// <summary>
        /// One MatrixCell element is written per entry, in array order.
        /// </summary>
        [XmlElement("MatrixCell")]
        public MatrixCellType[] MatrixCell { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MatrixCellType
    {
        /// <summary>
        /// Each cell's content is one or more ReportItems entries.
        /// </summary>
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items { get; set; }
    }
}
