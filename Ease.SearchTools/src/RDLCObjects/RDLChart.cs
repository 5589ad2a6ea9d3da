/*
 * Holds the settings of one chart, derived from RDLReportComponent: title with its style and
 * position, palette, chart type and subtype, X and Y axes, legend, filters, series data, category
 * and series groups, and the full report column list. The constructor creates only TitleStyle.
 * Palette starts Default, title position Near and chart type Column. Every other reference,
 * including both axes and the legend, stays null until set.
 */
namespace Ease.SearchTools.RDLCObjects
{
	public class RDLChart : RDLReportComponent
    {
        string _title;
        Style _titleStyle;
        ChartTypePalette _pellete = ChartTypePalette.Default;
        TitleTypePosition _titlePosition = TitleTypePosition.Near;
        ChartTypeType _chartType = ChartTypeType.Column;
        ChartTypeSubtype _chartSubType;
        AxisOfEvil _x;
        AxisOfEvil _y;
        bool _showLegend = false;
        Legend _legend;
        Filters _filters;
        ChartData[] _dataValues;
        ChartGroup[] _categoryGroups;
        ChartGroup[] _seriesGroups;
        RDLReportColumnCollection _allColumns = null;

       public RDLChart()
        {
            _titleStyle = new Style();
        }

        public ChartTypePalette Pellete
        {
            get { return _pellete; }
            set { _pellete = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public Style TitleStyle
        {
            get { return _titleStyle; }
            set { _titleStyle = value; }
        }

        public TitleTypePosition TitlePosition
        {
            get { return _titlePosition; }
            set { _titlePosition = value; }
        }

        public ChartTypeType ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }

        public ChartTypeSubtype ChartSubType
        {
            get { return _chartSubType; }
            set { _chartSubType = value; }
        }

        public AxisOfEvil X
        {
            get { return _x; }
            set { _x = value; }
        }

        public AxisOfEvil Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// ShowLegend starts false and is stored apart from Legend, so setting one does not change
        /// the other.
        /// </summary>
        public bool ShowLegend
        {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        public Legend Legend
        {
            get { return _legend; }
            set { _legend = value; }
        }

        public Filters Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        /// <summary>
        /// Arrays are stored by reference as given; nothing here copies them.
        /// </summary>
        public ChartData[] DataValues
        {
            get { return _dataValues; }
            set { _dataValues = value; }
        }

        public ChartGroup[] CategoryGroups
        {
            get { return _categoryGroups; }
            set { _categoryGroups = value; }
        }

        public ChartGroup[] SeriesGroups
        {
            get { return _seriesGroups; }
            set { _seriesGroups = value; }
        }

        /// <summary>
        /// Null by default; holds the same column collection type that RDLCDataSet uses to shape
        /// its output table.
        /// </summary>
        public RDLReportColumnCollection AllReportColumns
        {
            get { return _allColumns; }
            set { _allColumns = value; }
        }

	}
}
