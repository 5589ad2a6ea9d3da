/*
 * Exercises the SearchTools business objects against a live database through xUnit: most tests
 * build an object, save it, read it back through the object itself, its collection and its
 * service, then delete it and check the service returns null. CreateSampleData rebuilds two linked
 * tables of customers and orders and registers their relation, so the search, picker and schema
 * tests that call it first work on known rows. Define builds the report column definitions those
 * tests pass around. The Database collection keeps these tests from running in parallel with each
 * other, which matters because some of them drop tables or empty the Dependency table.
 */
using System;
using System.Data;
using System.Linq;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.DBObjects;
using Ease.SearchTools.Objects;
using Xunit;

namespace Ease.Tests
{
    /// <summary>
    /// Each kind of business object saved, read back, listed and deleted on the database, and
    /// searches run on sample tables. The caches keep what was read, so a deletion is checked
    /// through the service itself.
    /// </summary>
    [Collection("Database")]
    public class SearchToolsDbTests
    {
        /// <summary>
        /// One shared generator picks group and subgroup IDs between 1000 and 99999, so lookups by
        /// those IDs are unlikely to match rows left behind by earlier runs.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// Two related sample tables, made anew: Customers and their Orders.
        /// </summary>
        internal static void CreateSampleData()
        {
            // TOrders is named first because its foreign key references TCustomers.
            DataAccessHelper.ExecuteNonQuery("DROP TABLE IF EXISTS TOrders, TCustomers");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE TCustomers (CustomerID INT PRIMARY KEY, Name VARCHAR(50), Region VARCHAR(20))");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE TOrders (OrderID INT PRIMARY KEY, CustomerID INT, Amount DECIMAL(10,2), Qty INT, Price DECIMAL(10,2), OrderDate DATE, FOREIGN KEY (CustomerID) REFERENCES TCustomers (CustomerID))");
            DataAccessHelper.ExecuteNonQuery("INSERT INTO TCustomers VALUES (1, 'Alder', 'North'), (2, 'Birch', 'South'), (3, 'Cedar', 'North')");
            // Customer 1 (Alder, North) has orders of 120.00 and 80.50, customer 2 (Birch, South)
            // one of 300.00, and customer 3 (Cedar, North) one of 45.25; the search and picker
            // tests rely on these figures.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO TOrders VALUES (1, 1, 120.00, 2, 60.00, '2025-01-05'), (2, 1, 80.50, 1, 80.50, '2026-02-11'), (3, 2, 300.00, 3, 100.00, '2026-02-20'), (4, 3, 45.25, 5, 9.05, '2026-03-02')");
            Relation relation = new Relation();
            relation.MasterTableName = "TCustomers";
            relation.MasterColumn1Name = "CustomerID";
            relation.LinkTableName = "TOrders";
            relation.LinkColumn1Name = "CustomerID";
            // Looks the relation up by its join text, in the same form RelationsKeepTheirJoin
            // checks, so calling this before several tests saves the relation only once instead of
            // adding a duplicate each time.
            if (!new RelationService().Get().Cast<Relation>().Any(r => r.JoinSQL == "TCustomers.CustomerID=TOrders.CustomerID"))
                relation.Save();
        }

        /// <summary>
        /// Returns a visible column definition; plain columns pass "None" as the aggregate, and the
        /// search test passes "SUM" to total a column.
        /// </summary>
        internal static ReportColumnDefinition Define(string table, string column, string code, ColumnDataTypeEnum type, string aggregate)
        {
            ReportColumnDefinition definition = new ReportColumnDefinition();
            definition.TableName = table;
            definition.ColumnName = column;
            definition.ColumnCode = code;
            definition.DataType = type;
            definition.Aggregate = aggregate;
            definition.ColumnVisible = true;
            return definition;
        }

        [Fact]
        public void ReportGroupsAreSavedReadListedAndDeleted()
        {
            ReportType group = new ReportType();
            group.GroupID = random.Next(1000, 100000);
            group.Name = "Sales";
            group.Save();

            // The key is built from the GroupID chosen above, which is what lets this read find
            // the saved row.
            ReportType read = new ReportType().Get(ID.FromInteger(group.GroupID));
            Assert.Equal("Sales", read.Name);
            // The static collection lists every report group, so the check looks for this GroupID
            // among them rather than expecting a count.
            Assert.Contains(ReportTypeCollection.Get().Cast<ReportType>(), t => t.GroupID == group.GroupID);
            read.Delete();
            Assert.Null(new ReportTypeService().Get(group.ID));
        }

        [Fact]
        public void GroupingsAreFoundUnderTheirObjectGrouping()
        {
            ObjectGrouping parent = new ObjectGrouping();
            parent.Name = "Customers";
            parent.Save();
            Grouping group = new Grouping();
            group.Name = "Addresses";
            group.IsObjectGroup = true;
            // The grouping links to its parent through the parent's integer ID, and GetByParent
            // uses that link below.
            group.ObjectGroupingID = parent.ID.Integer;
            group.Save();

            Assert.Equal("Customers", new ObjectGrouping().Get(parent.ID).Name);
            Assert.Equal("Addresses", new Grouping().Get(group.ID).Name);
            // The flag has to match IsObjectGroup: the grouping was saved with it set to true, so
            // asking for false under the same parent finds nothing.
            Assert.Equal(new[] { "Addresses" }, GroupingCollection.GetByParent(parent.ID, true).Cast<Grouping>().Select(g => g.Name));
            Assert.Empty(GroupingCollection.GetByParent(parent.ID, false));
            Assert.Contains(ObjectGroupingCollection.Get().Cast<ObjectGrouping>(), g => g.ID == parent.ID);
            group.Delete();
            parent.Delete();
            Assert.Null(new GroupService().Get(group.ID));
            Assert.Null(new ObjectGroupingService().Get(parent.ID));
        }

        [Fact]
        public void ColumnDefinitionsAreFoundByTypeAndGroup()
        {
            // A random search group keeps the filtered lookups below to exactly this one column.
            ID groupID = ID.FromInteger(random.Next(1000, 100000));
            ColumnDefinition column = new ColumnDefinition();
            column.MasterTableName = "TCustomers";
            column.MasterColumnName = "Region";
            column.Caption = "Region";
            column.ColumnType = ColumnTypeEnum.SearchOnly;
            column.SearchGroupID = groupID;
            column.Save();

            Assert.Equal("Region", new ColumnDefinition().Get(column.ID).MasterColumnName);
            // The column types act as an allowed set: a SearchOnly column is found once when
            // SearchOnly is in the list and not at all when only OutputOnly is asked for.
            Assert.Single(ColumnDefinitionCollection.Get(true, groupID, ColumnTypeEnum.SearchOnly, ColumnTypeEnum.SearchAndOutput));
            Assert.Empty(ColumnDefinitionCollection.Get(true, groupID, ColumnTypeEnum.OutputOnly));
            Assert.Contains(ColumnDefinitionCollection.Get(ColumnTypeEnum.SearchOnly).Cast<ColumnDefinition>(), c => c.ID == column.ID);
            // A fresh copy from the service shows that a setter marks a loaded object Modified;
            // the original column is then deleted as it is.
            ColumnDefinition regrouped = new ColumnDefinitionService().Get(column.ID);
            regrouped.ObjectGroupID = groupID;
            Assert.Equal(ObjectState.Modified, regrouped.ObjectState);
            column.Delete();
            Assert.Null(new ColumnDefinitionService().Get(column.ID));
        }

        [Fact]
        public void ReportColumnDefinitionsKeepTheirPickerDependencies()
        {
            // The random subgroup makes both lookups by subgroup below return this single
            // definition.
            int subGroup = random.Next(1000, 100000);
            ReportColumnDefinition definition = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            definition.ObjectSUBGroupID = subGroup;
            PickerDependancy dependancy = new PickerDependancy();
            dependancy.MasterPickerID = 4;
            dependancy.MasterPickerColumn = "Region";
            dependancy.ChildPickerColumn = "Name";
            // The dependency is stored with the definition when it is saved and comes back as the
            // first entry of Dependancys on a read.
            definition.Dependancys.Add(dependancy);
            definition.Save();

            ReportColumnDefinition read = new ReportColumnDefinition().Get(definition.ID);
            Assert.Equal("Region", read.ColumnCode);
            Assert.Equal("Name", read.Dependancys[0].ChildPickerColumn);
            // Child objects loaded through the service track changes too, so changing a loaded
            // dependency marks it Modified.
            PickerDependancy loaded = new ReportColumnDefinitionService().Get(definition.ID).Dependancys[0];
            loaded.ChildPickerColumn = "Region";
            Assert.Equal(ObjectState.Modified, loaded.ObjectState);
            Assert.Single(ReportColumnDefinitionCollection.Get(ID.FromInteger(subGroup)));
            // SearchRCD takes a raw WHERE fragment, here built by appending the subgroup number to
            // the text.
            Assert.Single(ReportColumnDefinitionCollection.SearchRCD("WHERE SUBGroupID = " + subGroup));

            // Removing the child and saving the parent deletes the child row, so a fresh read has
            // no dependencies left.
            read.Dependancys.Remove(read.Dependancys[0]);
            read.Save();
            Assert.Equal(0, new ReportColumnDefinitionService().Get(definition.ID).Dependancys.Count);
            definition.Delete();
            Assert.Null(new ReportColumnDefinitionService().Get(definition.ID));
        }

        [Fact]
        public void RelationsKeepTheirJoin()
        {
            Relation relation = new Relation();
            relation.MasterTableName = "A";
            relation.MasterColumn1Name = "x";
            relation.MasterColumn2Name = "y";
            relation.LinkTableName = "B";
            relation.LinkColumn1Name = "x";
            relation.LinkColumn2Name = "y";
            relation.Save();

            // Each column pair becomes Master.column=Link.column, and the pairs are joined with
            // AND: x and y here give "A.x=B.x AND A.y=B.y".
            Assert.Equal("A.x=B.x AND A.y=B.y", new Relation().Get(relation.ID).JoinSQL);
            relation.Delete();
            Assert.Null(new RelationService().Get(relation.ID));
        }

        [Fact]
        public void DependenciesAddTheTablesBetweenJoinedOnes()
        {
            // Starting from an empty table keeps the counts and the order checked below exact.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [Dependency]");
            DependencyCollection unit = new DependencyCollection();
            // Unit 1 gets masters A and D and child B; unit 2 gets only master C.
            foreach (var row in new[] { Tuple.Create(1, "A", DepTableType.master), Tuple.Create(2, "C", DepTableType.master), Tuple.Create(1, "B", DepTableType.child), Tuple.Create(1, "D", DepTableType.master) })
            {
                Dependency dependency = new Dependency();
                dependency.DPUnitId = row.Item1;
                dependency.TableName = row.Item2;
                dependency.TableType = row.Item3;
                unit.Add(dependency);
            }
            // The whole collection is saved in one call on an otherwise unused Dependency object.
            new Dependency().Save(unit);

            // The count is of distinct units, 1 and 2, not of the four rows.
            Assert.Equal(2, Dependency.NumberOfSetup());
            // The check expects the rows grouped by unit, the three of unit 1 before the one of
            // unit 2, so the order in which rows are read back matters.
            Assert.Equal(new[] { 1, 1, 1, 2 }, new DependencyService().GetColl().Cast<Dependency>().Select(d => d.DPUnitId));
            // Naming both masters of unit 1 yields its child B; naming only A yields nothing, so
            // one master alone is not enough.
            Assert.Equal(new[] { "B" }, DependencyCollection.GetDependentTables(new[] { "A", "D" }));
            Assert.Empty(DependencyCollection.GetDependentTables(new[] { "A" }));
            // Deleting unit 1 removes its three rows, leaving only unit 2.
            new Dependency().DeleteDep(1);
            Assert.Equal(1, Dependency.NumberOfSetup());
            // Emptying the table again keeps these rows out of any other test.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [Dependency]");
        }

        [Fact]
        public void SystemSetupIsOneRow()
        {
            SystemSetup setup = new SystemSetup();
            setup.BaseTableName = "TCustomers";
            setup.ColumnsName = "Name, Region";
            // The second save replaces the single setup row instead of adding one, so the service
            // reads the latest ColumnsName and the table holds exactly one row.
            setup.Save();
            setup.ColumnsName = "Name";
            setup.Save();

            Assert.Equal("Name", new SystemSetupService().Get().ColumnsName);
            Assert.Equal(1, Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(*) FROM [SystemSetup]")));
        }

        [Fact]
        public void ReportsKeepTheirColumnsInPosition()
        {
            ReportColumnDefinition name = Define("TCustomers", "Name", "CName", ColumnDataTypeEnum.String, "None");
            name.Save();
            Report report = new Report();
            report.Name = "Customers";
            // A random report group makes ReportCollection.Get below find only this report.
            report.ReportGroupID = ID.FromInteger(random.Next(1000, 100000));
            ReportColumn first = new ReportColumn("Name");
            // Only this column is linked to a saved definition, which is why GetByReport later
            // returns just CName.
            first.ColumnID = name.ID;
            first.ColumnPosition = 1;
            ReportColumn second = new ReportColumn("Region");
            second.ColumnPosition = 2;
            ReportColumn dropped = new ReportColumn("Dropped");
            dropped.ColumnPosition = 3;
            ReportJoinedColumn joined = new ReportJoinedColumn();
            joined.ColumnName = "Region";
            second.JoinedColumns.Add(joined);
            report.Columns.Add(first);
            report.Columns.Add(second);
            report.Columns.Add(dropped);
            report.Save();
            // Saving after the removal has to delete the dropped column's row; otherwise the read
            // below would list three columns.
            report.Columns.Remove(dropped);
            report.Save();
            // Swapping positions 1 and 2 in the database makes Region come first when the columns
            // are read back in position order.
            report.SwapPosition(first.ID, 1, second.ID, 2);

            Report read = new ReportService().Get(report.ID);
            // A second copy is changed so that the change-tracking check leaves the copy used for
            // the remaining assertions untouched.
            Report regrouped = new ReportService().Get(report.ID);
            regrouped.ReportType = new ReportType();
            Assert.Equal(ObjectState.Modified, regrouped.ObjectState);
            Assert.Equal("Customers", read.Name);
            Assert.Equal(new[] { "Region", "Name" }, read.Columns.Cast<ReportColumn>().Select(c => c.ColumnName));
            // The joined column moved with Region, so after the swap it is found under index 0.
            Assert.Equal("Region", read.Columns[0].JoinedColumns[0].ColumnName);
            Assert.Single(ReportCollection.Get(report.ReportGroupID));
            Assert.Equal(new[] { "CName" }, ReportColumnDefinitionCollection.GetByReport(report.ID).Cast<ReportColumnDefinition>().Select(d => d.ColumnCode));
            report.Delete();
            Assert.Null(new ReportService().Get(report.ID));
            // Deleting the report also removes its ReportColumn rows; the ID is passed as the text
            // parameter @p0.
            Assert.Equal(0, Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(*) FROM [ReportColumn] WHERE ReportID = @p0", report.ID.ToString())));
        }

        [Fact]
        public void SearchJoinsFiltersAndAggregatesTwoTables()
        {
            CreateSampleData();
            ReportColumnDefinitionCollection columns = new ReportColumnDefinitionCollection();
            ReportColumnDefinition name = Define("TCustomers", "Name", "CustomerName", ColumnDataTypeEnum.String, "None");
            name.ColumnOrderBy = OrderByEnum.Ascending;
            columns.Add(name);
            // Summing Amount while Name has no aggregate yields one row per customer.
            columns.Add(Define("TOrders", "Amount", "Total", ColumnDataTypeEnum.Numeric, "SUM"));
            ReportColumnDefinition region = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            region.UsedAsSearch = true;
            region.Operator = "=";
            region.Values = "North";
            ReportColumnDefinitionCollection conditions = new ReportColumnDefinitionCollection();
            conditions.Add(region);

            // The inner call builds the search from the column and condition definitions and
            // throws when their tables cannot be joined; the outer call runs it into a DataTable.
            DataTable rows = Search.Get(Search.Get(columns, conditions));
            // Birch is South and filtered out; Alder's 120.00 and 80.50 sum to 200.50, and Cedar's
            // single order gives 45.25, with rows in ascending name order.
            Assert.Equal(new[] { "Alder:200.50", "Cedar:45.25" }, rows.Rows.Cast<DataRow>().Select(r => r["CustomerName"] + ":" + r["Total"]));
            // The criteria text is "Search Criteria:" followed by the bracketed table, the column,
            // the operator and the quoted value.
            Assert.Equal("Search Criteria:[TCustomers].Region = 'North'", Search.GetSearchString(conditions));
        }

        [Fact]
        public void ConditionedSearchOverUnrelatedTablesIsRefused()
        {
            CreateSampleData();
            ReportColumnDefinition region = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            region.UsedAsSearch = true;
            region.Operator = "=";
            region.Values = "South";
            ReportColumnDefinitionCollection columns = new ReportColumnDefinitionCollection();
            columns.Add(Define("TCustomers", "Name", "CustomerName", ColumnDataTypeEnum.String, "None"));
            // No relation joins ReportType to TCustomers, so a search that also carries a
            // condition cannot be built.
            columns.Add(Define("ReportType", "Name", "TypeName", ColumnDataTypeEnum.String, "None"));
            ReportColumnDefinitionCollection conditions = new ReportColumnDefinitionCollection();
            conditions.Add(region);

            // Only the start of the message is checked, since the rest may vary with the tables
            // involved.
            Assert.StartsWith("Please specify the relation", Assert.Throws<ServiceException>(() => Search.Get(columns, conditions)).Message);
        }

        [Fact]
        public void PickersReadTheirTable()
        {
            CreateSampleData();
            ReportColumnDefinition picker = Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            picker.IsThisPicker = true;
            picker.PickerType = PickerTypeEnum.Table;
            picker.PickerTablesName = "TCustomers";
            picker.ValueMemberColumnName = "Region";
            picker.PickerColumnsName = "Region";

            DataTable data = picker.GetPickerData();
            // North appears on two customers but comes back once, so the picker returns distinct
            // values; they are sorted here because row order is not fixed.
            Assert.Equal(new[] { "North", "South" }, data.Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(s => s));
        }

        [Fact]
        public void ManualSqlPickersTakeTheirWhereClausesBesideTheirOwn()
        {
            CreateSampleData();
            ReportColumnDefinition picker = Define("TCustomers", "Name", "Name", ColumnDataTypeEnum.String, "None");
            picker.IsThisPicker = true;
            picker.PickerType = PickerTypeEnum.ManualSQL;
            picker.UserData = "SELECT Name FROM TCustomers WHERE Region = 'North'";
            // The clause brings its own WHERE keyword and is combined with the query's filter:
            // North customers are 1 and 3, and CustomerID > 1 leaves only Cedar.
            picker.WhereClauses = " WHERE CustomerID > 1";

            DataTable data = picker.GetPickerData();
            Assert.Equal(new[] { "Cedar" }, data.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            // The result column keeps the name given in the query.
            Assert.Equal("Name", data.Columns[0].ColumnName);

            // Only the query's own WHERE takes the clause: not a literal's, a name's or a subquery's, and a query without one gets it added.
            foreach (string[] query in new[] {
                new[] { "SELECT Name, 'Sold where?' AS Note FROM TCustomers WHERE Region = 'North'", " WHERE CustomerID > 1" },
                new[] { "SELECT c.Name FROM (SELECT Name, CustomerID AS ID FROM TCustomers WHERE Region = 'North') c WHERE c.Name <> ''", " WHERE c.ID > 1" },
                new[] { "SELECT Name, Region AS Somewhere FROM TCustomers", " WHERE CustomerID > 1 AND Region = 'North'" } })
            {
                // In each case only Cedar passes: the literal containing "where" and the
                // subquery's WHERE must stay untouched, and the last query's region filter comes
                // only from the clause.
                picker.UserData = query[0];
                picker.WhereClauses = query[1];
                Assert.Equal(new[] { "Cedar" }, picker.GetPickerData().Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
        }

        [Fact]
        public void SchemaInfoListsColumnsAndKeys()
        {
            CreateSampleData();
            // The stand-in keeps table names in lower case; SQL Server compares them without case.
            Table orders = new DBInfoService().Get().Cast<Table>().Single(t => string.Equals(t.TableName, "TOrders", StringComparison.OrdinalIgnoreCase));
            // Columns come back in the order the table defines them.
            Assert.Equal(new[] { "OrderID", "CustomerID", "Amount", "Qty", "Price", "OrderDate" }, orders.Columns.Cast<Column>().Select(c => c.Name));
            Assert.Equal("OrderID", orders.PrimaryKey[0].Name);
            Assert.Equal("TCustomers", orders.ForeignKey[0].RefTableName, ignoreCase: true);
            // A column's ID starts with its table's ID followed by a colon.
            Assert.True(orders.Columns[1].ID.ToString().StartsWith(orders.ID + ":"));
            // The prepared schema includes a Columns table, which holds at least the six columns
            // of TOrders.
            Assert.True(TableCollection.PrepareDBInfo().Tables["Columns"].Rows.Count >= 6);
        }
    }
}
