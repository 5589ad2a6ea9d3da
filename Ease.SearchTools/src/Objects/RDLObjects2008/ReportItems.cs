// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    /// <summary>
    /// Each entry's CLR type chooses its element (a TableType becomes Table, a MatrixType becomes
    /// Matrix, and so on). All ten types differ, so no choice array is needed. An entry of any
    /// unlisted type makes serialization fail.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class ReportItemsType
    {
        [XmlElement("Table", typeof(TableType))]
        [XmlElement("Matrix", typeof(MatrixType))]
        [XmlElement("Chart", typeof(ChartType))]
        [XmlElement("Textbox", typeof(TextboxType))]
        [XmlElement("Image", typeof(ImageType))]
        [XmlElement("Line", typeof(LineType))]
        [XmlElement("List", typeof(ListType))]
        [XmlElement("Rectangle", typeof(RectangleType))]
        [XmlElement("Subreport", typeof(SubreportType))]
        [XmlElement("CustomReportItem", typeof(CustomReportItemType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class TextboxType
    {
        /// <summary>
        /// Value, HideDuplicates, Top, Left, Height and Width are all strings, so each needs its
        /// choice entry. Example: Items { "=Fields!Name.Value", true, "1in" } with choices Value,
        /// CanGrow and Width writes those three elements in that order. The bool is written as
        /// "true".
        /// </summary>
        [XmlElement("Value", typeof(string))]
        [XmlElement("CanGrow", typeof(bool))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("HideDuplicates", typeof(string))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("ZIndex", typeof(uint))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index. A length mismatch makes
        /// serialization fail.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType14[] ItemsElementName { get; set; }

        /// <summary>
        /// The textbox name is written as an attribute of the Textbox element. A null value leaves
        /// it out.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class StyleType
    {
        /// <summary>
        /// Fourteen elements here are strings, and BorderColor, BorderStyle and BorderWidth share
        /// BorderColorStyleWidthType, so the element name comes only from the choice array.
        /// Example: a BorderColorStyleWidthType entry whose choice is BorderWidth and whose Default
        /// is "1pt" sets the border width; the same object under BorderColor would be read as a
        /// colour.
        /// </summary>
        [XmlElement("BackgroundColor", typeof(string))]
        [XmlElement("BorderColor", typeof(BorderColorStyleWidthType))]
        [XmlElement("BorderStyle", typeof(BorderColorStyleWidthType))]
        [XmlElement("BorderWidth", typeof(BorderColorStyleWidthType))]
        [XmlElement("Color", typeof(string))]
        [XmlElement("FontFamily", typeof(string))]
        [XmlElement("FontSize", typeof(string))]
        [XmlElement("FontStyle", typeof(string))]
        [XmlElement("FontWeight", typeof(string))]
        [XmlElement("Format", typeof(string))]
        [XmlElement("PaddingBottom", typeof(string))]
        [XmlElement("PaddingLeft", typeof(string))]
        [XmlElement("PaddingRight", typeof(string))]
        [XmlElement("PaddingTop", typeof(string))]
        [XmlElement("TextAlign", typeof(string))]
        [XmlElement("TextDecoration", typeof(string))]
        [XmlElement("VerticalAlign", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType5[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class BorderColorStyleWidthType
    {
        /// <summary>
        /// Only Default is listed, but because the choice identifier is declared, each Items entry
        /// still needs an ItemsElementName entry.
        /// </summary>
        [XmlElement("Default", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType3[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ActionType
    {
        /// <summary>
        /// BookmarkLink, Hyperlink and Label are all strings; Drillthrough is the one class-typed
        /// choice.
        /// </summary>
        [XmlElement("BookmarkLink", typeof(string))]
        [XmlElement("Hyperlink", typeof(string))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("Drillthrough", typeof(DrillthroughType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType8[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DrillthroughType
    {
        /// <summary>
        /// BookmarkLink and ReportName are strings and are told apart only through
        /// ItemsElementName.
        /// </summary>
        [XmlElement("BookmarkLink", typeof(string))]
        [XmlElement("ReportName", typeof(string))]
        [XmlElement("Parameters", typeof(ParametersType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType7[] ItemsElementName { get; set; }
    }

    /// <summary>
    /// This class has no members, so an instance writes an empty Parameters element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class ParametersType
    {
    }

    /// <summary>
    /// This class has no members, so an instance writes an empty CustomProperties element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class CustomPropertiesType
    {
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class CustomPropertyType
    {
        /// <summary>
        /// Name and Value are both strings, so each pair of entries needs its two choice entries in
        /// matching order.
        /// </summary>
        [XmlElement("Name", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType10[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class VisibilityType
    {
        /// <summary>
        /// Hidden is a string rather than a bool, so its text is written as given. ToggleItem is
        /// also a string, which is why the choice array is needed.
        /// </summary>
        [XmlElement("Hidden", typeof(string))]
        [XmlElement("ToggleItem", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType9[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class GroupingType
    {
        /// <summary>
        /// Several strings and the two PageBreak bools share types, so each entry is named through
        /// ItemsElementName.
        /// </summary>
        [XmlElement("CustomProperties", typeof(CustomPropertiesType))]
        [XmlElement("DataCollectionName", typeof(string))]
        [XmlElement("DataElementName", typeof(string))]
        [XmlElement("DataElementOutput", typeof(GroupingTypeDataElementOutput))]
        [XmlElement("Filters", typeof(FiltersType))]
        [XmlElement("GroupExpressions", typeof(GroupExpressionsType))]
        [XmlElement("Label", typeof(string))]
        [XmlElement("PageBreakAtEnd", typeof(bool))]
        [XmlElement("PageBreakAtStart", typeof(bool))]
        [XmlElement("Parent", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType17[] ItemsElementName { get; set; }

        /// <summary>
        /// The grouping name is written as an attribute of the Grouping element.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class GroupExpressionsType
    {
        /// <summary>
        /// Each string becomes its own GroupExpression element. Example: { "=Fields!A.Value",
        /// "=Fields!B.Value" } writes two elements, grouping rows by both values.
        /// </summary>
        [XmlElement("GroupExpression")]
        public string[] GroupExpression { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FiltersType
    {
        /// <summary>
        /// Each FilterType entry is written as its own Filter element.
        /// </summary>
        [XmlElement("Filter")]
        public FilterType[] Filter { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FilterType
    {
        /// <summary>
        /// FilterExpression (a string), FilterValues (a class) and Operator (an enum) all differ in
        /// type, so no choice array is needed.
        /// </summary>
        [XmlElement("FilterExpression", typeof(string))]
        [XmlElement("FilterValues", typeof(FilterValuesType))]
        [XmlElement("Operator", typeof(FilterTypeOperator))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FilterValuesType
    {
        /// <summary>
        /// Each string becomes its own FilterValue element, in array order.
        /// </summary>
        [XmlElement("FilterValue")]
        public string[] FilterValue { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class SortingType
    {
        /// <summary>
        /// Each SortByType entry becomes its own SortBy element. Their order sets which sort key is
        /// applied first.
        /// </summary>
        [XmlElement("SortBy")]
        public SortByType[] SortBy { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class SortByType
    {
        /// <summary>
        /// Direction is an enum and SortExpression a string, so the entry's type names its element.
        /// </summary>
        [XmlElement("Direction", typeof(SortByTypeDirection))]
        [XmlElement("SortExpression", typeof(string))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ImageType
    {
        /// <summary>
        /// Left, Top, Height, Width, Value and MIMEType are all strings, while Source and Sizing
        /// are enums, so the choice array is required.
        /// </summary>
        [XmlElement("Left", typeof(string))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlElement("Source", typeof(ImageTypeSource))]
        [XmlElement("Sizing", typeof(ImageTypeSizing))]
        [XmlElement("MIMEType", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType15[] ItemsElementName { get; set; }

        /// <summary>
        /// The image item's name is written as an attribute.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class LineType
    {
        /// <summary>
        /// Height, Left, Top and Width are strings, so each line position or size needs its choice
        /// entry.
        /// </summary>
        [XmlElement("Height", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, index for index.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType11[] ItemsElementName { get; set; }

        /// <summary>
        /// The line item's name is written as an attribute.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// This class has no members, so a List entry in ReportItems writes an empty List element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class ListType
    {
    }

    /// <summary>
    /// This class has no members, so a Rectangle entry writes an empty element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class RectangleType
    {
    }

    /// <summary>
    /// This class has no members, so a Subreport entry writes an empty element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class SubreportType
    {
    }

    /// <summary>
    /// This class has no members, so a CustomReportItem entry writes an empty element.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public class CustomReportItemType
    {
    }
}
