/*
 * Pairs a name with a string value; both are null when the parameterless constructor is used.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class DataValue
    {
        string _name;

        string _value;

        public DataValue()
        {
        }

        public DataValue(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
