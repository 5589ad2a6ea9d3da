/*
 * Holds the settings of one chart axis as plain fields with getters and setters; RDLChart uses it
 * for its X and Y axes. The axis name can be set only through the one-argument constructor, which
 * also sets the title position to Center. The two grid-line style getters return a new Style when
 * none is set, while TitleStyle and Style may return null.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class AxisOfEvil
    {
        AxisEnum _axisName;
        string _title = string.Empty;
        Style _titleStyle = null;
        /// <summary>
        /// ShowLabel is the only flag that starts true; the other bool settings start false.
        /// </summary>
        bool _showLabel = true;
        bool _showMajorGridLines;
        double _majorInterval;
        Style _majorGridLineStyle;
        bool _showMionorInterval;
        double _minorIntreval;
        Style _minorGridLineStyle;
        AxisTypeMajorTickMarks _majorTickMarks;
        AxisTypeMinorTickMarks _minorTickMarks;
        double _scaleMin;
        double _scaleMax;
        bool _sideMargins;
        bool _interlacedStrips;
        bool _logarithmicScale;
        bool _reversed;
        TitleTypePosition _position;
        Style _style;

        /// <summary>
        /// Leaves AxisName at the enum's default value and TitlePosition at its default rather than
        /// Center.
        /// </summary>
        public AxisOfEvil()
        {

        }

        public AxisOfEvil(AxisEnum axis)
        {
            _axisName = axis;
            _position = TitleTypePosition.Center;
        }

        public AxisEnum AxisName
        {
            get { return _axisName; }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set { _title = value; }
        }

        public Style TitleStyle
        {
            get { return _titleStyle; }
            set { _titleStyle = value; }
        }

        public bool ShowLabel
        {
            get { return _showLabel; }
            set { _showLabel = value; }
        }

        public bool ShowMajorGridLines
        {
            get { return _showMajorGridLines; }
            set { _showMajorGridLines = value; }
        }

        /// <summary>
        /// Interval values are stored as given with no range check, and both start at 0.
        /// </summary>
        public double MajorInterval
        {
            get { return _majorInterval; }
            set { _majorInterval = value; }
        }

        /// <summary>
        /// The fallback Style is created on each read and not stored, so changes made to it are
        /// lost; assign a Style to keep settings.
        /// </summary>
        public Style MajorGridLineStyle
        {
            get { return _majorGridLineStyle == null ? new Style() : _majorGridLineStyle; }
            set { _majorGridLineStyle = value; }
        }

        public bool ShowMionorInterval
        {
            get { return _showMionorInterval; }
            set { _showMionorInterval = value; }
        }

        public double MinorIntreval
        {
            get { return _minorIntreval; }
            set { _minorIntreval = value; }
        }

        public Style MinorGridLineStyle
        {
            get { return _minorGridLineStyle == null ? new Style() : _minorGridLineStyle; }
            set { _minorGridLineStyle = value; }
        }

        public AxisTypeMajorTickMarks MajorTickMarks
        {
            get { return _majorTickMarks; }
            set { _majorTickMarks = value; }
        }

        public AxisTypeMinorTickMarks MinorTickMarks
        {
            get { return _minorTickMarks; }
            set { _minorTickMarks = value; }
        }

        /// <summary>
        /// ScaleMin and ScaleMax both start at 0, and no ordering between them is enforced here.
        /// </summary>
        public double ScaleMin
        {
            get { return _scaleMin; }
            set { _scaleMin = value; }
        }

        public double ScaleMax
        {
            get { return _scaleMax; }
            set { _scaleMax = value; }
        }

        public bool SideMargins
        {
            get { return _sideMargins; }
            set { _sideMargins = value; }
        }

        public bool InterlacedStrips
        {
            get { return _interlacedStrips; }
            set { _interlacedStrips = value; }
        }

        public bool LogarithmicScale
        {
            get { return _logarithmicScale; }
            set { _logarithmicScale = value; }
        }

        public bool Reversed
        {
            get { return _reversed; }
            set { _reversed = value; }
        }

        public TitleTypePosition TitlePosition
        {
            get { return _position; }
            set { _position = value; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }
    }
}
