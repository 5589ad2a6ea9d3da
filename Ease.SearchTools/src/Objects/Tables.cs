/*
 * Describes database tables and their column sets, reading the metadata through an IDBInfoService
 * from the local factory. Table holds a name plus collections for all columns, primary-key columns
 * and foreign-key columns, and TableCollection carries the same three collections at the
 * collection level. TableCollection's static Get and PrepareDBInfo call the service on a cache
 * miss and otherwise answer from a static cache.
 */
using System;
using System.Data;

using Ease.Core.Framework;


namespace Ease.SearchTools.Objects
{
    [Serializable]
    public class Table : BusinessObject
    {
        private string _tableName;
        private ColumnCollection _columns;
        private ColumnCollection _primaryKey;
        private ColumnCollection _foreignKey;

        /// <summary>
        /// Columns is left null as well, along with the two key collections.
        /// </summary>
        public Table()
        {
            _foreignKey = null;
            _primaryKey = null;
            _tableName = string.Empty;
        }

        /// <summary>
        /// Assigns the base _id field directly and leaves all three column collections null;
        /// ColumnCollection.GetDBTables builds tables this way, so the tables it makes carry only
        /// an ID and a name.
        /// </summary>
        public Table(ID id, string name)
        {
            _id = id;
            _tableName = name;
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public ColumnCollection Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public ColumnCollection PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }

        public ColumnCollection ForeignKey
        {
            get { return _foreignKey; }
            set { _foreignKey = value; }
        }

        /// <summary>
        /// Internal so that TableCollection can reach it; each access asks the factory for the
        /// service.
        /// </summary>
        internal static IDBInfoService Service
        {
            get { return (IDBInfoService)LocalFactory.Facory.CreateService(typeof(IDBInfoService)); }
        }
    }

    [Serializable]
    public class TableCollection : IndexedBusinessObjects
    {
        private ColumnCollection _columns;
        private ColumnCollection _primaryKey;
        private ColumnCollection _foreignKey;

        public TableCollection()
        {
            InnerList.Clear();
        }

        public void Add(Table item)
        {
            base.AddItem(item);
        }

        public new Table this[ID id]
        {
            get { return (Table)base.GetItem(id); }
        }

        public Table this[Table item]
        {
            get { return (Table)base.GetItem(item); }
        }

        public Table this[string tableName]
        {
            get
            {
                // Matches TableName ignoring case and returns the first hit or null;
                // GetItemIndex(string) uses the same match and returns -1 on a miss.
                for (int i = 0; i < Count; i++)
                    if (this[i].TableName.ToLower().Equals(tableName.ToLower()))
                        return this[i];

                return null;
            }
        }

        public new Table this[int index]
        {
            get { return (Table)InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return base.GetIndex(id);
        }

        public int GetItemIndex(string tableName)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].TableName.ToLower().Equals(tableName.ToLower()))
                    return i;

            return -1;
        }

        public int GetItemIndex(Table item)
        {
            return base.GetIndex(item.ID);
        }

        public void Remove(Table item)
        {
            base.RemoveItem(item);
        }

        public DataTable Tables
        {
            get
            {
                // Hands the collection to the base GetDataTable under the name "Tables".
                return GetDataTable("Tables", typeof(Table));
            }
        }

        /// <summary>
        /// These three properties only hold values; nothing in this collection fills or reads them.
        /// </summary>
        public ColumnCollection Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public ColumnCollection PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }

        public ColumnCollection ForeignKey
        {
            get { return _foreignKey; }
            set { _foreignKey = value; }
        }



        #region DBInfo Data Handler
        #region public methods

        // GetTables
        public static TableCollection Get()
        {
            // Returns the cached list when one is present; otherwise it fetches from the service,
            // caches the result under "Get" and returns it, rewrapping service errors with the
            // same message.
            TableCollection tables = (TableCollection)_cache["Get"];
            if (tables != null)
                return tables;

            try
            {
                tables = Table.Service.Get();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(tables, "Get");

            return tables;
        }


        public static DataSet PrepareDBInfo()
        {
            // Caches the DataSet under its own key in the same static cache as Get, so later calls
            // return the stored DataSet while the entry remains.
            DataSet dataSet = (DataSet)_cache["PrepareDBInfo"];
            if (dataSet != null)
                return dataSet;

            try
            {
                dataSet = Table.Service.PrepareDBInfo();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(dataSet, "PrepareDBInfo");

            return dataSet;
        }
        #endregion
        #endregion

        private static Cache _cache = new Cache(typeof(TableCollection));
    }
}
