/*
 * Named option sets used by the report objects in this namespace. They cover where a title and
 * legend go, which chart, subtype, palette and markers are drawn, and where data labels and tick
 * marks sit. They also name an axis, set where a cross-tab shows its data field captions, and set
 * how a page header is aligned. The mirrored enums are matched by name, so renaming one of their
 * members breaks that match unless the RDL name changes too. Reordering members changes only their
 * numbers and which member is the default.
 */
namespace Ease.SearchTools.RDLCObjects
{
    // The chart and title enums mirror RDL enums of the same names: each is parsed by name into
    // its RDL twin, so every name here is one of that enum's.

    public enum TitleTypePosition
    {
        /// <summary>
        /// Center is the value 0, so a TitleTypePosition that is never set reads as Center.
        /// </summary>
        Center,
        Near,
        Far
    }

    public enum LegendTypeLayout
    {
        Column,
        Row,
        Table
    }

    public enum LegendTypePosition
    {
        /// <summary>
        /// Listed first, RightTop is the value 0 and so the default of an unset legend position.
        /// </summary>
        RightTop,
        TopLeft,
        TopCenter,
        TopRight,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightCenter,
        RightBottom,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum MarkerTypeType
    {
        None,
        Square,
        Circle,
        Diamond,
        Triangle,
        Cross,
        Auto
    }

    public enum ChartTypeType
    {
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

    public enum ChartTypeSubtype
    {
        Plain,
        Stacked,
        PercentStacked,
        Smooth,
        Exploded,
        Line,
        SmoothLine,
        HighLowClose,
        OpenHighLowClose,
        Candlestick
    }

    public enum ChartTypePalette
    {
        Default,
        EarthTones,
        Excel,
        GrayScale,
        Light,
        Pastel,
        SemiTransparent
    }

    public enum ChartSeriesTypePlotType
    {
        Auto
    }

    public enum DataLabelTypePosition
    {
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

    public enum DataPointTypeDataElementOutput
    {
        Output,
        NoOutput
    }

    public enum AxisTypeMajorTickMarks
    {
        None,
        Inside,
        Outside,
        Cross
    }

    public enum AxisTypeMinorTickMarks
    {
        None,
        Inside,
        Outside,
        Cross
    }

    public enum AxisEnum
    {
        X,
        Y
    }

    /// <summary>
    /// Where a cross-tab puts the captions of its data fields.
    /// </summary>
    public enum ShowStaticField
    {
        /// <summary>
        /// AtColumnLevel is 0 and so the default when no level is chosen.
        /// </summary>
        AtColumnLevel,
        AtRowLevel
    }

    public enum PageHeaderAlignment
    {
        Left,
        Center,
        Right
    }
}
