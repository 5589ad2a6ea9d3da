namespace Ease.SearchTools.Objects
{
    // The numbers of the enums kept in the database are fixed: reordering the members would
    // change what saved rows mean. Names that are written into RDL are RDL words.

    public enum ColumnDataTypeEnum
    {
        String = 0,
        Numeric = 1,
        DateTime = 2
    }

    public enum OrderByEnum
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }

    public enum PickerTypeEnum
    {
        None = 0,
        Table = 1,
        ManualSQL = 2,
        UserDefined = 3
    }

    public enum ColumnTypeEnum
    {
        OutputOnly = 0,
        SearchOnly = 1,
        SearchAndOutput = 2
    }

    /// <summary>
    /// Written into RDL TextAlign.
    /// </summary>
    public enum ColumnAlignmentEnum
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum SerialTypeEnum
    {
        None = 0
    }

    public enum PaperOrientationEnum
    {
        Portrait = 0,
        Landscape = 1
    }

    public enum DepTableType
    {
        None = 0,
        master = 1,
        child = 2
    }

    /// <summary>
    /// Parsed by name into RDL's filter operators.
    /// </summary>
    public enum FilterOperator
    {
        Equal = 0,
        Like = 1,
        NotEqual = 2,
        GreaterThan = 3,
        GreaterThanOrEqual = 4,
        LessThan = 5,
        LessThanOrEqual = 6,
        TopN = 7,
        BottomN = 8,
        TopPercent = 9,
        BottomPercent = 10,
        In = 11,
        Between = 12
    }

    public enum FormatCodeType
    {
        None = 0,
        Standard = 1,
        Custom = 2,
        EaseDefined = 3
    }

    public enum ReportTypeEnum
    {
        None = 0,
        TableReport = 1,
        CrossTabReport = 2,
        GraphReport = 3,
        ComplexTableReport = 4
    }

    /// <summary>
    /// Written into RDL FontWeight.
    /// </summary>
    public enum FontWeightEnum
    {
        Normal,
        Bold
    }

    /// <summary>
    /// Written into RDL FontStyle.
    /// </summary>
    public enum FontStyleEnum
    {
        Normal,
        Italic
    }

    /// <summary>
    /// Written into RDL TextDecoration.
    /// </summary>
    public enum TextDecorationEnum
    {
        None,
        Underline
    }

    /// <summary>
    /// Written into RDL BorderStyle.
    /// </summary>
    public enum BorderStyleEnum
    {
        None,
        Solid
    }

    /// <summary>
    /// A filter control of the user's own, loaded by name from its assembly.
    /// </summary>
    public interface IUDControl
    {
    }
}
