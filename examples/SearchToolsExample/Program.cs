using System;
using System.Data;
using Ease.Core.DataAccess;
using Ease.SearchTools.Objects;

namespace SearchToolsExample
{
    /// <summary>
    /// Describes two small tables to Ease.SearchTools, builds a joined, filtered search from the
    /// descriptions, runs it and prints its rows.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            CreateSampleData();

            ReportType group = new ReportType();
            group.GroupID = 1;
            group.Name = "Sales";
            group.Save();

            ReportColumnDefinition name = Define("Customers", "Name", "CustomerName", ColumnDataTypeEnum.String, "None");
            ReportColumnDefinition region = Define("Customers", "Region", "Region", ColumnDataTypeEnum.String, "None");
            ReportColumnDefinition amount = Define("Orders", "Amount", "TotalAmount", ColumnDataTypeEnum.Numeric, "SUM");
            name.ColumnOrderBy = OrderByEnum.Ascending;

            Relation relation = new Relation();
            relation.RelationName = "Customer orders";
            relation.MasterTableName = "Customers";
            relation.MasterColumn1Name = "CustomerID";
            relation.LinkTableName = "Orders";
            relation.LinkColumn1Name = "CustomerID";
            relation.Save();

            ReportColumnDefinitionCollection columns = new ReportColumnDefinitionCollection();
            columns.Add(name);
            columns.Add(amount);

            region.UsedAsSearch = true;
            region.Operator = "=";
            region.Values = "North";
            ReportColumnDefinitionCollection conditions = new ReportColumnDefinitionCollection();
            conditions.Add(region);

            string sql = Search.Get(columns, conditions);
            Console.WriteLine(sql);
            DataTable rows = Search.Get(sql);
            foreach (DataRow row in rows.Rows)
                Console.WriteLine("{0,-12} {1,10}", row["CustomerName"], row["TotalAmount"]);
            Console.WriteLine("Searched for: " + Search.GetSearchString(conditions));
        }

        static ReportColumnDefinition Define(string table, string column, string code, ColumnDataTypeEnum type, string aggregate)
        {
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
        /// The data the reports are about; a real installation has its own.
        /// </summary>
        static void CreateSampleData()
        {
            DataAccessHelper.ExecuteNonQuery("DROP TABLE IF EXISTS Orders, Customers");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE Customers (CustomerID INT PRIMARY KEY, Name VARCHAR(50), Region VARCHAR(20))");
            DataAccessHelper.ExecuteNonQuery("CREATE TABLE Orders (OrderID INT PRIMARY KEY, CustomerID INT, Amount DECIMAL(10,2), OrderDate DATE)");
            DataAccessHelper.ExecuteNonQuery("INSERT INTO Customers VALUES (1, 'Alder', 'North'), (2, 'Birch', 'South'), (3, 'Cedar', 'North')");
            DataAccessHelper.ExecuteNonQuery("INSERT INTO Orders VALUES (1, 1, 120.00, '2026-01-05'), (2, 1, 80.50, '2026-02-11'), (3, 2, 300.00, '2026-02-20'), (4, 3, 45.25, '2026-03-02')");
        }
    }
}
