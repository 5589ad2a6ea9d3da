/*
 * Extends the base report with column handling. DataSetColumns holds every column definition
 * available to the report, SelectedColumns the subset chosen for output, and BasicColumns a
 * derived list of report columns whose expressions read each dataset field by name. Setting
 * DataSetColumns resets the selection to the whole set and rebuilds BasicColumns;
 * PrepareSelectedItem then narrows the selection, and DataSourceReBuild adds the unselected
 * columns to an output table. GetRCDsFromDB reloads the dataset column definitions by ID through
 * the report service.
 */
using System;
using System.Data;
using System.Drawing.Printing;

using Ease.Core.Framework;
using Ease.Core;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
    #region "Class RDLColumnBasedReport"

    [Serializable]
    public class RDLColumnBasedReport : RDLBaseReport
    {
        #region "private variable for columnbasedreport"

        private DataTable _dataTable;

        private ReportColumnDefinitionCollection _dataSetColumns;

        private ReportColumnDefinitionCollection _selectedColumns;

        private RDLReportColumnCollection _basicColumns;

        #endregion "private variable for columnbasedreport"

        #region "constructors"

        public RDLColumnBasedReport()
        {
            // Starts empty so that DataSourceReBuild and PrepareSelectedItem can iterate without a
            // null check. The selection starts as the same collection, as the DataSetColumns
            // setter makes it.
            _dataSetColumns = new ReportColumnDefinitionCollection();
            _selectedColumns = _dataSetColumns;
        }

        #endregion "constructors"

        #region "properties"

        public DataTable DataTable
        {
            get { return _dataTable; }

            set
            {
                _dataTable = value;
            }
        }

        public ReportColumnDefinitionCollection DataSetColumns
        {
            get { return _dataSetColumns; }

            set
            {
                _dataSetColumns = value;
                // The selection becomes the same collection instance as the dataset columns, so
                // any earlier PrepareSelectedItem result is discarded.
                _selectedColumns = this.DataSetColumns;
                PrepareBasicColumns();
            }
        }

        public ReportColumnDefinitionCollection SelectedColumns
        {
            get { return _selectedColumns; }
        }

        #endregion "properties"

        #region "methods"

        public void PrepareSelectedItem(RDLReportColumnCollection oSelectedColumns)
        {
            // A new collection replaces the selection, so it no longer shares the dataset
            // instance.
            _selectedColumns = new ReportColumnDefinitionCollection();

            foreach (RDLReportColumn col in oSelectedColumns)
            {
                // Only names found in DataSetColumns are kept, in the order of oSelectedColumns;
                // unknown names are dropped without error.
                if (_dataSetColumns.IsExist(col.ColumnName))
                {
                    _selectedColumns.Add(_dataSetColumns[col.ColumnName]);
                }
            }
        }

        public void DataSourceReBuild(DataTable srcOutput)
        {
            foreach (ReportColumnDefinition col in _dataSetColumns)
            {
                if (!_selectedColumns.IsExist(col.ColumnCode))
                {
                    // Adds a string-typed column named by ColumnCode for each dataset column that
                    // is not selected. Columns.Add throws if srcOutput already has a column of
                    // that name. While the selection still equals the dataset, nothing is added.
                    srcOutput.Columns.Add(col.ColumnCode);
                }
            }
        }

        public RDLReportColumnCollection BasicColumns
        {
            get
            {
                // Rebuilt on every read, keeping the selection. With no dataset columns, the last
                // built value, or null, is returned.
                PrepareBasicColumns();
                return _basicColumns;
            }
        }

        public static RDLColumnBasedReport ConvertToRDL(Report report)
        {
            RDLColumnBasedReport rdlReport = new RDLColumnBasedReport();
            return rdlReport;
        }

        public ReportColumnDefinitionCollection GetRCDsFromDB()
        {
            ReportColumnDefinitionCollection rcdlist = null;
            if (this._dataSetColumns != null && this._dataSetColumns.Count > 0)
            {
                // Resets the selection to the whole dataset, as the DataSetColumns setter does.
                _selectedColumns = this.DataSetColumns;
                String sCondition = "(";
                for (int i = 0; i < _dataSetColumns.Count; i++)
                {
                    // Builds the IN list from each column's IDForSerialize and closes the
                    // parenthesis after the last one. Example: IDs 3 and 8 give "Where ColumnID IN
                    // (3,8)". With no dataset columns, the method returns null.
                    sCondition = i < _dataSetColumns.Count - 1 ? string.Format("{0}{1},", sCondition, _dataSetColumns[i].IDForSerialize) : string.Format("{0}{1})", sCondition, _dataSetColumns[i].IDForSerialize);
                }
                sCondition = string.Format("Where ColumnID IN {0}", sCondition);
                rcdlist = Service.SearchRCDs(sCondition);
            }
            return rcdlist;
        }

        #region "private methods"

        private void PrepareBasicColumns()
        {
            if (_dataSetColumns != null && _dataSetColumns.Count > 0)
            {
                // A fresh collection is created on every rebuild, so edits made to an earlier
                // BasicColumns result are not carried over.
                this._basicColumns = new RDLReportColumnCollection();
                foreach (ReportColumnDefinition rcd in _dataSetColumns)
                {
                    MonoRDLReportColumn newCol = new MonoRDLReportColumn();
                    // Each definition is converted by RDLReportColumn.FromReportColumnDefinition
                    // and then MonoRDLReportColumn.ConvertParent. The expression then binds to the
                    // field named after the column; for example, column Amount gives
                    // "=Fields!Amount.Value".
                    newCol = MonoRDLReportColumn.ConvertParent(RDLReportColumn.FromReportColumnDefinition(rcd));
                    newCol.Expression = "=Fields!" + newCol.ColumnName + ".Value";
                    this._basicColumns.Add(newCol);
                }
            }
        }

        #endregion "private methods"

        #endregion "methods"
    }

    #endregion "Class RDLColumnBasedReport"
}
