/*
 * Models one node of a report's column-header tree. The node has a caption, a column span and a
 * style, and holds either nested header groups or data columns. The ChildGroups and DataColumns
 * setters keep Contains in step with whichever kind was assigned. ClearChildren puts the node back
 * to None so that the other kind can be assigned. Depth walks the tree through MeasureDepth to
 * count header levels. Service resolves the column-definition service that ColumHeaderGroups uses
 * to assign item IDs.
 */
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;
using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects


{
    /// <summary>
    /// 
    /// </summary>
    public class ColumHeaderGroup:BusinessObject
    {
        /// <summary>
        /// 
        /// </summary>
        public enum GroupTypeEnum
        {   
            /// <summary>
            /// 
            /// </summary>
            ColumnGroup = 1,
            /// <summary>
            /// 
            /// </summary>
            DataColumn=2,
            /// <summary>
            /// 
            /// </summary>
            None=3
        }

        private string _name;
        private string _caption;
        private int _span;
        private ColumHeaderGroups _childGroups;
        private int _depth;
        private Ease.SearchTools.RDLCObjects.Style _style;

        /// <summary>
        /// 
        /// </summary>
        public bool DummyGroup
        {
            get { return this._dummy; }
            set { this._dummy = value; }
        }

        private bool _dummy = false;
        private RDLReportColumnCollection _dataColumns = null;
        /// <summary>
        /// Starts as None and records which kind of children the node holds; both child setters
        /// check it before storing anything.
        /// </summary>
        private GroupTypeEnum _contains = GroupTypeEnum.None;

        /// <summary>
        /// 
        /// </summary>
        public ColumHeaderGroup()
        { 
        }


        /// <summary>
        /// 
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public int ColSpan
        {
            get { return _span; }
            set { _span = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public ColumHeaderGroups ChildGroups
        {
            get { return _childGroups; }
            set 
            {
                // The value is stored only when the node does not already hold data columns;
                // assigning null sets Contains back to None, which frees DataColumns to be
                // assigned later.
                if (_contains != GroupTypeEnum.DataColumn)
                {
                    _childGroups = value;
                    _contains = _childGroups != null ? GroupTypeEnum.ColumnGroup : GroupTypeEnum.None;
                }
                else
                {
                    // While data columns are held, the passed value is discarded and an empty
                    // collection takes its place, and Contains stays DataColumn; call
                    // ClearChildren first to switch a node from data columns to groups.
                    _childGroups = new ColumHeaderGroups();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public RDLReportColumnCollection DataColumns
        {
            get { return _dataColumns; }
            set 
            {
                // The value is stored only when the node does not already hold child groups;
                // assigning null sets Contains back to None.
                if (_contains != GroupTypeEnum.ColumnGroup)
                {
                    _dataColumns = value;
                    _contains = _dataColumns != null ? GroupTypeEnum.DataColumn : GroupTypeEnum.None;
                }
                else
                {
                    // While child groups are held, the passed value is discarded and an empty
                    // collection takes its place, and Contains stays ColumnGroup.
                    _dataColumns = new RDLReportColumnCollection();
                }                
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public int Depth
        {
            get 
            {
                // Adds one to MeasureDepth. A node holding data columns gives 1 + 1 = 2. A parent
                // whose single child holds data columns gives (1 + 1) + 1 = 3. A node with
                // Contains None gives 0 + 1 = 1.
                return MeasureDepth(this) +1;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.RDLCObjects.Style Style
        {
            get
            {
                // Created on first read, so the getter does not return null unless null was
                // assigned and no read has happened since.
                if (_style == null)
                {
                    _style = new Style();
                }
                return _style;
            }
            set { _style = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public GroupTypeEnum Contains
        {
            get{return _contains;}
        }

        /// <summary>
        /// 
        /// </summary>
        public void ClearChildren()
        {
            // Resetting Contains together with both collections is what lets either setter accept
            // a new value afterwards.
            _contains = GroupTypeEnum.None;
            _childGroups = null;
            _dataColumns = null;
        }

        internal static IReportColumnDefinitionService Service
        {
            get 
            {
               // Each read asks the local factory for the service again and casts the result to
               // IReportColumnDefinitionService.
               return ((IReportColumnDefinitionService)LocalFactory.Facory.CreateService(typeof(IReportColumnDefinitionService)));
            }
        }

        /// <summary>
        /// Counts the levels from this node down to the data columns. A data-column node is 1, a
        /// group node is its deepest child plus 1, and a node with no children is 0.
        /// </summary>
        private int MeasureDepth(ColumHeaderGroup group)
        {
            int depth = 0;
            if (group.Contains == GroupTypeEnum.DataColumn)
            {
                return 1;
            }
            if (group.Contains == GroupTypeEnum.ColumnGroup)
            {
                int intDepth =0;
                // Contains becomes ColumnGroup only after a non-null ChildGroups was stored, so
                // there is a collection to enumerate here; an empty one yields a depth of 0 + 1 =
                // 1.
                foreach(ColumHeaderGroup cg in group.ChildGroups)
                {
                    string cap = cg.Caption;
                    int gap = MeasureDepth(cg);
                    // Keeps the largest depth found among the children. For example, children of
                    // depth 1 and 3 leave intDepth at 3.
                    intDepth = intDepth < gap ?gap:intDepth;
                }
                depth = intDepth + 1;
            }
            return depth;
        }

    }//end of ColumHeaderGroup class
}//end of namespace
