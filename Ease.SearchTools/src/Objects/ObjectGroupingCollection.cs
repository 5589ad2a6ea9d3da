/*
 * Holds ObjectGrouping items in an IndexedBusinessObjects list that can be read by ID, by item or
 * by position. The static Get returns the collection cached under the key "Get" when there is one.
 * Otherwise it loads the collection through ObjectGrouping.Service, caches it under that key and
 * returns it, rethrowing a ServiceException as a new one with the same message.
 */
namespace Ease.SearchTools.Objects
{
    using System;
    using Ease.Core.Framework;

    [Serializable]
    public class ObjectGroupingCollection : IndexedBusinessObjects
    {
        private static Cache _cache = new Cache(typeof(ObjectGroupingCollection));
        
        public ObjectGroupingCollection()
        {
            this.InnerList.Clear();
        }

        public void Add(ObjectGrouping item)
        {
            this.AddItem(item);
        }

        public ObjectGrouping this[ID id]
        {
            get { return (ObjectGrouping)this.GetItem(id); }
        }
        
        public ObjectGrouping this[ObjectGrouping item]
        {
            get { return (ObjectGrouping)this.GetItem(item); }
        }

        public ObjectGrouping this[int index]
        {
            // Reads by position only, so the index must be between 0 and Count - 1.
            get { return (ObjectGrouping)this.InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return this.GetIndex(id);
        }

        public int GetItemIndex(ObjectGrouping item)
        {
            // A null item throws NullReferenceException when its ID is read.
            return this.GetIndex(item.ID);
        }

        public void Remove(ObjectGrouping item)
        {
            this.RemoveItem(item);
        }

        public static ObjectGroupingCollection Get()
        {
            ObjectGroupingCollection value = (ObjectGroupingCollection)_cache["Get"];

            if (value != null)
                return value;
            
            try
            {
                value = ObjectGrouping.Service.Get();
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
            
            _cache.Add(value, "Get");
            
            return value;
        }

    }
}
