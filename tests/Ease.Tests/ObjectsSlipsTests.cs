/*
 * Checks SearchTools behaviour through its public calls. Search.Get builds SQL from a collection
 * of columns and a collection of conditions, and its string overload runs that SQL on the sample
 * tables that SearchToolsDbTests.CreateSampleData fills. Tests in the Database collection run one
 * at a time, so they do not overlap on those shared tables. Other tests save and reload report
 * layouts, serialize group links, load a user-defined control from an assembly file, and shape a
 * DataTable through RDLCDataSet.
 */
using System;
using System.Data;
using System.Linq;
using Ease.Core.Framework;
using Ease.SearchTools.DBObjects;
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;
using Xunit;

namespace Ease.Tests
{
    /// <summary>
    /// A filter control of the tests' own, loaded by name as a user-defined control.
    /// </summary>
    public class SampleUDControl : IUDControl
    {
    }

    /// <summary>
    /// The slips of the Objects classes, through the public calls; the SQL ones run on the
    /// sample tables.
    /// </summary>
    [Collection("Database")]
    public class ObjectsSlipsTests
    {
        /// <summary>
        /// Forwards to SearchToolsDbTests.Define, so both test classes build their definitions the
        /// same way.
        /// </summary>
        private static ReportColumnDefinition Define(string table, string column, string code, ColumnDataTypeEnum type, string aggregate)
        {
            return SearchToolsDbTests.Define(table, column, code, type, aggregate);
        }

        /// <summary>
        /// Puts the definitions into a new collection in the order given. With no arguments it
        /// returns an empty collection, which the tests pass where there are no conditions.
        /// </summary>
        private static ReportColumnDefinitionCollection Collection(params ReportColumnDefinition[] items)
        {
            ReportColumnDefinitionCollection collection = new ReportColumnDefinitionCollection();
            foreach (ReportColumnDefinition item in items)
                collection.Add(item);
            return collection;
        }

        [Fact]
        public void ColumnExpressionsAndYearColumnsRunGrouped()
        {
            SearchToolsDbTests.CreateSampleData();
            // YEAREXPRESSION selects and groups by the year of OrderDate, and the year column is
            // sorted ascending.
            ReportColumnDefinition year = Define("TOrders", "OrderDate", "OrderYear", ColumnDataTypeEnum.Numeric, "YEAREXPRESSION");
            year.ColumnOrderBy = OrderByEnum.Ascending;
            // Column text that contains operators must be split, so that each operand gets its own
            // table prefix.
            ReportColumnDefinitionCollection columns = Collection(year,
                Define("TOrders", "Amount-Qty+Price", "Net", ColumnDataTypeEnum.Numeric, "SUM"),
                Define("TOrders", "(Qty+Price)/Qty", "PerUnit", ColumnDataTypeEnum.Numeric, "MAX"));

            string sql = Search.Get(columns, Collection());
            Assert.Contains("[TOrders].Amount-[TOrders].Qty+[TOrders].Price", sql);
            Assert.Contains("GROUP BY Year([TOrders].OrderDate)", sql);
            DataTable rows = Search.Get(sql);
            // Each row is read as year, summed Net and largest PerUnit. The invariant culture
            // keeps a dot as the decimal point in these strings.
            Assert.Equal(new[] { "2025:178.00:31", "2026:606.30:81.5" },
                rows.Rows.Cast<DataRow>().Select(r => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1}:{2}", r["OrderYear"], r["Net"], Convert.ToDouble(r["PerUnit"]))));

            ReportColumnDefinition month = Define("TOrders", "OrderDate", "OrderMonth", ColumnDataTypeEnum.String, "MONTHEXPRESSION");
            // MONTHEXPRESSION groups by the first three characters of the date converted with
            // style 107, which is the month name.
            Assert.Contains("GROUP BY substring(convert(varchar(20),[TOrders].OrderDate,107),1,3)", Search.Get(Collection(month, columns[1]), Collection()));
        }

        [Fact]
        public void AggregatedColumnsSortByTheirTotals()
        {
            SearchToolsDbTests.CreateSampleData();
            ReportColumnDefinition total = Define("TOrders", "Price", "TotalPrice", ColumnDataTypeEnum.Numeric, "SUM");
            // A descending order on a SUM column must sort by the total, referred to by its alias.
            total.ColumnOrderBy = OrderByEnum.Descending;
            ReportColumnDefinitionCollection columns = Collection(Define("TCustomers", "Name", "Name", ColumnDataTypeEnum.String, "None"), total);

            // Alder's prices add up to 140.50, past Birch's single 100.00.
            Assert.Equal(new[] { "Alder", "Birch", "Cedar" }, Search.Get(Search.Get(columns, Collection())).Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            // GetSQL returns the same statement, which ends with the alias in the ORDER BY clause.
            Assert.EndsWith("ORDER BY TotalPrice DESC", Search.GetSQL(columns, Collection()).Trim());
        }

        [Fact]
        public void InConditionsUseTheColumnAndStayTheSameOnEveryBuild()
        {
            SearchToolsDbTests.CreateSampleData();
            ReportColumnDefinition region = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            region.UsedAsSearch = true;
            region.Operator = "in";
            // The apostrophe in O'Neil checks that quotes are doubled inside the IN list.
            region.Values = "North, O'Neil";
            ReportColumnDefinitionCollection columns = Collection(Define("TCustomers", "Name", "Name", ColumnDataTypeEnum.String, "None"));
            ReportColumnDefinitionCollection conditions = Collection(region);

            string sql = Search.Get(columns, conditions);
            // Building twice must give the same SQL, so building cannot change the values stored
            // in the condition.
            Assert.Equal(sql, Search.Get(columns, conditions));
            Assert.Contains("[TCustomers].Region in ('North', 'O''Neil')", sql);
            Assert.Equal(new[] { "Alder", "Cedar" }, Search.Get(sql).Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n));
            // The search string shows the values as they were typed, not in their quoted SQL form.
            Assert.Equal("Search Criteria:Region:North, O'Neil", Search.GetSearchString(conditions));
        }

        [Fact]
        public void ConditionsQuoteControlValuesJoinUnshownTablesAndNeedBothBounds()
        {
            SearchToolsDbTests.CreateSampleData();
            ReportColumnDefinition region = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            region.UsedAsSearch = true;
            // With IsUDControl set and no operator given, the value South still filters the
            // customers down to one.
            region.IsUDControl = true;
            region.Values = "South";
            ReportColumnDefinitionCollection names = Collection(Define("TCustomers", "Name", "Name", ColumnDataTypeEnum.String, "None"));
            Assert.Equal(new[] { "Birch" }, Search.Get(Search.Get(names, Collection(region))).Rows.Cast<DataRow>().Select(r => (string)r["Name"]));

            region.IsUDControl = false;
            region.Operator = "=";
            // The selected column comes from TOrders while the condition is on TCustomers, so the
            // SQL has to join TCustomers even though none of its columns is selected.
            DataTable amounts = Search.Get(Search.GetSQL(Collection(Define("TOrders", "Amount", "Amount", ColumnDataTypeEnum.Numeric, "None")), Collection(region)));
            Assert.Equal(new[] { 300.0 }, amounts.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Amount"])));

            ReportColumnDefinition amount = Define("TOrders", "Amount", "Amount", ColumnDataTypeEnum.Numeric, "None");
            amount.UsedAsSearch = true;
            amount.Operator = "between";
            amount.Values = "100";
            // A between condition with a single value cannot supply both bounds, so building the
            // SQL throws ServiceException.
            Assert.Throws<ServiceException>(() => Search.Get(names, Collection(amount)));
        }

        [Fact]
        public void GroupLinksSurviveSerialization()
        {
            Grouping grouping = new Grouping();
            grouping.ObjectGroupingID = 7;
            ReportColumnDefinition definition = new ReportColumnDefinition();
            definition.ObjectGroupID = 8;
            definition.ObjectSUBGroupID = 9;
            // Both objects go into one stream and are read back in the order they were written,
            // because each Deserialize continues from where the previous one stopped.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, grouping);
                formatter.Serialize(stream, definition);
                stream.Position = 0;
                Assert.Equal(7, ((Grouping)formatter.Deserialize(stream)).ObjectGroupingID);
                ReportColumnDefinition read = (ReportColumnDefinition)formatter.Deserialize(stream);
                Assert.Equal(new[] { 8, 9 }, new[] { read.ObjectGroupID, read.ObjectSUBGroupID });
            }
        }

        [Fact]
        public void UserDefinedControlsLoadFromTheCurrentFolder()
        {
            // AssemblyName is a bare file name, so the current folder is set to the folder that
            // holds Ease.Tests.dll.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ReportColumnDefinition column = new ReportColumnDefinition();
            column.IsUDControl = true;
            column.AssemblyName = "Ease.Tests.dll";
            column.UDControlName = typeof(SampleUDControl).FullName;
            Assert.IsType<SampleUDControl>(column.GetUDControl());
        }

        [Fact]
        public void ReportColumnsAreFoundFromTheirLinks()
        {
            ReportColumnCollection columns = new ReportColumnCollection();
            ReportColumn named = new ReportColumn("Region");
            named.ColumnID = ID.FromInteger(41);
            columns.Add(named);
            // Contains is given a newly built ID, so the lookup has to match by ID value.
            Assert.True(columns.Contains(ID.FromInteger(41)));
            ReportJoinedColumnCollection joinedColumns = new ReportJoinedColumnCollection();
            ReportJoinedColumn removed = new ReportJoinedColumn();
            removed.ColumnID = ID.FromInteger(42);
            joinedColumns.Add(removed);
            joinedColumns.Remove(removed);
            // After Remove, the ID of the removed joined column can no longer be found.
            Assert.False(joinedColumns.Contains(ID.FromInteger(42)));
            // FromReportColumn carries the report column's name over to the joined column.
            Assert.Equal("Region", ReportJoinedColumn.FromReportColumn(new ReportColumn(new DataColumn("Region"), "Region")).ColumnName);

            Report report = new Report();
            report.Name = "Linked";
            ReportColumn region = new ReportColumn("Region");
            ReportJoinedColumn joined = new ReportJoinedColumn();
            joined.ColumnName = "Name";
            region.JoinedColumns.Add(joined);
            report.Columns.Add(region);
            // Save writes the report with its column and that column's joined column. Reading it
            // back through ReportService must link the joined column to its parent column.
            report.Save();
            ReportJoinedColumn read = new ReportService().Get(report.ID).Columns[0].JoinedColumns[0];
            Assert.Equal("Region", read.ReportColumn.ColumnName);
            // Delete removes the saved report from the database.
            report.Delete();
        }

        [Fact]
        public void DataSetFillsColumnsAfterAJoinedOneAndSerialNumbers()
        {
            DataTable raw = RdlTests.SalesTable();
            // SerialNo is filled in by hand. The serial column's token list is empty, and its
            // values come from this column.
            raw.Columns.Add("SerialNo", typeof(double));
            raw.Rows[0]["SerialNo"] = 1;
            raw.Rows[1]["SerialNo"] = 2;
            JoinedRDLReportColumn joined = new JoinedRDLReportColumn("Place");
            joined.MonoColumns.Add(RdlTests.Column("Region", 3));
            // The joined column builds Place from Region through the placeholder in its statement.
            joined.JoinedColumnStatement = "<!!Region!!>";
            ComplexRDLReportColumn serial = new ComplexRDLReportColumn("SerialNo");
            serial.ColumnCaption = "Serial No";
            serial.Tokens = new System.Collections.Generic.List<string>();
            RDLReportColumnCollection columns = new RDLReportColumnCollection();
            columns.Add(serial);
            columns.Add(RdlTests.Column("Region", 3));
            columns.Add(joined);
            columns.Add(RdlTests.Column("Amount", 2));

            DataTable table = new RDLCDataSet("Shaped", raw, columns).RDLCDataTable;
            // Row 1 holds the serial number 2, then Region, then Amount. Place adds no value to
            // the row, yet Amount, which comes after it in the column list, is still filled.
            Assert.Equal(new object[] { 2.0, "South", 300.0 }, table.Rows[1].ItemArray);
        }
    }
}
