// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    [XmlType(Namespace = Ns.Rdl)]
    public class ChartType
    {
        /// <summary>
        /// Holds one entry per child element of Chart. Many names share a CLR type: Bookmark,
        /// DataSetName, Height, Left, Top and Width are all string, and KeepTogether and both
        /// PageBreak flags are bool. The serializer therefore can't pick the element from the
        /// value's type and takes the name from ItemsElementName at the same index. Elements are
        /// written in array order.
        /// </summary>
        [XmlElement("Action", typeof(ActionType))]
        [XmlElement("Bookmark", typeof(string))]
        [XmlElement("CategoryAxis", typeof(CategoryAxisType))]
        [XmlElement("CategoryGroupings", typeof(CategoryGroupingsType))]
        [XmlElement("ChartData", typeof(ChartDataType))]
        [XmlElement("ChartElementOutput", typeof(ChartTypeChartElementOutput))]
        [XmlElement("DataElementName", typeof(string))]
        [XmlElement("DataElementOutput", typeof(ChartTypeDataElementOutput))]
        [XmlElement("DataSetName", typeof(string))]
        [XmlElement("Filters", typeof(FiltersType))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("KeepTogether", typeof(bool))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Legend", typeof(LegendType))]
        [XmlElement("Palette", typeof(ChartTypePalette))]
        [XmlElement("PageBreakAtEnd", typeof(bool))]
        [XmlElement("PageBreakAtStart", typeof(bool))]
        [XmlElement("PlotArea", typeof(PlotAreaType))]
        [XmlElement("SeriesGroupings", typeof(SeriesGroupingsType))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Subtype", typeof(ChartTypeSubtype))]
        [XmlElement("ThreeDProperties", typeof(ThreeDPropertiesType))]
        [XmlElement("Title", typeof(TitleType))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Type", typeof(ChartTypeType))]
        [XmlElement("ValueAxis", typeof(ValueAxisType))]
        [XmlElement("Visibility", typeof(VisibilityType))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Must be as long as Items, with entry i naming Items[i]. For example, Items {"5cm",
        /// "DataSet1"} with names {Height, DataSetName} writes &lt;Height&gt;5cm&lt;/Height&gt; and
        /// then &lt;DataSetName&gt;DataSet1&lt;/DataSetName&gt;. XmlIgnore keeps the array itself
        /// out of the XML.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType27[] ItemsElementName { get; set; }

        /// <summary>
        /// Written as an attribute of the Chart element, not as a child element.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// Has no members, so an entry in ChartType.Items writes only an empty PlotArea element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class PlotAreaType
    {
    }

    /// <summary>
    /// Also empty, so an entry writes a bare ThreeDProperties element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class ThreeDPropertiesType
    {
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class CategoryAxisType
    {
        /// <summary>
        /// There is only one element type here, so no choice array is needed and every entry is
        /// written as an Axis child.
        /// </summary>
        [XmlElement("Axis", typeof(AxisType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ValueAxisType
    {
        /// <summary>
        /// Same shape as CategoryAxisType, but written under a ValueAxis element.
        /// </summary>
        [XmlElement("Axis", typeof(AxisType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class AxisType
    {
        /// <summary>
        /// Five entries are bool (Interlaced, LogScale, Reverse, Margin, Visible) and four are
        /// string (the two intervals, Max, Min), so type alone can't name them and ItemsElementName
        /// must tag each one. A true tagged Visible writes &lt;Visible&gt;true&lt;/Visible&gt;.
        /// </summary>
        [XmlElement("Interlaced", typeof(bool))]
        [XmlElement("LogScale", typeof(bool))]
        [XmlElement("Reverse", typeof(bool))]
        [XmlElement("Margin", typeof(bool))]
        [XmlElement("MajorInterval", typeof(string))]
        [XmlElement("MinorInterval", typeof(string))]
        [XmlElement("MinorTickMarks", typeof(AxisTypeMinorTickMarks))]
        [XmlElement("MajorTickMarks", typeof(AxisTypeMajorTickMarks))]
        [XmlElement("Max", typeof(string))]
        [XmlElement("Min", typeof(string))]
        [XmlElement("Title", typeof(TitleType))]
        [XmlElement("MajorGridLines", typeof(MajorGridLinesType))]
        [XmlElement("MinorGridLines", typeof(MinorGridLinesType))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Visible", typeof(bool))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Tags each Items entry with its AxisType element name, index for index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType25[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TitleType
    {
        /// <summary>
        /// Each element has its own CLR type (string, TitleTypePosition, StyleType), so the
        /// serializer picks the name from the runtime type and needs no choice array. A string
        /// always becomes Caption.
        /// </summary>
        [XmlElement("Caption", typeof(string))]
        [XmlElement("Position", typeof(TitleTypePosition))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MajorGridLinesType
    {
        /// <summary>
        /// A bool writes ShowGridLines and a StyleType writes Style, chosen by type.
        /// </summary>
        [XmlElement("ShowGridLines", typeof(bool))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MinorGridLinesType
    {
        /// <summary>
        /// Same content as MajorGridLinesType, written under the MinorGridLines name.
        /// </summary>
        [XmlElement("ShowGridLines", typeof(bool))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class LegendType
    {
        /// <summary>
        /// Visible and InsidePlotArea are both bool, and that shared type is what makes the
        /// ItemsElementName tags necessary here.
        /// </summary>
        [XmlElement("Visible", typeof(bool))]
        [XmlElement("InsidePlotArea", typeof(bool))]
        [XmlElement("Layout", typeof(LegendTypeLayout))]
        [XmlElement("Position", typeof(LegendTypePosition))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType24[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class CategoryGroupingsType
    {
        /// <summary>
        /// XmlElement on an array writes each grouping as a repeated CategoryGrouping child
        /// directly inside CategoryGroupings, with no extra wrapper. A null array writes no
        /// children.
        /// </summary>
        [XmlElement("CategoryGrouping")]
        public CategoryGroupingType[] CategoryGrouping { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class CategoryGroupingType
    {
        /// <summary>
        /// Every entry is written as DynamicCategories.
        /// </summary>
        [XmlElement("DynamicCategories", typeof(DynamicCategoriesType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DynamicCategoriesType
    {
        /// <summary>
        /// Grouping, Label and Sorting are told apart by type, so a string entry always becomes
        /// Label.
        /// </summary>
        [XmlElement("Grouping", typeof(GroupingType))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Sorting", typeof(SortingType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DynamicSeriesType
    {
        /// <summary>
        /// Same content as DynamicCategoriesType, written under DynamicSeries.
        /// </summary>
        [XmlElement("Grouping", typeof(GroupingType))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Sorting", typeof(SortingType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class SeriesGroupingsType
    {
        /// <summary>
        /// Writes repeated SeriesGrouping children with no wrapper, like CategoryGroupingsType.
        /// </summary>
        [XmlElement("SeriesGrouping")]
        public SeriesGroupingType[] SeriesGrouping { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class SeriesGroupingType
    {
        /// <summary>
        /// The runtime type picks the element: a DynamicSeriesType entry writes DynamicSeries and a
        /// StaticSeriesType entry writes StaticSeries.
        /// </summary>
        [XmlElement("DynamicSeries", typeof(DynamicSeriesType))]
        [XmlElement("StaticSeries", typeof(StaticSeriesType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticSeriesType
    {
        /// <summary>
        /// Writes one StaticMember child per array element, in array order.
        /// </summary>
        [XmlElement("StaticMember")]
        public StaticMemberType[] StaticMember { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StaticMemberType
    {
        /// <summary>
        /// Every string entry is written as Label.
        /// </summary>
        [XmlElement("Label", typeof(string))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ChartDataType
    {
        /// <summary>
        /// Writes one ChartSeries child per series, in array order.
        /// </summary>
        [XmlElement("ChartSeries")]
        public ChartSeriesType[] ChartSeries { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ChartSeriesType
    {
        /// <summary>
        /// Every entry is written as DataPoints.
        /// </summary>
        [XmlElement("DataPoints", typeof(DataPointsType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataPointsType
    {
        /// <summary>
        /// Writes one DataPoint child per array element.
        /// </summary>
        [XmlElement("DataPoint")]
        public DataPointType[] DataPoint { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataPointType
    {
        /// <summary>
        /// DataElementName is the only string element here, so the runtime type alone names every
        /// entry.
        /// </summary>
        [XmlElement("DataElementName", typeof(string))]
        [XmlElement("DataElementOutput", typeof(DataPointTypeDataElementOutput))]
        [XmlElement("DataLabel", typeof(DataLabelType))]
        [XmlElement("DataValues", typeof(DataValuesType))]
        [XmlElement("Marker", typeof(MarkerType))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataLabelType
    {
        /// <summary>
        /// Value and Rotation are both strings, so ItemsElementName must say which one each is. For
        /// example, "45" tagged Rotation writes &lt;Rotation&gt;45&lt;/Rotation&gt;.
        /// </summary>
        [XmlElement("Visible", typeof(bool))]
        [XmlElement("Value", typeof(string))]
        [XmlElement("Rotation", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Position", typeof(DataLabelTypePosition))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// One tag per Items entry, in the same order.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType23[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataValuesType
    {
        [XmlElement("DataValue")]
        public DataValueType[] DataValue { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataValueType
    {
        /// <summary>
        /// Both elements are strings, so each entry needs its tag. Items {"a", "b"} with tags
        /// {Name, Value} writes &lt;Name&gt;a&lt;/Name&gt; and then &lt;Value&gt;b&lt;/Value&gt;.
        /// </summary>
        [XmlElement("Name", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Tags the Items entries by index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType22[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class MarkerType
    {
        /// <summary>
        /// Size (string), Type (MarkerTypeType) and Style (StyleType) differ in type, so no tags
        /// are needed. A MarkerTypeType.Circle entry writes &lt;Type&gt;Circle&lt;/Type&gt;.
        /// </summary>
        [XmlElement("Size", typeof(string))]
        [XmlElement("Type", typeof(MarkerTypeType))]
        [XmlElement("Style", typeof(StyleType))]
        public object[] Items { get; set; }
    }
}
