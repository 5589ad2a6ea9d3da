/*
 * Describes one chart series as a BusinessObject: its data points, its plot type (Auto unless
 * set), and whether markers and point labels show. ChartDatas collects these, and
 * RDLChart.DataValues holds them as an array.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    public class ChartData : BusinessObject
    {
        DataPoint[] _dataPoint;
        ChartSeriesTypePlotType _plotType = ChartSeriesTypePlotType.Auto;
        bool _showMarker;
        bool _showPointLabel;

        public ChartData()
        {
        }

        /// <summary>
        /// Null until assigned; the array is stored by reference, not copied.
        /// </summary>
        public DataPoint[] DataPoint
        {
            get { return _dataPoint; }
            set { _dataPoint = value; }
        }

        public ChartSeriesTypePlotType PlotType
        {
            get { return _plotType; }
            set { _plotType = value; }
        }

        public bool ShowMarker
        {
            get { return _showMarker; }
            set { _showMarker = value; }
        }

        public bool ShowPointLabel
        {
            get { return _showPointLabel; }
            set { _showPointLabel = value; }
        }
    }
}
