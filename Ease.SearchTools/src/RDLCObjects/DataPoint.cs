/*
 * Holds one chart data point: its values, label, marker, style and data element output setting,
 * which starts at Output. Every other field is null until set, so code that reads Datalabel,
 * Datavalues, Marker or Style must allow for null.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class DataPoint
    {
        DataLabel _datalabel;
        DataValue[] _datavalues;
        DataPointTypeDataElementOutput _dpElementOutput = DataPointTypeDataElementOutput.Output;
        Marker _marker;
        Style _style;

        public DataPoint()
        {
        }

        public DataPointTypeDataElementOutput DpElementOutput
        {
            get { return _dpElementOutput; }
            set { _dpElementOutput = value; }
        }

        public DataLabel Datalabel
        {
            get { return _datalabel; }
            set { _datalabel = value; }
        }

        public DataValue[] Datavalues
        {
            get { return _datavalues; }
            set { _datavalues = value; }
        }

        public Marker Marker
        {
            get { return _marker; }
            set { _marker = value; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }
    }
}
