/*
 * Reads one row per column of every base table in the schema that DATABASE() names, in table then
 * column order. Rows are grouped into Table objects as they stream in, and each Column object is
 * added both to its table and to the collection-wide lists. PrepareDBInfo runs the same read and
 * puts the results into a DataSet.
 */
using System;
using System.Data;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.DBObjects
{
    /// <summary>
    /// The tables of the connected database, read from information_schema. A table's ID is its
    /// position in name order, four digits wide so that no table's ID begins another's; a
    /// column's ID is its table's ID, ':' and its position in the table.
    /// </summary>
    public class DBInfoService : IDBInfoService
    {
        /// <summary>
        /// MAX in each subquery folds the key-usage rows into one value, so each column still
        /// yields exactly one row. PK is non-null only for a column in the constraint named
        /// PRIMARY. RefTable and RefColumn are non-null only when some key on the column references
        /// another table.
        /// </summary>
        private const string ColumnsSql =
            "SELECT c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.IS_NULLABLE, c.ORDINAL_POSITION, " +
            "(SELECT MAX(k.CONSTRAINT_NAME) FROM information_schema.KEY_COLUMN_USAGE k WHERE k.TABLE_SCHEMA = c.TABLE_SCHEMA AND k.TABLE_NAME = c.TABLE_NAME AND k.COLUMN_NAME = c.COLUMN_NAME AND k.CONSTRAINT_NAME = 'PRIMARY') AS PK, " +
            "(SELECT MAX(k.REFERENCED_TABLE_NAME) FROM information_schema.KEY_COLUMN_USAGE k WHERE k.TABLE_SCHEMA = c.TABLE_SCHEMA AND k.TABLE_NAME = c.TABLE_NAME AND k.COLUMN_NAME = c.COLUMN_NAME) AS RefTable, " +
            "(SELECT MAX(k.REFERENCED_COLUMN_NAME) FROM information_schema.KEY_COLUMN_USAGE k WHERE k.TABLE_SCHEMA = c.TABLE_SCHEMA AND k.TABLE_NAME = c.TABLE_NAME AND k.COLUMN_NAME = c.COLUMN_NAME) AS RefColumn " +
            "FROM information_schema.COLUMNS c JOIN information_schema.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME " +
            "WHERE c.TABLE_SCHEMA = DATABASE() AND t.TABLE_TYPE = 'BASE TABLE' ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION";

        /// <summary>
        /// Every table with its columns, primary-key and foreign-key columns; the collection
        /// also holds all columns, key columns and foreign-key columns of every table.
        /// </summary>
        public TableCollection Get()
        {
            TableCollection tables = new TableCollection();
            tables.Columns = new ColumnCollection();
            tables.PrimaryKey = new ColumnCollection();
            tables.ForeignKey = new ColumnCollection();
            Table table = null;
            foreach (DataRow row in DataAccessHelper.GetDataTable(ColumnsSql).Rows)
            {
                string tableName = row["TABLE_NAME"].ToString();
                // A new table starts whenever the name changes. This is correct only because the
                // query orders by TABLE_NAME, which keeps each table's rows together.
                if (table == null || table.TableName != tableName)
                {
                    // The count is taken before the add, so the third table gets "0003".
                    table = new Table(ID.FromString((tables.Count + 1).ToString("0000")), tableName);
                    table.Columns = new ColumnCollection();
                    table.PrimaryKey = new ColumnCollection();
                    table.ForeignKey = new ColumnCollection();
                    tables.Add(table);
                }
                Column column = new Column();
                // For example, a column at position 5 of table "0003" gets ID "0003:5".
                column.SetID(ID.FromString(table.ID + ":" + row["ORDINAL_POSITION"]));
                column.Name = row["COLUMN_NAME"].ToString();
                column.TableID = table.ID;
                column.TableName = tableName;
                column.DataType = row["DATA_TYPE"].ToString();
                // Non-character types give DBNull and so a size of 0. Lengths above int.MaxValue
                // are clamped, so 4294967295 becomes 2147483647.
                column.Size = row["CHARACTER_MAXIMUM_LENGTH"] == DBNull.Value ? 0 : (int)Math.Min(int.MaxValue, Convert.ToInt64(row["CHARACTER_MAXIMUM_LENGTH"]));
                // Only the exact text "YES" counts as nullable.
                column.AllowNull = row["IS_NULLABLE"].ToString() == "YES";
                column.SequenceNo = Convert.ToInt32(row["ORDINAL_POSITION"]);
                table.Columns.Add(column);
                // The same Column instance goes into both lists, so a change to it shows up in
                // both.
                tables.Columns.Add(column);
                if (row["PK"] != DBNull.Value)
                {
                    table.PrimaryKey.Add(column);
                    tables.PrimaryKey.Add(column);
                }
                if (row["RefTable"] != DBNull.Value)
                {
                    // RefColumn is read whenever RefTable is present, since both come from
                    // matching key-usage rows.
                    column.RefTableName = row["RefTable"].ToString();
                    column.RefColumnName = row["RefColumn"].ToString();
                    table.ForeignKey.Add(column);
                    tables.ForeignKey.Add(column);
                }
            }
            return tables;
        }

        /// <summary>
        /// The tables ("Tables") and all their columns ("Columns").
        /// </summary>
        public DataSet PrepareDBInfo()
        {
            // Runs the full schema query again on every call.
            TableCollection tables = Get();
            DataSet dataSet = new DataSet("DBInfo");
            // DataSet.Tables.Add throws if a table of the same name is already in the set or if
            // the table already belongs to another DataSet.
            dataSet.Tables.Add(tables.Tables);
            dataSet.Tables.Add(tables.Columns.Columns());
            return dataSet;
        }
    }
}
