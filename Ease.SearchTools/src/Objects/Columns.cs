/*
 * Models database columns and keeps them in an indexed collection that can be searched by ID, by
 * position or by name ignoring case. The collection splits its columns into per-table views:
 * GetDBTables builds a Table for each run of columns sharing a TableID, and GetDBColumns,
 * GetPKDBColumns and GetFKDBColumns copy one contiguous run for a given table, cloning each
 * column. Display choices travel as strings. SetAttrubutes and GetColumnsName use comma-separated
 * names, and SetColumnAttrubutes and GetColumnAttrubutes use "id=sequence" pairs joined by
 * semicolons. Each getter writes text that its matching setter can read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
    [Serializable]
    public class Column : ChildBusinessObject
    {
        private string _name;
        private ID _tableID;
        private string _tableName;
        private string _type;
        private int _size;
        private bool _allowNull;
        private ID _refID;
        private ID _refTableID;
        private string _refTableName;
        private string _refColumnName;
        /// <summary>
        /// Whether the column is chosen for display; the attribute-string parsers set it and the
        /// two string builders read it.
        /// </summary>
        private bool _willDisplay;
        /// <summary>
        /// Display order, written and read through the "id=sequence" attribute text.
        /// </summary>
        private int _seqNo;

        /// <summary>
        /// DataType, the table ID and all reference fields stay null here; only the names, size and
        /// nullability get defaults.
        /// </summary>
        public Column()
        {
            _tableName = string.Empty;
            _name = string.Empty;
            _size = 0;
            _allowNull = false;
        }

        public Column(int id, string name)
        {
            _size = 0;
            _name = name;
            _allowNull = false;
            _tableName = string.Empty;
            // The ID is built from a fixed prefix, a colon and the given number, so an id of 5
            // gives the prefix followed by ":5".
            base.SetID(ID.FromString(string.Format("{0}:{1}", "0192834", id)));
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ID TableID
        {
            get { return _tableID; }
            set { _tableID = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string DataType
        {
            get { return _type; }
            set { _type = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool AllowNull
        {
            get { return _allowNull; }
            set { _allowNull = value; }
        }

        public ID RefID
        {
            get { return _refID; }
            set { _refID = value; }
        }

        public ID RefTableID
        {
            get { return _refTableID; }
            set { _refTableID = value; }
        }

        public string RefTableName
        {
            get { return _refTableName; }
            set { _refTableName = value; }
        }

        public string RefColumnName
        {
            get { return _refColumnName; }
            set { _refColumnName = value; }
        }

        /// <summary>
        /// WillDisplay and SequenceNo are the only properties whose setters mark the object
        /// modified; changing any other property does not.
        /// </summary>
        public bool WillDisplay
        {
            get { return _willDisplay; }
            set 
            { 
                _willDisplay = value; 

                base.SetObjectStateModified();
            }
        }

        public int SequenceNo
        {
            get { return _seqNo; }
            set { _seqNo = value; base.SetObjectStateModified(); }
        }

        // clone this
        public Column CloneColumn()
        {
            // Returns a typed result of the base Clone; GetDBColumns and the key builders add
            // these results rather than the columns themselves.
            return (Column)this.Clone();
        }
    }

    [Serializable]
    public class ColumnCollection : IndexedChildCollection
    {
        public ColumnCollection()
        {
            InnerList.Clear();
        }

        public void Add(Column item)
        {
            base.AddItem(item);
        }

        public new Column this[ID id]
        {
            get
            {
                return (Column)base.GetItem(id);
            }
        }

        public Column this[Column item]
        {
            get
            {
                return (Column)base.GetItem(item);
            }
        }

        public Column this[string columnName]
        {
            get
            {
                // Compares lower-cased names and returns the first match, or null when none
                // matches; a null columnName, or a column with a null Name, throws.
                for (int i = 0; i < Count; i++)
                    if (columnName.ToLower().Equals(this[i].Name.ToLower()))
                        return this[i];

                return null;
            }
        }

        public new Column this[int index]
        {
            get
            {
                return (Column)InnerList[index];
            }
        }

        public int GetItemIndex(ID id)
        {
            return base.GetIndex(id);
        }

        public int GetItemIndex(Column item)
        {
            return base.GetIndex(item.ID);
        }

        public int GetItemIndex(string columnName)
        {
            // Uses the same case-insensitive match as the name indexer and returns -1 when no
            // column has the name.
            for (int i = 0; i < Count; i++)
                if (this[i].Name.ToLower().Equals(columnName.ToLower()))
                    return i;

            return -1;
        }

        public void Remove(Column item)
        {
            base.RemoveItem(item);
        }

        // from this get all tables
        public TableCollection GetDBTables()
        {
            // Starts a new Table whenever a column's TableID differs from the previous column's,
            // so columns are expected to be grouped by table: TableIDs A, A, B, A give tables A,
            // B, A.
            ID tableID = null;
            TableCollection tables = new TableCollection();

            foreach (Column column in this)
            {
                if (tableID != column.TableID)
                {
                   string tableName = column.TableName;
                   Table table = new Table(column.TableID, column.TableName);
                   tables.Add(table);
                   tableID = column.TableID;
                }
            }

            return tables;
        }

        // from this get all column of given table, and build up nw collection
        public ColumnCollection GetDBColumns(string tableID)
        {
            // Copies only the first contiguous run of columns whose TableID text equals tableID
            // ignoring case, and stops at the first non-matching column after that run. With
            // TableIDs A, A, B, A and tableID "a", the result holds clones of the first two
            // columns.
            bool startColumCopy = false;
            bool copiedColumns = false;
            ColumnCollection columns = new ColumnCollection();

            foreach (Column column in this)
            {
                if (column.TableID.ToString().ToLower() == tableID.ToLower() && !copiedColumns)
                {
                    startColumCopy = true;

                    Column clone = column.CloneColumn();
                    columns.Add(clone);
                }
                else if (startColumCopy)
                {
                    copiedColumns = true;
                    break;
                }
            }

            return columns;
        }

        // from this get all primary key column of given table, and build up primary key collection
        public ColumnCollection GetPKDBColumns(string tableID, ColumnCollection colList)
        {
            // Selects the first contiguous run of columns whose own ID text starts with tableID,
            // ignoring case. Each one is cloned from colList under the same ID, so colList needs
            // an entry for every matching ID.
            bool startColumCopy = false;
            bool copiedColumns = false;
            ColumnCollection columns = new ColumnCollection();

            foreach (Column column in this)
            {
                if (column.ID.ToString().ToLower().StartsWith(tableID.ToLower()) && !copiedColumns)
                {
                    startColumCopy = true;

                    Column clone = colList[column.ID].CloneColumn();
                    columns.Add(clone);
                }
                else if (startColumCopy)
                {
                    copiedColumns = true;
                    break;
                }
            }

            return columns;
        }

        // from this get all foreign key column of given table, and build up foreign key collection
        public ColumnCollection GetFKDBColumns(string tableID, ColumnCollection colList)
        {
            // Uses the same selection as GetPKDBColumns: the first contiguous run whose ID text
            // starts with tableID, with each copy taken from colList by ID.
            bool startColumCopy = false;
            bool copiedColumns = false;
            ColumnCollection columns = new ColumnCollection();

            foreach (Column column in this)
            {
                if (column.ID.ToString().ToLower().StartsWith(tableID.ToLower()) && !copiedColumns)
                {
                    startColumCopy = true;

                    Column clone = colList[column.ID].CloneColumn();
                    columns.Add(clone);
                }
                else if (startColumCopy)
                {
                    copiedColumns = true;
                    break;
                }
            }

            return columns;
        }


        // sets columns
        public void SetAttrubutes(string columnsName)
        {
            // Splits the names on commas and trims each one, so "Name, Size" turns on the Name and
            // Size columns. Names without a column are skipped, and columns not listed keep their
            // current WillDisplay value.
            string[] columns = columnsName.Split(',');

            if (columns == null || columns.Length == 0) return;

            foreach (string columnName in columns)
            {
                Column column = this[columnName.Trim()];
                
                // Turn on all the columns found in the attribute column list unless
                // the object does not exist in the column list
                if (column != null)
                    column.WillDisplay = true;
            }
        }

        // sets column attribute
        public void SetColumnAttrubutes(string attributes)
        {
            // Expects "id=seq" entries separated by semicolons. An entry without exactly one "="
            // is skipped; a found column is shown and given the sequence, and a non-numeric
            // sequence makes Int32.Parse throw.
            string[] columnAttrs = attributes.Split(';');

            if (columnAttrs == null || columnAttrs.Length == 0) return;

            foreach (string attr in columnAttrs)
            {
                string[] cols = attr.Split('=');

                if (cols == null || cols.Length != 2)
                    continue;

                Column column = this[ID.FromString(cols[0])];

                if (column != null)
                {
                    column.WillDisplay = true;
                    column.SequenceNo = Int32.Parse(cols[1]);
                }
            }
        }

        // return column name
        public string GetColumnsName()
        {
            // Joins the names of displayed columns with ", " and removes the trailing separator,
            // so displayed Name and Size give "Name, Size", and no displayed columns give an empty
            // string.
            StringBuilder buff = new StringBuilder();

            foreach (Column col in this)
            {
                if (!col.WillDisplay)
                    continue;

                string colStr = string.Format("{0}, ", col.Name);
                buff.Append(colStr);
            }

            if (buff.Length > 0)
                buff.Remove(buff.Length - 2, 2);

            return buff.ToString();
        }

        // return column attribyte
        public string GetColumnAttrubutes()
        {
            // Writes "id=seq" for each displayed column and drops the last semicolon; two columns
            // with sequences 1 and 2 give "X=1;Y=2", where X and Y are their IDs.
            StringBuilder buff = new StringBuilder();

            foreach (Column col in this)
            {
                if (!col.WillDisplay)
                    continue;

                string colStr = string.Format("{0}={1};", col.ID.ToString(), col.SequenceNo);
                buff.Append(colStr);
            }

            if (buff.Length > 0)
                buff.Remove(buff.Length - 1, 1);

            return buff.ToString();
        }



        #region Column Data Handler
        #region public methods

        // Columns
        public DataTable Columns()
        {
            // Both overloads hand the collection to the base GetDataTable with typeof(Column); the
            // first names the table "Columns" and the second uses the caller's name.
            return GetDataTable("Columns", typeof(Column), true);
        }
        public DataTable Columns(string tableName)
        {
            return GetDataTable(tableName, typeof(Column), true);
        }
        #endregion
        #endregion


        private static Cache _cache = new Cache(typeof(ColumnCollection));
    }

}
