/*
 * Holds a data label's text, style, position and rotation. Both constructors set position Auto, a
 * new Style and rotation 0. They differ only in the label text, which is empty for the
 * parameterless one.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class DataLabel
    {
        string _dataLabel;

        Style _style;

        DataLabelTypePosition _position;

        int _rotation;

        public DataLabel(string dataLabel)
        {
            _position = DataLabelTypePosition.Auto;
            _dataLabel = dataLabel;
            _style = new Style();
            _rotation= 0;
        }
        
        public DataLabel()
        {
            _position = DataLabelTypePosition.Auto;
            _dataLabel = string.Empty;
            _style = new Style();
            _rotation = 0;
        }

        public string Label
        {
            get { return _dataLabel; }
            set { _dataLabel = value; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public DataLabelTypePosition Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Stored as given with no range check; 0 unless set.
        /// </summary>
        public int Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
    }
}
