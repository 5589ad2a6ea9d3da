/*
 * Base for components placed on an RDL report, holding a name, position, size, z-index and style
 * on top of a business object. IDForSerialize exposes the business-object ID as a plain integer,
 * so it can be written out and, when read back, restore the ID.
 */
using System;
using System.Xml.Serialization;

using Ease.Core.Framework;
using Ease.SearchTools.Objects;


namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class RDLReportComponent : BusinessObject
    {
        private string _componentName;
        /// <summary>
        /// Top starts at 5, while left, height, width and z-index start at 0 and the style starts
        /// at null.
        /// </summary>
        private double _top = 5;
        private double _left;
        private double _height;
        private double _width;
        private int _zIndex;
        private Style _style;

        public RDLReportComponent(string componentName)
        {
            _componentName = componentName;
        }

        public RDLReportComponent()
        {
            // Components built without a name get this fixed name.
            _componentName = "F***U";
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { _componentName = value; }
        }

        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; }
        }

        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }

        private int _idForSerialize = 0;
        /// <summary>
        /// An Integer for ID for serialization
        /// </summary>
        public int IDForSerialize
        {
            get
            {
                // The value comes from the current ID, not from the stored field: 0 while the ID
                // is unassigned, otherwise its integer form, which the setter turns back into an
                // ID.
                return (base.ID.IsUnassigned) ? 0 : ID.Integer;
            }
            set
            {
                // On deserialisation the ID is set once, from a positive value.
                _idForSerialize = value;

                if ( base.ID.IsUnassigned && _idForSerialize > 0 )
                {
                    base.SetID(ID.FromInteger( _idForSerialize));
                }
            }
        }
    }
}
