/*
 * Holds a chart legend's layout, position, style, and whether it displays inside, which starts
 * false. Layout and Position start at their enums' default values and Style is null until set.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class Legend
    {
        bool _displayInside = false;
        LegendTypeLayout _layout;
        LegendTypePosition _position;
        Style _style;

        public Legend()
        {
        }

        public LegendTypeLayout Layout
        {
            get { return _layout; }
            set { _layout = value; }
        }

        public LegendTypePosition Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public bool DisplayInside
        {
            get { return _displayInside; }
            set { _displayInside = value; }
        }
    }
}
