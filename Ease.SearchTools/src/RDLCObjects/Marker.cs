/*
 * Holds a data point marker's size in points, its type and its style. Size and type can be set
 * only through the two-argument constructor. The parameterless constructor keeps size 6 and type
 * Auto and leaves Style null.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class Marker
    {
        Style _style;
        int _size = 6;
        MarkerTypeType _markerType = MarkerTypeType.Auto;

        public Marker()
        {
        }

        public Marker(int size, MarkerTypeType markerType)
        {
            _size = size;
            _markerType = markerType;            
            _style = new Style();
        }

        public int SizeInt
        {
            get { return _size; }
        }

        /// <summary>
        /// Formats the size as points text; for example, 6 becomes "6pt".
        /// </summary>
        public string Size
        {
            get { return string.Format("{0}pt",_size); }
        }

        public MarkerTypeType MarkerType
        {
            get { return _markerType; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }
    }
}
