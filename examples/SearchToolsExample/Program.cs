/*
 * Needs a database reachable through DataAccessHelper, because it creates tables there and saves
 * definitions, a relation, a report group and a layout into it. The steps run in an order the
 * later ones rely on. The sample tables come first, and each column definition and the relation
 * are saved before Search builds SQL from them. The resulting SQL and query rows then feed the
 * console printout, the four report files and the stored layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;

namespace SearchToolsExample
{
    /// <summary>
    /// Describes two small tables to Ease.SearchTools, builds a joined, filtered search from the
    /// descriptions, runs it and prints its rows. Then it writes an RDLC report definition of
    /// each kind over those rows into the folder given on the command line, as a report viewer
    /// host would, and saves and reloads one layout.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Must run before anything is saved, since it drops and rebuilds both tables; each run
            // therefore starts from the same three customers and four orders.
            CreateSampleData();

            // The group is saved so that its GroupID can be stored on the layout saved at the end.
            ReportType group = new ReportType();
            group.GroupID = 1;
            group.Name = "Sales";
            group.Save();

            // The third argument becomes ColumnCode, and the result rows are read below under
            // these codes, CustomerName and TotalAmount, not under the table columns Name and
            // Amount. Only the amount definition carries an aggregate, SUM.
            ReportColumnDefinition name = Define("Customers", "Name", "CustomerName", ColumnDataTypeEnum.String, "None");
            ReportColumnDefinition region = Define("Customers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            ReportColumnDefinition amount = Define("Orders", "Amount", "TotalAmount", ColumnDataTypeEnum.Numeric, "SUM");
            name.ColumnOrderBy = OrderByEnum.Ascending;

            // Links Customers to Orders by their CustomerID columns; it is saved before Search.Get
            // builds SQL over columns drawn from both tables.
            Relation relation = new Relation();
            relation.RelationName = "Customer orders";
            relation.MasterTableName = "Customers";
            relation.MasterColumn1Name = "CustomerID";
            relation.LinkTableName = "Orders";
            relation.LinkColumn1Name = "CustomerID";
            relation.Save();

            ReportColumnDefinitionCollection columns = new ReportColumnDefinitionCollection();
            columns.Add(name);
            columns.Add(region);
            columns.Add(amount);

            // The region definition goes into both collections, and its search fields are set only
            // after it was added to the column list. In the sample data only Alder and Cedar are
            // in North, and Alder has two orders, 120.00 and 80.50.
            region.UsedAsSearch = true;
            region.Operator = "=";
            region.Values = "North";
            ReportColumnDefinitionCollection conditions = new ReportColumnDefinitionCollection();
            conditions.Add(region);

            // The first overload turns the definitions into SQL text. That text is printed, run by
            // the second overload into a DataTable, and later stored as the layout's query.
            string sql = Search.Get(columns, conditions);
            Console.WriteLine(sql);
            DataTable rows = Search.Get(sql);
            foreach (DataRow row in rows.Rows)
                Console.WriteLine("{0,-12} {1,10}", row["CustomerName"], row["TotalAmount"]);
            Console.WriteLine("Searched for: " + Search.GetSearchString(conditions));

            // Defaults to the current directory; CreateDirectory does nothing when the folder
            // already exists.
            string folder = args.Length > 0 ? args[0] : ".";
            Directory.CreateDirectory(folder);
            // Set on the one table that all four reports below are given.
            rows.TableName = "Sales";
            RDLTableReport table = TableReport(rows, Search.GetSearchString(conditions));
            Write(table, Path.Combine(folder, "table.rdlc"));
            Write(CrossTabReport(rows), Path.Combine(folder, "crosstab.rdlc"));
            Write(ComplexTableReport(rows), Path.Combine(folder, "complex.rdlc"));
            Write(ChartReport(rows), Path.Combine(folder, "chart.rdlc"));

            // Reuses the table report written above: it is named, given the group and the search
            // SQL, saved, and then loaded back by ID 1 so the stored name and type can be printed.
            table.Name = "North sales";
            table.ReportGroupID = group.GroupID;
            table.RPTQuery = sql;
            table.Save(1);
            RDLBaseReport saved = RDLBaseReport.GetRDlReport(ID.FromInteger(1));
            Console.WriteLine("Saved layout {0}: {1}, {2}", saved.ID, saved.Name, saved.ReportType);
        }

        /// <summary>
        /// Serializes the report definition, the host's part before a viewer loads it.
        /// </summary>
        static void Write(RDLColumnBasedReport report, string fileName)
        {
            // Whatever kind of report is passed in, DRDLReport converts it and its RdlReport
            // object is serialized as Rdl.Report. The using block closes the writer, so the file
            // is complete before the message prints, and an existing file of that name is
            // overwritten.
            DRDLReport rdl = new DRDLReport(report, 7.5, AppDomain.CurrentDomain.BaseDirectory);
            using (StreamWriter writer = new StreamWriter(fileName))
                new XmlSerializer(typeof(Rdl.Report)).Serialize(writer, rdl.RdlReport);
            Console.WriteLine("Wrote " + fileName);
        }

        static MonoRDLReportColumn Column(string name, string caption, double width)
        {
            // The expression reads the field of the same name from the rows, so
            // Column("TotalAmount", ...) gives =Fields!TotalAmount.Value; the name must therefore
            // match a column of the DataTable.
            MonoRDLReportColumn column = new MonoRDLReportColumn(name);
            column.ColumnCaption = caption;
            column.ColumnWidth = width;
            column.Expression = "=Fields!" + name + ".Value";
            return column;
        }

        static RDLTableReport TableReport(DataTable rows, string searchString)
        {
            // Rows are sorted by amount, largest first, and grouped by region under a group
            // header, whose filter keeps only North.
            RDLTableReport report = new RDLTableReport();
            report.Title = "Sales by customer";
            report.SearchString = searchString;
            report.DataTable = rows;
            report.Table.SelectedColumns = new RDLReportColumnCollection();
            report.Table.SelectedColumns.Add(Column("CustomerName", "Customer", 4));
            report.Table.SelectedColumns.Add(Column("TotalAmount", "Amount", 3));
            report.Table.Sortings = new Sortings();
            report.Table.Sortings.Add(new Sorting("=Fields!TotalAmount.Value", OrderByEnum.Descending));
            TableGroupTypeColumn byRegion = new TableGroupTypeColumn("Region");
            byRegion.Expression = "=Fields!Region.Value";
            byRegion.ShowGroupHeader = true;
            byRegion.Filters = new Filters();
            byRegion.Filters.Add(new Filter("=Fields!Region.Value", FilterOperator.Equal, "North"));
            report.Table.TableGroupColumns = new RDLReportColumnCollection();
            report.Table.TableGroupColumns.Add(byRegion);
            return report;
        }

        static RDLCrossTabReport CrossTabReport(DataTable rows)
        {
            // Customers become the matrix rows and regions its columns, and each cell sums
            // TotalAmount, replacing the per-row expression that Column sets. As the rows come
            // from the North search, North is the only region column.
            RDLCrossTabReport report = new RDLCrossTabReport();
            report.Title = "Sales by customer and region";
            report.DataTable = rows;
            MatrixComponent matrix = report.MatrixComponent;
            matrix.ShowstaticField = ShowStaticField.AtColumnLevel;
            MatrixGroupTypeRowColumn customer = new MatrixGroupTypeRowColumn("CustomerName");
            customer.Expression = "=Fields!CustomerName.Value";
            matrix.RowFields.Add(customer);
            MatrixGroupTypeRowColumn region = new MatrixGroupTypeRowColumn("Region");
            region.Expression = "=Fields!Region.Value";
            matrix.ColumnFiels.Add(region);
            MonoRDLReportColumn amount = Column("TotalAmount", "Amount", 3);
            amount.Expression = "=Sum(Fields!TotalAmount.Value)";
            matrix.DataFields.Add(amount);
            return report;
        }

        static RDLComplexTableReport ComplexTableReport(DataTable rows)
        {
            // The same three column objects are both selected and placed under header groups: Who
            // spans customer and region, and How much spans amount.
            RDLComplexTableReport report = new RDLComplexTableReport();
            report.Title = "Customers and their sales";
            report.DataTable = rows;
            MonoRDLReportColumn customer = Column("CustomerName", "Customer", 4);
            MonoRDLReportColumn region = Column("Region", "Region", 3);
            MonoRDLReportColumn amount = Column("TotalAmount", "Amount", 3);
            report.Table.SelectedColumns = new RDLReportColumnCollection();
            report.Table.SelectedColumns.Add(customer);
            report.Table.SelectedColumns.Add(region);
            report.Table.SelectedColumns.Add(amount);
            report.TableHeader.Groups = new ColumHeaderGroups();
            report.TableHeader.Groups.Add(HeaderGroup("Who", customer, region));
            report.TableHeader.Groups.Add(HeaderGroup("How much", amount));
            return report;
        }

        static ColumHeaderGroup HeaderGroup(string caption, params RDLReportColumn[] columns)
        {
            // Because of params, a group can take any number of columns; they are added in the
            // order given.
            ColumHeaderGroup group = new ColumHeaderGroup();
            group.Caption = caption;
            group.DataColumns = new RDLReportColumnCollection();
            foreach (RDLReportColumn column in columns)
                group.DataColumns.Add(column);
            return group;
        }

        static RDLGraphReport ChartReport(DataTable rows)
        {
            // Builds a column chart with a legend and both axes. It has one data point, labelled
            // and marked, whose value Amount sums TotalAmount, and one category per customer. No
            // series groups are given.
            RDLGraphReport report = new RDLGraphReport();
            report.Title = "Sales chart";
            report.DataTable = rows;
            RDLChart chart = report.GraphComponent;
            chart.ChartType = ChartTypeType.Column;
            chart.Legend = new Legend();
            chart.ShowLegend = true;
            chart.Height = 8;
            chart.Width = 12;
            chart.X = new AxisOfEvil(AxisEnum.X);
            chart.Y = new AxisOfEvil(AxisEnum.Y);
            DataPoint point = new DataPoint();
            point.Datalabel = new DataLabel();
            point.Marker = new Marker(6, MarkerTypeType.Auto);
            point.Datavalues = new[] { new DataValue("Amount", "=Sum(Fields!TotalAmount.Value)") };
            ChartData data = new ChartData();
            data.DataPoint = new[] { point };
            chart.DataValues = new[] { data };
            ChartGroup customers = new ChartGroup("=Fields!CustomerName.Value", "Customer");
            customers.ParentGroup = "";
            chart.CategoryGroups = new[] { customers };
            chart.SeriesGroups = new ChartGroup[0];
            return report;
        }

        static ReportColumnDefinition Define(string table, string column, string code, ColumnDataTypeEnum type, string aggregate)
        {
            // The caption repeats the table column's name, and the definition is saved before Main
            // receives it.
            ReportColumnDefinition definition = new ReportColumnDefinition();
            definition.TableName = table;
            definition.ColumnName = column;
            definition.ColumnCode = code;
            definition.Caption = column;
            definition.DataType = type;
            definition.Aggregate = aggregate;
            definition.ColumnVisible = true;
            definition.Save();
            return definition;
        }

        /// <summary>
        /// The data the reports are about; a real installation has its own. The relation of an
        /// earlier run goes too, as it is saved again below.
        /// </summary>
        static void CreateSampleData()
        {
            // Only the relation between these two tables is deleted. Among the orders inserted
            // below, North's customers total 120.00 + 80.50 = 200.50 for Alder and 45.25 for
            // Cedar.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM Relation WHERE MasterTableName = 'Customers' AND LinkTableName = 'Orders'");
            DataAccessHelper.ExecuteNonQuery("DROP TABLE IF EXISTS Orders, Customers");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE Customers (CustomerID INT PRIMARY KEY, Name VARCHAR(50), Region VARCHAR(20))");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE Orders (OrderID INT PRIMARY KEY, CustomerID INT, Amount DECIMAL(10,2), OrderDate DATE)");
            DataAccessHelper.ExecuteNonQuery("INSERT INTO Customers VALUES (1, 'Alder', 'North'), (2, 'Birch', 'South'), (3, 'Cedar', 'North')");
            DataAccessHelper.ExecuteNonQuery("INSERT INTO Orders VALUES (1, 1, 120.00, '2026-01-05'), (2, 1, 80.50, '2026-02-11'), (3, 2, 300.00, '2026-02-20'), (4, 3, 45.25, '2026-03-02')");
        }
    }
}
