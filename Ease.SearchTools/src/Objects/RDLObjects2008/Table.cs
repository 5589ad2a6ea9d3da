// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    /// <summary>
    /// TableType maps the Table report item. Its strings, bools and the two DataElementOutput enums
    /// are written in Items order.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class TableType
    {
        /// <summary>
        /// Many elements are strings or bools, so each entry is named through ItemsElementName.
        /// Example: Items { "DataSet1", header, details } with choices DataSetName, Header and
        /// Details writes the data set link, then the header rows, then the detail rows.
        /// </summary>
        [XmlElement("Action", typeof(ActionType))]
        [XmlElement("Bookmark", typeof(string))]
        [XmlElement("CustomProperties", typeof(CustomPropertiesType))]
        [XmlElement("DataElementName", typeof(string))]
        [XmlElement("DataElementOutput", typeof(TableTypeDataElementOutput))]
        [XmlElement("DataSetName", typeof(string))]
        [XmlElement("DetailDataCollectionName", typeof(string))]
        [XmlElement("DetailDataElementOutput", typeof(TableTypeDetailDataElementOutput))]
        [XmlElement("Details", typeof(DetailsType))]
        [XmlElement("FillPage", typeof(bool))]
        [XmlElement("Filters", typeof(FiltersType))]
        [XmlElement("Footer", typeof(FooterType))]
        [XmlElement("Header", typeof(HeaderType))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("KeepTogether", typeof(bool))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("LinkToChild", typeof(string))]
        [XmlElement("NoRows", typeof(string))]
        [XmlElement("PageBreakAtEnd", typeof(bool))]
        [XmlElement("PageBreakAtStart", typeof(bool))]
        [XmlElement("RepeatWith", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("TableColumns", typeof(TableColumnsType))]
        [XmlElement("TableGroups", typeof(TableGroupsType))]
        [XmlElement("ToolTip", typeof(string))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("ZIndex", typeof(uint))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index. A shorter array makes serialization
        /// fail.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType21[] ItemsElementName { get; set; }

        /// <summary>
        /// The table name is written as an attribute of the Table element.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableColumnsType
    {
        /// <summary>
        /// Each TableColumnType entry becomes its own TableColumn element. Their count is the
        /// table's column count.
        /// </summary>
        [XmlElement("TableColumn")]
        public TableColumnType[] TableColumn { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableColumnType
    {
        /// <summary>
        /// The column width is a size string such as "1.5in".
        /// </summary>
        [XmlElement("Width", typeof(string))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DetailsType
    {
        /// <summary>
        /// Sorting and TableRows differ in type, so no choice array is needed.
        /// </summary>
        [XmlElement("Sorting", typeof(SortingType))]
        [XmlElement("TableRows", typeof(TableRowsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class HeaderType
    {
        /// <summary>
        /// TableRows and RepeatOnNewPage already differ in type, but the declared choice identifier
        /// still requires one ItemsElementName entry per Items entry.
        /// </summary>
        [XmlElement("TableRows", typeof(TableRowsType))]
        [XmlElement("RepeatOnNewPage", typeof(bool))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType20[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FooterType
    {
        /// <summary>
        /// FooterType declares no choice identifier, so the entry's type alone names each element.
        /// </summary>
        [XmlElement("TableRows", typeof(TableRowsType))]
        [XmlElement("RepeatOnNewPage", typeof(bool))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableRowsType
    {
        /// <summary>
        /// Each TableRowType entry becomes its own TableRow element, in array order.
        /// </summary>
        [XmlElement("TableRow")]
        public TableRowType[] TableRow { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableRowType
    {
        /// <summary>
        /// TableCells is a class and Height a string, so the entry's type picks the element.
        /// </summary>
        [XmlElement("TableCells", typeof(TableCellsType))]
        [XmlElement("Height", typeof(string))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableCellsType
    {
        [XmlElement("TableCell")]
        public TableCellType[] TableCell { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableCellType
    {
        /// <summary>
        /// ColSpan is unsigned. The ColSpan values of a row's cells add up to the column count.
        /// Example: with three TableColumn entries, a row of two cells with ColSpan 2 and 1 fills
        /// the width.
        /// </summary>
        [XmlElement("ColSpan", typeof(uint))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableGroupsType
    {
        /// <summary>
        /// Each TableGroupType entry becomes its own TableGroup element. Their order sets the
        /// nesting of the groups.
        /// </summary>
        [XmlElement("TableGroup")]
        public TableGroupType[] TableGroup { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TableGroupType
    {
        /// <summary>
        /// Sorting, Grouping and Header differ in type, so no choice array is needed.
        /// </summary>
        [XmlElement("Sorting", typeof(SortingType))]
        [XmlElement("Grouping", typeof(GroupingType))]
        [XmlElement("Header", typeof(HeaderType))]
        public object[] Items { get; set; }
    }
}
