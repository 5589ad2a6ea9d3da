/*
 * Persists reports as a three-level tree of report, columns and joined columns, and separately
 * stores RDL layouts. Saves run parent first so each child can copy the ID its parent was just
 * given. Deletes run child first, so no row is left pointing at a removed parent. Loads rebuild
 * the tree with one query per level and per parent. Layout rows become the subclass their
 * ReportType value selects. Every DataAccessHelper call opens its own connection, so paired
 * updates such as position swaps are separate commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;

namespace Ease.SearchTools.DBObjects
{
    /// <summary>
    /// Saved reports with their columns (table ReportColumn) and the columns joined to those
    /// (table ReportJoinedColumn), and the RDL layouts (table RDLReport).
    /// </summary>
    public class ReportService : IReportService
    {
        public void Save(Report report)
        {
            // The report is saved before its columns, so that a new report already has the ID its
            // columns copy.
            ObjectMapper.Save(report);
            // Rows of removed columns are deleted before the kept columns are saved.
            foreach (ReportColumn removed in report.Columns.RemovedItems)
            {
                // A column added and removed before any save has an unassigned ID and no row, so
                // there is nothing to delete.
                if (!removed.ID.IsUnassigned)
                    DeleteColumn(removed.ID);
            }
            foreach (ReportColumn column in report.Columns)
            {
                // Set on every pass, so that new columns and columns of a just-inserted report all
                // point at its current ID.
                column.ReportID = report.ID;
                ObjectMapper.Save(column);
                // Joined columns of a removed column are not handled here; DeleteColumn clears
                // them by ReportColumnID.
                foreach (ReportJoinedColumn removed in column.JoinedColumns.RemovedItems)
                {
                    if (!removed.ID.IsUnassigned)
                        ObjectMapper.Delete(typeof(ReportJoinedColumn), removed.ID);
                }
                foreach (ReportJoinedColumn joined in column.JoinedColumns)
                {
                    joined.ReportID = report.ID;
                    // Read after the column's save, so a new column's joined items receive the key
                    // it was just given.
                    joined.ReportColumnID = column.ID;
                    ObjectMapper.Save(joined);
                }
            }
        }

        private static void DeleteColumn(ID columnID)
        {
            // Joined rows go first, so that no joined row is left naming a column that is gone.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [ReportJoinedColumn] WHERE ReportColumnID = @p0", columnID.ToString());
            ObjectMapper.Delete(typeof(ReportColumn), columnID);
        }

        public void Delete(ID id)
        {
            // Order is joined columns, then columns, then the report itself, each level removed
            // before the one it points to.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [ReportJoinedColumn] WHERE ReportID = @p0", id.ToString());
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [ReportColumn] WHERE ReportID = @p0", id.ToString());
            ObjectMapper.Delete(typeof(Report), id);
        }

        public Report Get(ID id)
        {
            ReportCollection reports = Load("WHERE ReportID = @p0", id.Integer);
            // Null when no report has that ID, for example an unassigned ID, which queries for 0.
            return reports.Count > 0 ? reports[0] : null;
        }

        public ReportCollection Get()
        {
            return Load("ORDER BY ReportID");
        }

        public ReportCollection GetByGroup(ID reportGroupID)
        {
            return Load("WHERE ReportGroupID = @p0 ORDER BY ReportID", reportGroupID.ToString());
        }

        /// <summary>
        /// The reports the condition selects, each with its columns in position order, in both
        /// Columns and AllColumns.
        /// </summary>
        private static ReportCollection Load(string condition, params object[] values)
        {
            // Query count grows with the data: two reports of three columns each take 1 + 2 + 6 =
            // 9 queries.
            ReportCollection reports = ObjectMapper.LoadCollection<ReportCollection, Report>(condition, values);
            foreach (Report report in reports)
            {
                // Ties in ColumnPosition fall back to key order, so columns sharing a position
                // still load in a stable order.
                foreach (ReportColumn column in ObjectMapper.Load<ReportColumn>("WHERE ReportID = @p0 ORDER BY ColumnPosition, ReportColumnID", report.ID.ToString()))
                {
                    foreach (ReportJoinedColumn joined in ObjectMapper.Load<ReportJoinedColumn>("WHERE ReportColumnID = @p0 ORDER BY JoinedColumnID", column.ID.ToString()))
                        column.JoinedColumns.Add(joined);
                    report.Columns.Add(column);
                    report.AllColumns.Add(column);
                }
                // Marked Saved only after its columns are attached, so that a Save made straight
                // after a load treats the report as an existing row.
                report.SetObjectState(ObjectState.Saved);
            }
            return reports;
        }

        /// <summary>
        /// Exchanges the positions of two columns: the first takes the second's position and
        /// the second the first's.
        /// </summary>
        public void SwapPosition(ID rc1ID, int rc1Position, ID rc2ID, int rc2Position)
        {
            // Positions come from the arguments and are not reread; with 1 and 3 passed, the first
            // column gets 3 and the second gets 1. The two updates are separate commands.
            DataAccessHelper.ExecuteNonQuery("UPDATE [ReportColumn] SET ColumnPosition = @p0 WHERE ReportColumnID = @p1", rc2Position, rc1ID.Integer);
            DataAccessHelper.ExecuteNonQuery("UPDATE [ReportColumn] SET ColumnPosition = @p0 WHERE ReportColumnID = @p1", rc1Position, rc2ID.Integer);
        }

        /// <summary>
        /// Saves the layout under reportID: its row is updated when there is one, else inserted
        /// with that key (a new key when reportID is 0).
        /// </summary>
        public void SaveRDLReport(RDLBaseReport report, int reportID)
        {
            // A reportID of 0 skips the query. For reportID 5 with a row, the layout is Saved and
            // updated. For 5 with no row, it is New and inserted with key 5.
            bool exists = reportID != 0 && Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(*) FROM [RDLReport] WHERE RDLBaseReportID = @p0", reportID)) > 0;
            // ID.FromInteger(0) is unassigned, which is how a zero reportID leaves the key for the
            // insert to assign.
            report.SetID(ID.FromInteger(reportID));
            report.SetObjectState(exists ? ObjectState.Saved : ObjectState.New);
            ObjectMapper.Save(report);
        }

        public List<RDLBaseReport> GetRDLReports()
        {
            // Layouts with equal RptPosition fall back to key order.
            return LoadRDL("ORDER BY RptPosition, RDLBaseReportID");
        }

        public List<RDLBaseReport> GetRDLReports(ID groupID)
        {
            return LoadRDL("WHERE ReportGroupID = @p0 ORDER BY RptPosition, RDLBaseReportID", groupID.Integer);
        }

        /// <summary>
        /// The layouts whose name holds the search text.
        /// </summary>
        public RDLReportCollection GetRDlReportHeader(string search)
        {
            // The text is wrapped in '%' on both sides. An empty or null search gives "%%", which
            // matches every non-null name, and '%' or '_' inside the text act as LIKE wildcards.
            return ObjectMapper.ToCollection<RDLReportCollection, RDLBaseReport>(LoadRDL("WHERE ReportName LIKE @p0 ORDER BY RptPosition, RDLBaseReportID", "%" + search + "%"));
        }

        public RDLBaseReport GetRDlReport(ID id)
        {
            List<RDLBaseReport> reports = LoadRDL("WHERE RDLBaseReportID = @p0", id.Integer);
            // Null when no layout has that key.
            return reports.Count > 0 ? reports[0] : null;
        }

        public void DeleteRDLReport(int rdlID)
        {
            // Only the layout row is removed; its groups and positions of other layouts are
            // untouched.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [RDLReport] WHERE RDLBaseReportID = @p0", rdlID);
        }

        /// <summary>
        /// Exchanges the positions of two layouts, in their rows and in the objects.
        /// </summary>
        public void UpdatePos(RDLBaseReport up, RDLBaseReport down)
        {
            // The objects are swapped before the rows are written. With up at 4 and down at 5, up
            // becomes 5 and down becomes 4.
            int upPosition = up.RPTPosition;
            up.RPTPosition = down.RPTPosition;
            down.RPTPosition = upPosition;
            DataAccessHelper.ExecuteNonQuery("UPDATE [RDLReport] SET RptPosition = @p0 WHERE RDLBaseReportID = @p1", up.RPTPosition, up.ID.Integer);
            DataAccessHelper.ExecuteNonQuery("UPDATE [RDLReport] SET RptPosition = @p0 WHERE RDLBaseReportID = @p1", down.RPTPosition, down.ID.Integer);
        }

        /// <summary>
        /// The column definitions the condition (a WHERE clause) selects.
        /// </summary>
        public ReportColumnDefinitionCollection SearchRCDs(string condition)
        {
            // A new ReportColumnDefinitionService is made on each call, and the condition is
            // passed through unchanged.
            return new ReportColumnDefinitionService().SearchRCD(condition);
        }

        /// <summary>
        /// Each row as the layout class its ReportType names.
        /// </summary>
        private static List<RDLBaseReport> LoadRDL(string condition, params object[] values)
        {
            List<RDLBaseReport> reports = new List<RDLBaseReport>();
            // The condition is appended to the SELECT text, while the values go in as @p0, @p1
            // parameters.
            foreach (DataRow row in DataAccessHelper.GetDataTable("SELECT * FROM [RDLReport] " + condition, values).Rows)
            {
                Type type;
                // A ReportType value outside the four listed cases falls to the plain
                // RDLBaseReport.
                switch ((ReportTypeEnum)Convert.ToInt32(row["ReportType"]))
                {
                    case ReportTypeEnum.CrossTabReport: type = typeof(RDLCrossTabReport); break;
                    case ReportTypeEnum.GraphReport: type = typeof(RDLGraphReport); break;
                    case ReportTypeEnum.ComplexTableReport: type = typeof(RDLComplexTableReport); break;
                    case ReportTypeEnum.TableReport: type = typeof(RDLTableReport); break;
                    default: type = typeof(RDLBaseReport); break;
                }
                // RDLBaseReportID is given to the mapper as the key column of the row.
                reports.Add((RDLBaseReport)ObjectMapper.FromRow(type, row, "RDLBaseReportID"));
            }
            return reports;
        }
    }
}
