using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Ease.Core.Framework
{
    /// <summary>
    /// An ordered list of business objects, found by ID, by object or by position. It declares
    /// no indexer or Add of its own, so a subclass's typed ones are what XmlSerializer sees.
    /// </summary>
    [Serializable]
    public abstract class IndexedBusinessObjects : ICollection
    {
        private ArrayList _innerList = new ArrayList();

        protected ArrayList InnerList
        {
            get { return _innerList; }
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            _innerList.CopyTo(array, index);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return _innerList.SyncRoot; }
        }

        protected void AddItem(BusinessObject item)
        {
            _innerList.Add(item);
        }

        protected virtual void RemoveItem(BusinessObject item)
        {
            _innerList.Remove(item);
        }

        /// <summary>
        /// The first item with this ID, or null.
        /// </summary>
        protected BusinessObject GetItem(ID id)
        {
            int index = GetIndex(id);
            return index < 0 ? null : (BusinessObject)_innerList[index];
        }

        protected BusinessObject GetItem(BusinessObject item)
        {
            return GetItem(item.ID);
        }

        protected BusinessObject GetItem(int index)
        {
            return (BusinessObject)_innerList[index];
        }

        /// <summary>
        /// The position of the first item with this ID, or -1.
        /// </summary>
        protected int GetIndex(ID id)
        {
            for (int i = 0; i < _innerList.Count; i++)
            {
                if (((BusinessObject)_innerList[i]).ID == id)
                    return i;
            }
            return -1;
        }

        protected DataTable GetDataTable(string name, Type itemType)
        {
            return GetDataTable(name, itemType, false);
        }

        /// <summary>
        /// A table with a column per public readable property of itemType and a row per item.
        /// With simpleOnly, properties of other than simple types (numbers, text, dates, enums,
        /// IDs) are left out; otherwise they stand as objects. IDs and enums are shown as text.
        /// </summary>
        protected DataTable GetDataTable(string name, Type itemType, bool simpleOnly)
        {
            DataTable table = new DataTable(name);
            ArrayList properties = new ArrayList();
            foreach (PropertyInfo property in itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                Type type = property.PropertyType;
                if (type == typeof(ID) || type.IsEnum)
                    type = typeof(string);
                else if (!(type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)))
                {
                    if (simpleOnly)
                        continue;
                    type = typeof(object);
                }
                table.Columns.Add(property.Name, type);
                properties.Add(property);
            }
            foreach (object item in _innerList)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in properties)
                {
                    object value = property.GetValue(item, null);
                    row[property.Name] = value == null ? DBNull.Value : (value is ID || value is Enum ? value.ToString() : value);
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }

    /// <summary>
    /// The child rows of one business object. Removed items are remembered, so that a save of
    /// the parent can delete their rows.
    /// </summary>
    [Serializable]
    public abstract class IndexedChildCollection : IndexedBusinessObjects
    {
        private ArrayList _removedItems = new ArrayList();
        private BusinessObject _parent;

        internal BusinessObject Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        protected override void RemoveItem(BusinessObject item)
        {
            if (InnerList.Contains(item))
                _removedItems.Add(item);
            base.RemoveItem(item);
        }

        /// <summary>
        /// The removed items as an array of itemType, to be cast to that array type.
        /// </summary>
        protected Array GetRemovedItems(Type itemType)
        {
            return _removedItems.ToArray(itemType);
        }
    }
}
