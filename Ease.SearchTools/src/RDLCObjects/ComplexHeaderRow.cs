/*
 * Wraps one row of complex column headers as a ColumHeaderGroups collection, which is created
 * empty so that Group is not null until it is replaced.
 */
namespace Ease.SearchTools.RDLCObjects
{
    public class ComplexHeaderRow
    {
        private ColumHeaderGroups _group;

        public ComplexHeaderRow()
        {
            _group = new ColumHeaderGroups();
        }

        public ColumHeaderGroups Group
        {
            get { return _group; }
            set { _group = value; }
        }
    }
}
