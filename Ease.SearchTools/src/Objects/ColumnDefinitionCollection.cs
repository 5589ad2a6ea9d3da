/*
 * Holds ColumnDefinition items in an IndexedBusinessObjects list that can be read by ID, by item
 * or by position, and loads whole sets through three static Get overloads. Each overload reads a
 * cache shared by the type under the key "Get" plus its own arguments and returns a non-null hit
 * directly. On a miss it asks ColumnDefinition.Service, then stores the result under the same key.
 * A ServiceException from the service is rethrown as a new ServiceException with the same message,
 * with the caught exception passed to its constructor.
 */
namespace Ease.SearchTools.Objects
{
	using System;
	using Ease.Core;
	using Ease.Core.Framework;
	
	[Serializable]
    public class ColumnDefinitionCollection : IndexedBusinessObjects
    {
        public ColumnDefinitionCollection()
        {
            // Clears the inherited list so the new collection starts with no items before any Add.
            this.InnerList.Clear();
        }

        public void Add(ColumnDefinition item)
        {
            this.AddItem(item);
        }

        public ColumnDefinition this[ID id]
        {
            get { return (ColumnDefinition)this.GetItem(id); }
        }
        
        public ColumnDefinition this[ColumnDefinition item]
        {
            get { return (ColumnDefinition)this.GetItem(item); }
        }

        /// <summary>
        /// Reads InnerList by position with no ID lookup, so the index must lie between 0 and Count
        /// - 1.
        /// </summary>
        public ColumnDefinition this[int index]
        {
            get { return (ColumnDefinition)this.InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return this.GetIndex(id);
        }

        /// <summary>
        /// Reads item.ID, so a null item throws NullReferenceException before any lookup.
        /// </summary>
        public int GetItemIndex(ColumnDefinition item)
        {
            return this.GetIndex(item.ID);
        }

        public void Remove(ColumnDefinition item)
        {
            this.RemoveItem(item);
        }

        /// <summary>
        /// One cache for the whole type, used by all three Get overloads, each under its own key
        /// built from "Get" and its arguments.
        /// </summary>
        private static Ease.Core.Framework.Cache _cache = new Ease.Core.Framework.Cache(typeof(ColumnDefinitionCollection));
        
        public static ColumnDefinitionCollection Get()
        {
            ColumnDefinitionCollection value = (ColumnDefinitionCollection)_cache["Get"];
            
            if (value != null)
                return value;
            
            try
            {
                value = ColumnDefinition.Service.Get();
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            // Stored only after the service call returns, so a failing call leaves nothing in the
            // cache.
            _cache.Add(value, "Get");
            
            return value;
        }
        
        public static ColumnDefinitionCollection Get(ColumnTypeEnum columnType)
        {
            // Keyed by "Get" plus the column type, so each ColumnTypeEnum value gets its own entry
            // apart from the unfiltered Get().
            ColumnDefinitionCollection value = (ColumnDefinitionCollection)_cache["Get",columnType];
            
            if (value != null)
                return value;
            
            try
            {
                value = ColumnDefinition.Service.Get(columnType);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(value, "Get", columnType);
            
            return value;
        }

        /// <summary>
        /// columnsType is a params array, so callers may list any number of column types, or none;
        /// the array itself is one part of the cache key alongside searchGroup and groupID.
        /// </summary>
        public static ColumnDefinitionCollection Get(bool searchGroup, ID groupID, params ColumnTypeEnum[] columnsType)
        {
            ColumnDefinitionCollection value = (ColumnDefinitionCollection)_cache["Get", searchGroup, groupID, columnsType];
            
            if (value != null)
                return value;
            
            try
            {
                value = ColumnDefinition.Service.Get(searchGroup, groupID, columnsType);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(value, "Get", searchGroup, groupID, columnsType);
            
            return value;
        }
    }
}
