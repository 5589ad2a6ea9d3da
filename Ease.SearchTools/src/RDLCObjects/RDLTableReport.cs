/*
 * Table report type: the constructor tags the report as a table report and creates a table
 * component with its default name and every column collection still null.
 */
using System;


namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class RDLTableReport : RDLColumnBasedReport
    {
        private TableComponent _table;
        public RDLTableReport()
        {
            _table = new TableComponent();
            ReportType = Ease.SearchTools.Objects.ReportTypeEnum.TableReport;
        }

        /// <summary>
        /// The Table Component with the Columns.
        /// </summary>
        public TableComponent Table
        {
            get { return _table; }
            set { _table = value; }
        }
    }
}
