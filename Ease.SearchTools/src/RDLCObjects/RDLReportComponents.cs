/*
 * Holds the building blocks of column-based RDL reports: matrix and table components with column
 * collections, a complex header that lays nested column groups out as rows, a static report
 * context and a page-setup struct. After Groups is set, PrepareHeaderRows pads shallower groups
 * with captionless dummy groups to the greatest depth; each read of DataColumnRow also runs it. It
 * then walks the groups depth first, placing each group in its level's row, summing ColSpan from
 * the bottom up and collecting leaf columns left to right. Initialize resets the context so
 * GetNextNo returns 1, 2, 3, while ChangePageSetup swaps only the page setup.
 */
using System;
using System.Xml.Serialization;

using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class MatrixComponent : RDLReportComponent
    {
        private RDLReportComponent _corner;

        private Filters _filters;
        /// <summary>
        /// Both constructors leave this at AtColumnLevel unless it is changed later.
        /// </summary>
        private ShowStaticField _showstaticField = ShowStaticField.AtColumnLevel;

        private RDLReportColumnCollection _rowColumns = null;
        private RDLReportColumnCollection _columnsColumns = null;
        private RDLReportColumnCollection _dataColumns = null;
        private RDLReportColumnCollection _allColumns = null;

        /// <summary>
        /// Unlike the parameterless constructor, this leaves all four column collections null, so
        /// callers must assign them before use, as ConvertToRDLMatrix does.
        /// </summary>
        public MatrixComponent(string name) : base(name)
        {
            _showstaticField = ShowStaticField.AtColumnLevel;
        }

        /// <summary>
        /// Starts with a fixed name and four empty, separate column collections.
        /// </summary>
        public MatrixComponent()
        {
            ComponentName = "F***U";
            _allColumns = new RDLReportColumnCollection();
            _rowColumns = new RDLReportColumnCollection();
            _columnsColumns = new RDLReportColumnCollection();
            _dataColumns = new RDLReportColumnCollection();
        }

        public ShowStaticField ShowstaticField
        {
            get { return _showstaticField; }
            set { _showstaticField = value; }
        }
        #region RowFields
        public RDLReportColumnCollection RowFields
        {
            get { return this._rowColumns; }
            set { this._rowColumns = value; }
        }
        #endregion
        #region ColumnFiels
        public RDLReportColumnCollection ColumnFiels
        {
            get { return this._columnsColumns; }
            set { this._columnsColumns = value; }
        }
        #endregion
        #region DataFields
        public RDLReportColumnCollection DataFields
        {
            get { return this._dataColumns; }
            set { this._dataColumns = value; }
        }
        #endregion
        #region AllColumns
        public RDLReportColumnCollection AllColumns
        {
            get { return this._allColumns; }
            set { this._allColumns = value; }
        }
        #endregion

        public RDLReportComponent Corner
        {
            get { return _corner; }
            set { _corner = value; }
        }

        public Filters Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }
    }

    [Serializable]
    public class TableComponent : RDLReportComponent
    {
        /// <summary>
        /// All column collections, filters and sortings stay null until assigned; neither
        /// constructor creates them.
        /// </summary>
        private RDLReportColumnCollection _tableGroup;
        private Filters _filters;
        private Sortings _sortings;

        private RDLReportColumnCollection _allColumns = null;
        private RDLReportColumnCollection _selectedColumns = null;

        public TableComponent()
        {
            ComponentName = "TableWithNoName";
        }

        public TableComponent(string name) : base(name) { }

        #region TableGroupColumns
        public RDLReportColumnCollection TableGroupColumns
        {
            get { return this._tableGroup; }
            set { this._tableGroup = value; }
        }
        #endregion

        #region TableColumns
        public RDLReportColumnCollection AllColumns
        {
            get { return this._allColumns; }
            set { this._allColumns = value; }
        }
        #endregion

        #region SelectedColumns
        public RDLReportColumnCollection SelectedColumns
        {
            get { return this._selectedColumns; }
            set { this._selectedColumns = value; }
        }
        #endregion

        public Filters Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        public Sortings Sortings
        {
            get { return _sortings; }
            set { _sortings = value; }
        }
    }

    [Serializable]
    public class ComplexTableHeaderComponent : BusinessObject
    {
        private int _depth;
        private ComplexHeaderRow[] _headerRows;
        /// <summary>
        /// Padded copy of Groups from the last PrepareHeaderRows. The original groups sit inside it
        /// as children of the dummies, and their ColSpan is written during layout.
        /// </summary>
        private ColumHeaderGroups _normalizedGroups;
        private ColumHeaderGroups _groups;
        private RDLReportColumnCollection _dataColumns;
        /// <summary>
        /// Leaf data columns in left-to-right order, rebuilt from scratch by each
        /// PrepareHeaderRows.
        /// </summary>
        private RDLReportColumnCollection _dataColumnRow;

        private bool _isChanged = false;

        public ComplexTableHeaderComponent()
        {
            _isChanged = false;
            _depth = 0;
        }

        /// <summary>
        /// Replacing the groups drops the header rows and data column row built from the old ones;
        /// nothing is rebuilt until PrepareHeaderRows runs.
        /// </summary>
        public ColumHeaderGroups Groups
        {
            get { return _groups; }
            set
            {
                _groups = value;
                _isChanged = true;
                _dataColumnRow = null;
                _headerRows = null;
            }
        }

        public RDLReportColumnCollection DataColumns
        {
            get { return _dataColumns; }
            set { _dataColumns = value; }
        }

        /// <summary>
        /// Each read reruns PrepareHeaderRows, rebuilding the header rows and recomputing every
        /// ColSpan. With Groups null it returns an empty collection.
        /// </summary>
        public RDLReportColumnCollection DataColumnRow
        {
            get
            {
                PrepareHeaderRows();
                return _dataColumnRow;
            }
        }

        /// <summary>
        /// Returns null when Groups is null. Otherwise it returns a new top-level list in the
        /// original order. Groups already at the greatest depth are kept as they are, and each
        /// shallower one is wrapped in as many dummy levels as it falls short. The Groups
        /// collection itself is not modified.
        /// </summary>
        public ColumHeaderGroups NormalizeMe()
        {
            ColumHeaderGroups realigned = null;
            if (null != _groups)
            {
                realigned = new ColumHeaderGroups();
                int valueMax = MeasureDepth();
                foreach (ColumHeaderGroup item in _groups)
                {
                    if (item.Depth < valueMax)
                    {
                        ColumHeaderGroup dummyGroup = new ColumHeaderGroup();
                        dummyGroup.Caption = String.Empty;
                        dummyGroup.DummyGroup = true;
                        // Example: with a greatest depth of 4, a depth-3 group goes straight under
                        // one dummy. A depth-1 group is three short, goes through AddDummyGroup
                        // and ends up under a chain of three dummies.
                        if (valueMax - item.Depth > 1)
                        {
                            //Start adding nested dummy groups
                            ColumHeaderGroup child = AddDummyGroup(dummyGroup, 3, valueMax - item.Depth);
                            if (null == child.ChildGroups)
                            {
                                child.ChildGroups = new ColumHeaderGroups();
                            }
                            child.ChildGroups.Add(item);
                        }
                        else
                        {
                            dummyGroup.ChildGroups = new ColumHeaderGroups();
                            dummyGroup.ChildGroups.Add(item);
                        }
                        realigned.Add(dummyGroup);
                    }
                    else
                    {
                        realigned.Add(item);
                    }
                }
            }
            return realigned;
        }

        /// <summary>
        /// Takes the largest Depth among the top-level groups, or 0 for an empty collection. It
        /// reads through Groups, so Groups must not be null.
        /// </summary>
        public int MeasureDepth()
        {
            int retVal = 0;
            foreach (ColumHeaderGroup item in this.Groups)
            {
                retVal = (retVal < item.Depth) ? item.Depth : retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Adds one dummy under the given parent and recurses while the counter, starting at 3,
        /// does not exceed fillDepth, returning the deepest dummy. For fillDepth 3, the first call
        /// adds a dummy and, as 3 &lt;= 3, recurses with 4. That call adds a second dummy and, as 4
        /// &gt; 3, returns it, so the item lands three levels below the outer dummy.
        /// </summary>
        private ColumHeaderGroup AddDummyGroup(ColumHeaderGroup parentdummyGroup, int addNextDummyGroupAtLevel, int fillDepth)
        {
            ColumHeaderGroup parentDummyGroup = new ColumHeaderGroup();
            ColumHeaderGroup retVal = null;

            parentDummyGroup.Caption = String.Empty;
            parentDummyGroup.DummyGroup = true;
            if (null == parentdummyGroup.ChildGroups)
            {
                parentdummyGroup.ChildGroups = new ColumHeaderGroups();
            }
            parentdummyGroup.ChildGroups.Add(parentDummyGroup);
            if (addNextDummyGroupAtLevel++ <= fillDepth )
            {
                retVal = AddDummyGroup(parentDummyGroup, addNextDummyGroupAtLevel++, fillDepth);
            }
            else
            {
                return parentDummyGroup;
            }
            return retVal;
        }


        /// <summary>
        /// There is one header row per level below the deepest, and none without groups. Each
        /// top-level group starts at level 0 and fills the levels beneath it recursively.
        /// </summary>
        public ComplexHeaderRow[] PrepareHeaderRows()
        {
            // Example: a greatest depth of 3 gives an array of 2 rows, while no groups give an
            // empty array and no layout work.
            _headerRows = new ComplexHeaderRow[_groups == null || _groups.Count == 0 ? 0 : MeasureDepth() - 1];
            _dataColumnRow = new RDLReportColumnCollection();

            // The dummy wrappers are rebuilt on every call, so ColSpan values and row contents
            // follow the current Groups.
            _normalizedGroups = NormalizeMe();

            if (null != _normalizedGroups)
            {
                foreach (ColumHeaderGroup groups in _normalizedGroups)
                {
                    AssignAtLevel(groups, 0);
                }
            }
            return _headerRows;
        }

        /// <summary>
        /// Places the group in the row for its level, creating that row on first use, then sets its
        /// ColSpan. A data-column group spans its own column count. A column group spans the sum of
        /// its children, laid out one level down. A group of any other kind is only placed in the
        /// row.
        /// </summary>
        private void AssignAtLevel(ColumHeaderGroup group, int level)
        {
            if (null == _headerRows[level]) 
            {
                _headerRows[level] = new ComplexHeaderRow();
            }
            _headerRows[level].Group.Add(group);
            
            // Example: a column group whose two children hold 2 and 3 data columns spans 5, and
            // the data column row receives those 5 columns in child order.
            if (ColumHeaderGroup.GroupTypeEnum.DataColumn == group.Contains)
            {
                foreach (RDLReportColumn col in group.DataColumns)
                {
                    _dataColumnRow.Add(col);
                }
                group.ColSpan = group.DataColumns.Count;
            }
            else if (ColumHeaderGroup.GroupTypeEnum.ColumnGroup == group.Contains)
            {
                //Go down to the deepest level and span all its columns
                group.ColSpan = 0;
                foreach (ColumHeaderGroup child in group.ChildGroups)
                {
                    AssignAtLevel(child, level + 1);
                    group.ColSpan += child.ColSpan;
                }
            }
        }
    }

    /// <summary>
    /// Report state kept in static fields, so all code using this class sees and changes the same
    /// counter, page setup, width and startup path.
    /// </summary>
    internal static class CurrentReporContext
    {
        private static int countName = 0;
        private static PageSetupInfo _pageSetup;
        private static double _continuousWidth = 0;
        private static string _startupPath;

        internal static int CurrentCountNo
        {
            get { return countName; }
        }

        /// <summary>
        /// PageSetupInfo is a struct, so this returns a copy; setting its properties does not
        /// change the stored setup, which ChangePageSetup replaces. Before Initialize it holds
        /// default values and a null unit.
        /// </summary>
        internal static PageSetupInfo PageSetupInfo
        {
            get { return _pageSetup; }
        }

        internal static double ContinuousWidth
        {
            get { return _continuousWidth; }
        }

        internal static string StartupPath
        {
            get { return _startupPath; }
        }

        /// <summary>
        /// Resets numbering to 0, so the next GetNextNo returns 1, and replaces the startup path,
        /// width and page setup.
        /// </summary>
        internal static void Initialize(string startupPath, double continuousWidth, PaperOrientationEnum orientation, double pageHeight, double pageWidth, double leftMargin, double topMargin, double rightMargin, double bottomMargin, string unitPostFix)
        {
            countName = 0;
            _startupPath = startupPath;
            _continuousWidth = continuousWidth;
            _pageSetup = new PageSetupInfo(orientation, pageHeight, pageWidth, leftMargin, topMargin, rightMargin, bottomMargin, unitPostFix);
        }

        /// <summary>
        /// Replaces only the page setup; the counter, width and startup path stay as they were.
        /// </summary>
        internal static void ChangePageSetup(PaperOrientationEnum orientation, double pageHeight, double pageWidth, double leftMargin, double topMargin, double rightMargin, double bottomMargin, string unitPostFix)
        {
            _pageSetup = new PageSetupInfo(orientation, pageHeight, pageWidth, leftMargin, topMargin, rightMargin, bottomMargin, unitPostFix);
        }

        /// <summary>
        /// Increments before returning, so after Initialize the first call returns 1 and each later
        /// call returns the previous number plus one.
        /// </summary>
        internal static int GetNextNo()
        {
            countName++;
            return countName;
        }
    }

    /// <summary>
    /// Page dimensions and margins with derived sizes that depend on orientation. The layout
    /// properties swap page height and width for any orientation other than portrait, and the
    /// content properties do so for landscape.
    /// </summary>
    internal struct PageSetupInfo
    {
        private PaperOrientationEnum _orientation;
        private double _pageHeight;
        private double _pageWidth;
        private double _leftMargin;
        private double _topMargin;
        private double _rightMargin;
        private double _bottomMargin;
        private string _unitPostFix;

        /// <summary>
        /// Last values computed by the content getters, returned unchanged when they cannot be
        /// recomputed.
        /// </summary>
        private double _maxPossibleContentWidth;
        private double _maxPossibleContentHeight;

        /// <summary>
        /// Both cached sizes are set to 0 because a struct constructor must assign every field.
        /// </summary>
        internal PageSetupInfo(PaperOrientationEnum orientation, double pageHeight, double pageWidth, double leftMargin, double topMargin, double rightMargin, double bottomMargin, string unitPostFix)
        {
            _pageHeight = pageHeight;
            _pageWidth = pageWidth;
            _leftMargin = leftMargin;
            _topMargin = topMargin;
            _rightMargin = rightMargin;
            _bottomMargin = bottomMargin;
            _unitPostFix = unitPostFix;
            _orientation = orientation;

            _maxPossibleContentWidth = 0;
            _maxPossibleContentHeight = 0;
        }

        internal PaperOrientationEnum Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public double PageHeight
        {
            get { return _pageHeight; }
            set { _pageHeight = value; }
        }

        public double PageWidth
        {
            get { return _pageWidth; }
            set { _pageWidth = value; }
        }

        internal double LeftMargin
        {
            get { return _leftMargin; }
            set { _leftMargin = value; }
        }

        internal double TopMargin
        {
            get { return _topMargin; }
            set { _topMargin = value; }
        }

        internal double RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        internal double BottomMargin
        {
            get { return _bottomMargin; }
            set { _bottomMargin = value; }
        }

        internal string UnitPostFix
        {
            get { return _unitPostFix; }
            set { _unitPostFix = value; }
        }

        /// <summary>
        /// Example: a page 21 wide and 29.7 high gives 29.7 in portrait and 21 in any other
        /// orientation.
        /// </summary>
        internal double PrintLayoutModeHeight
        {
            get
            {
                return (_orientation == PaperOrientationEnum.Portrait) ? _pageHeight :
                    _pageWidth;
            }
        }

        internal double PrintLayoutModeWidth
        {
            get
            {
                return (_orientation == PaperOrientationEnum.Portrait) ? _pageWidth :
                    _pageHeight;

            }
        }
        /// <summary>
        /// Portrait gives page width minus the left and right margins, for example 21 - (2 + 2) =
        /// 17. Landscape gives page height minus the left and right margins. When page width is 0
        /// or less, the last computed value is returned, which starts at 0.
        /// </summary>
        internal double MaxPossibleContentWidth
        {
            get
            {
                if (_pageWidth > 0 && _orientation == PaperOrientationEnum.Portrait)
                {
                    _maxPossibleContentWidth = _pageWidth - (_leftMargin + _rightMargin);
                }
                else if (_pageWidth > 0 && _orientation == PaperOrientationEnum.Landscape)
                {
                    _maxPossibleContentWidth = _pageHeight - (_leftMargin + _rightMargin);
                }
                return _maxPossibleContentWidth;
            }
        }

        /// <summary>
        /// This mirrors the width rule. Landscape uses page width minus the top and bottom margins,
        /// and portrait uses page height minus the top and bottom margins.
        /// </summary>
        internal double MaxPossibleContentHeight
        {
            get
            {
                // As with width, nothing is recomputed when page width is 0 or less, and the last
                // value, starting at 0, is returned. Portrait example: 29.7 - (2.5 + 2.5) = 24.7.
                if (_pageWidth > 0 && _orientation == PaperOrientationEnum.Landscape)
                {
                    _maxPossibleContentHeight = _pageWidth - (_topMargin + _bottomMargin);
                }
                else if (_pageWidth > 0 && _orientation == PaperOrientationEnum.Portrait)
                {
                    _maxPossibleContentHeight = _pageHeight - (_topMargin + _bottomMargin);
                }
                return _maxPossibleContentHeight;
            }
        }
    }
}
