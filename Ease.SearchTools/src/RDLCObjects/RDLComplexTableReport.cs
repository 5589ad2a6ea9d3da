/*
 * Defines the complex table report, which carries a table component and a separate complex header
 * component and tags itself with the complex-table report type. It also defines a collection of
 * reports kept in an indexed business-object list. Reports can be looked up by ID, by an existing
 * report or by position, and a position can be found from an ID or from a report's ID.
 */
using System;

using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class RDLComplexTableReport : RDLColumnBasedReport
    {
        private TableComponent _table;
        private ComplexTableHeaderComponent _tableHeader;

        public RDLComplexTableReport()
        {
            _table = new TableComponent();
            _tableHeader = new ComplexTableHeaderComponent();
            ReportType = Ease.SearchTools.Objects.ReportTypeEnum.ComplexTableReport;
        }

        public TableComponent Table
        {
            get { return _table; }
            set { _table = value; }
        }

        public ComplexTableHeaderComponent TableHeader
        {
            get { return _tableHeader; }
            set { _tableHeader = value; }
        }
    }

    [Serializable]
    public class RDLReportCollection : IndexedBusinessObjects
    {
        /// <summary>
        /// One cache instance is shared by all collections of this type.
        /// </summary>
        private static Cache _cache = new Cache(typeof(RDLReportCollection));

        public RDLReportCollection()
        {
            // Every new collection starts from an empty inner list.
            base.InnerList.Clear();
        }

        public void Add(RDLBaseReport item)
        {
            AddItem(item);
        }

        public RDLBaseReport this[ID id]
        {
            get
            {
                return (RDLBaseReport)GetItem(id);
            }
        }

        public RDLBaseReport this[RDLBaseReport item]
        {
            get
            {
                return (RDLBaseReport)GetItem(item);
            }
        }

        public RDLBaseReport this[int index]
        {
            get
            {
                return (RDLBaseReport)InnerList[index];
            }
        }

        public int GetItemIndex(ID id)
        {
            return GetIndex(id);
        }

        public int GetItemIndex(RDLBaseReport item)
        {
            // The report must not be null, since its ID is read to find the position.
            return GetIndex(item.ID);
        }

        public void Remove(RDLBaseReport item)
        {
            RemoveItem(item);
        }

    }

}
