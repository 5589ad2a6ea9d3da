using System;

namespace Ease.Core.Framework
{
    /// <summary>
    /// The identity of a business object: a number, or a text such as "0192834:7" for a column
    /// of a schema table. Two IDs are equal when their text is, so IDs serve as Hashtable and
    /// cache keys. An ID of 0 or of empty text is unassigned: a new object's ID, and the "no
    /// reference" value.
    /// </summary>
    [Serializable]
    public class ID
    {
        private string _value = string.Empty;

        public ID()
        {
        }

        public static ID FromInteger(int value)
        {
            ID id = new ID();
            id._value = value == 0 ? string.Empty : value.ToString();
            return id;
        }

        public static ID FromString(string value)
        {
            ID id = new ID();
            id._value = value ?? string.Empty;
            return id;
        }

        /// <summary>
        /// The number the ID holds; 0 for an unassigned or a text ID.
        /// </summary>
        public int Integer
        {
            get
            {
                int value;
                return int.TryParse(_value, out value) ? value : 0;
            }
        }

        public bool IsUnassigned
        {
            get { return _value.Length == 0; }
        }

        public override string ToString()
        {
            return _value;
        }

        public override bool Equals(object obj)
        {
            ID other = obj as ID;
            return !ReferenceEquals(other, null) && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public static bool operator ==(ID a, ID b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ID a, ID b)
        {
            return !(a == b);
        }
    }
}
