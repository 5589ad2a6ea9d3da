/*
 * Describes one grouping of chart data: a grouping expression with a label, optional filters and
 * sortings, a parent group name, and two page-break flags that both start false. RDLChart keeps
 * arrays of these as its category and series groups.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    public class ChartGroup : BusinessObject
    {
        string _expression;
        string _label;
        Filters _filters;
        /// <summary>
        /// Holds a group name as text, not a reference to another ChartGroup.
        /// </summary>
        string _parentGroup;
        bool _pageBreakAtEnd = false;
        bool _pageBreakAtStart = false;
        Sortings _sortings = null;

        /// <summary>
        /// Leaves Expression and Label null; the two-argument constructor sets them.
        /// </summary>
        public ChartGroup()
            : base()
        {
        }

        public ChartGroup(string expression, string label)
        {
            _expression = expression;
            _label = label;
        }

        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public Filters Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        public string ParentGroup
        {
            get { return _parentGroup; }
            set { _parentGroup = value; }
        }

        public bool PageBreakAtEnd
        {
            get { return _pageBreakAtEnd; }
            set { _pageBreakAtEnd = value; }
        }

        public bool PageBreakAtStart
        {
            get { return _pageBreakAtStart; }
            set { _pageBreakAtStart = value; }
        }

        public Sortings Sortings
        {
            get { return _sortings; }
            set { _sortings = value; }
        }
    }
}
