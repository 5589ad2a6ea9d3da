// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    /// <summary>
    /// IncludeInSchema = false marks this as a choice-identifier enum, which is never written as a
    /// value. Each member's name is the element name the serializer writes for the Items entry it
    /// tags, so renaming a member renames the element. The order of the members only sets their
    /// numbers; output order follows the Items array.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        ConnectString,
        DataProvider
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        /// <summary>
        /// "##any:" is the serializer's choice value for an entry that is an arbitrary XML element,
        /// which is written as it stands instead of under this member's name.
        /// </summary>
        [XmlEnum("##any:")]
        Item,
        DataField
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType2
    {
        /// <summary>
        /// Element names, spelled exactly as they appear in the XML.
        /// </summary>
        DataSourceName,
        CommandText
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType3
    {
        Default
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType5
    {
        /// <summary>
        /// Seventeen style element names. An entry tagged with one of them is written under that
        /// exact name, so spelling and case must match RDL.
        /// </summary>
        BackgroundColor,
        BorderColor,
        BorderStyle,
        BorderWidth,
        Color,
        FontFamily,
        FontSize,
        FontStyle,
        FontWeight,
        Format,
        PaddingBottom,
        PaddingLeft,
        PaddingRight,
        PaddingTop,
        TextAlign,
        TextDecoration,
        VerticalAlign
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType7
    {
        /// <summary>
        /// Only names that have a member here can be tagged, so adding an element to the matching
        /// Items means adding its member too.
        /// </summary>
        BookmarkLink,
        ReportName,
        Parameters
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType8
    {
        BookmarkLink,
        Hyperlink,
        Label,
        Drillthrough
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType9
    {
        Hidden,
        ToggleItem
    }

    /// <summary>
    /// Has the same two names as ItemsChoiceType22, but it is a distinct type, so a value of one
    /// cannot be stored in an array of the other.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType10
    {
        Name,
        Value
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType11
    {
        /// <summary>
        /// These are positional names. The order of the Items array, not this member order, decides
        /// where each one is written.
        /// </summary>
        Height,
        Left,
        Top,
        Width,
        Style
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType14
    {
        /// <summary>
        /// The tag picks the element for each Items entry; with several string-valued names, the
        /// tag is the only thing that separates them.
        /// </summary>
        Value,
        CanGrow,
        Style,
        HideDuplicates,
        Top,
        Left,
        Height,
        Width,
        ZIndex
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType15
    {
        Left,
        Top,
        Height,
        Width,
        Value,
        Source,
        Sizing,
        MIMEType
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType17
    {
        /// <summary>
        /// Names grouping elements, written under exactly these spellings.
        /// </summary>
        CustomProperties,
        DataCollectionName,
        DataElementName,
        DataElementOutput,
        Filters,
        GroupExpressions,
        Label,
        PageBreakAtEnd,
        PageBreakAtStart,
        Parent
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType19
    {
        /// <summary>
        /// Matrix element names. An entry tagged ZIndex is written as &lt;ZIndex&gt;.
        /// </summary>
        Action,
        Bookmark,
        CellDataElementName,
        CellDataElementOutput,
        ColumnGroupings,
        RowGroupings,
        Corner,
        CustomProperties,
        DataElementName,
        DataElementOutput,
        DataSetName,
        Filters,
        GroupsBeforeRowHeaders,
        KeepTogether,
        Label,
        Height,
        LayoutDirection,
        Left,
        Top,
        LinkToChild,
        MatrixColumns,
        NoRows,
        MatrixRows,
        PageBreakAtEnd,
        PageBreakAtStart,
        RepeatWith,
        Style,
        ToolTip,
        Visibility,
        Width,
        ZIndex
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType20
    {
        /// <summary>
        /// Two names, TableRows and RepeatOnNewPage.
        /// </summary>
        TableRows,
        RepeatOnNewPage
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType21
    {
        /// <summary>
        /// Table element names, one member per element a table entry can be written under.
        /// </summary>
        Action,
        Bookmark,
        CustomProperties,
        DataElementName,
        DataElementOutput,
        DataSetName,
        DetailDataCollectionName,
        DetailDataElementOutput,
        Details,
        FillPage,
        Filters,
        Footer,
        Header,
        Height,
        KeepTogether,
        Label,
        Left,
        LinkToChild,
        NoRows,
        PageBreakAtEnd,
        PageBreakAtStart,
        RepeatWith,
        Style,
        TableColumns,
        TableGroups,
        ToolTip,
        Top,
        Visibility,
        Width,
        ZIndex
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType22
    {
        /// <summary>
        /// Matches the two XmlElement names on DataValueType.Items.
        /// </summary>
        Name,
        Value
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType23
    {
        /// <summary>
        /// Matches the five XmlElement names on DataLabelType.Items, member for member.
        /// </summary>
        Visible,
        Value,
        Rotation,
        Style,
        Position
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType24
    {
        /// <summary>
        /// Matches the five names on LegendType.Items.
        /// </summary>
        Visible,
        InsidePlotArea,
        Layout,
        Position,
        Style
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType25
    {
        /// <summary>
        /// Matches the fifteen XmlElement names on AxisType.Items, one for one and in the same
        /// order.
        /// </summary>
        Interlaced,
        LogScale,
        Reverse,
        Margin,
        MajorInterval,
        MinorInterval,
        MinorTickMarks,
        MajorTickMarks,
        Max,
        Min,
        Title,
        MajorGridLines,
        MinorGridLines,
        Style,
        Visible
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType27
    {
        /// <summary>
        /// Matches the XmlElement list on ChartType.Items, all 29 names in the same order. A new
        /// chart element needs both an XmlElement attribute there and a member of the same name
        /// here.
        /// </summary>
        Action,
        Bookmark,
        CategoryAxis,
        CategoryGroupings,
        ChartData,
        ChartElementOutput,
        DataElementName,
        DataElementOutput,
        DataSetName,
        Filters,
        Height,
        KeepTogether,
        Label,
        Left,
        Legend,
        Palette,
        PageBreakAtEnd,
        PageBreakAtStart,
        PlotArea,
        SeriesGroupings,
        Style,
        Subtype,
        ThreeDProperties,
        Title,
        Top,
        Type,
        ValueAxis,
        Visibility,
        Width
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType30
    {
        /// <summary>
        /// ReportItems and Height; an entry takes whichever the tag names.
        /// </summary>
        ReportItems,
        Height
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType34
    {
        /// <summary>
        /// Header and footer names, including the two print flags.
        /// </summary>
        Height,
        PrintOnFirstPage,
        PrintOnLastPage,
        ReportItems
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType35
    {
        ImageData,
        MIMEType
    }

    [XmlType(Namespace = Ns.Rdl, IncludeInSchema = false)]
    public enum ItemsChoiceType37
    {
        /// <summary>
        /// Report-level element names, from the data sources through the page margins to the
        /// interactive size.
        /// </summary>
        DataSources,
        PageHeader,
        Body,
        DataSets,
        PageFooter,
        EmbeddedImages,
        Width,
        PageWidth,
        PageHeight,
        TopMargin,
        LeftMargin,
        RightMargin,
        BottomMargin,
        InteractiveWidth,
        InteractiveHeight
    }

    /// <summary>
    /// Value enums like this one are written as text, the member name itself, so Auto writes
    /// "Auto". Numbers start at 0, so a field that is never set holds the first member, here
    /// Output.
    /// </summary>
    [XmlType(Namespace = Ns.Rdl)]
    public enum TableTypeDataElementOutput
    {
        Output,
        NoOutput,
        ContentsOnly,
        Auto
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum TableTypeDetailDataElementOutput
    {
        /// <summary>
        /// Has no Auto member, so casting TableTypeDataElementOutput.Auto (3) into this type gives
        /// an undefined value.
        /// </summary>
        Output,
        NoOutput,
        ContentsOnly
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum GroupingTypeDataElementOutput
    {
        Output,
        NoOutput,
        ContentsOnly
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum FilterTypeOperator
    {
        /// <summary>
        /// Has the same names in the same order as FilterOperator in Objects/Enums.cs. A
        /// FilterOperator name therefore parses into this enum, and the numbers agree too (Between
        /// is 12 in both). Renaming a member in either enum breaks that match.
        /// </summary>
        Equal,
        Like,
        NotEqual,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        TopN,
        BottomN,
        TopPercent,
        BottomPercent,
        In,
        Between
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum SortByTypeDirection
    {
        /// <summary>
        /// OrderByEnum has these two members plus None as 0, so its Ascending is 1 while this one's
        /// is 0. Convert between them by name, not by number.
        /// </summary>
        Ascending,
        Descending
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ImageTypeSource
    {
        /// <summary>
        /// Written as text into the image's Source element.
        /// </summary>
        External,
        Embedded,
        Database
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ImageTypeSizing
    {
        /// <summary>
        /// An unset sizing field holds AutoSize, which is numbered 0.
        /// </summary>
        AutoSize,
        Fit,
        FitProportional,
        Clip
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum MatrixTypeCellDataElementOutput
    {
        /// <summary>
        /// Same three members as GroupingTypeDataElementOutput, but a separate type.
        /// </summary>
        Output,
        NoOutput,
        ContentsOnly
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum MatrixTypeDataElementOutput
    {
        Output,
        NoOutput,
        ContentsOnly,
        Auto
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum MatrixTypeLayoutDirection
    {
        /// <summary>
        /// An unset direction holds LTR.
        /// </summary>
        LTR,
        RTL
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum SubtotalTypePosition
    {
        /// <summary>
        /// An unset position holds Before.
        /// </summary>
        Before,
        After
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ChartTypeChartElementOutput
    {
        /// <summary>
        /// Has two members, where ChartTypeDataElementOutput has four.
        /// </summary>
        Output,
        NoOutput
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ChartTypeDataElementOutput
    {
        Output,
        NoOutput,
        ContentsOnly,
        Auto
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ChartTypePalette
    {
        /// <summary>
        /// An unset palette field holds Default, which is numbered 0.
        /// </summary>
        Default,
        EarthTones,
        Excel,
        GrayScale,
        Light,
        Pastel,
        SemiTransparent
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ChartTypeSubtype
    {
        /// <summary>
        /// The member name is written as the text of Subtype; an unset field writes Stacked.
        /// </summary>
        Stacked,
        PercentStacked,
        Plain,
        Smooth,
        Exploded,
        Line,
        SmoothLine,
        HighLowClose,
        OpenHighLowClose,
        Candlestick
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum ChartTypeType
    {
        /// <summary>
        /// An unset chart type is Column, numbered 0.
        /// </summary>
        Column,
        Bar,
        Line,
        Pie,
        Scatter,
        Bubble,
        Area,
        Doughnut,
        Stock
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum AxisTypeMinorTickMarks
    {
        /// <summary>
        /// Has the same four members in the same order as AxisTypeMajorTickMarks, so the two
        /// convert by either name or number.
        /// </summary>
        None,
        Inside,
        Outside,
        Cross
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum AxisTypeMajorTickMarks
    {
        None,
        Inside,
        Outside,
        Cross
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum TitleTypePosition
    {
        /// <summary>
        /// An unset title position holds Center.
        /// </summary>
        Center,
        Near,
        Far
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum LegendTypeLayout
    {
        /// <summary>
        /// An unset legend layout holds Column.
        /// </summary>
        Column,
        Row,
        Table
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum LegendTypePosition
    {
        /// <summary>
        /// Twelve legend positions; an unset field holds TopLeft.
        /// </summary>
        TopLeft,
        TopCenter,
        TopRight,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum DataPointTypeDataElementOutput
    {
        /// <summary>
        /// Output is 0, the unset value.
        /// </summary>
        Output,
        NoOutput
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum DataLabelTypePosition
    {
        /// <summary>
        /// Auto is 0, so an unset label position writes Auto.
        /// </summary>
        Auto,
        Top,
        TopLeft,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    [XmlType(Namespace = Ns.Rdl)]
    public enum MarkerTypeType
    {
        /// <summary>
        /// None is 0, so an unset marker type writes None.
        /// </summary>
        None,
        Square,
        Circle,
        Diamond,
        Triangle,
        Cross,
        Auto
    }
}
