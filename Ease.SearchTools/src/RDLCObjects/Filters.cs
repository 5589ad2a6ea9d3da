using System;
using System.Data;

using System.Xml.Serialization;


using Ease.Core;
using Ease.Core.Framework;


namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    public class Filters : IndexedBusinessObjects
    {
        private static Cache _cache  = new Cache(typeof(Filter));
		
        /// <summary>
        /// 
        /// </summary>
        public Filters() : base() 
        {
            // Starts from an empty inner list whatever the base constructor did.
            this.InnerList.Clear();
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void InsertAt(int index, Filter item)
        {
            // Inserts straight into InnerList and bypasses AddItem.
            this.InnerList.Insert(index, item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Add(Filter item)
        {
            // New filters go through AddItem, unlike InsertAt.
            base.AddItem(item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public new Filter this[ID id] 
        { 
            get 
            { 
                return (Filter)base.GetItem(id); 
            } 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new Filter this[Filter item] 
        { 
            get 
            { 
                return (Filter)base.GetItem(item); 
            } 
        }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="index"></param>
      /// <returns></returns>
      public new Filter this[int index]
      {
          get
          {
              // A plain positional lookup; an index outside 0 to Count-1 throws.
              return (Filter)this.InnerList[index];
          }
      }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetItemIndex(ID id) 
        { 
            return base.GetIndex(id); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int GetItemIndex(Filter item) 
        { 
            // Looks the item up by its ID, so two instances that share an ID give the same index.
            return base.GetIndex(item.ID); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Remove(Filter item) 
        {
            // Removal goes through the base class.
            base.RemoveItem(item); 
        }

      /// <summary>
      /// 
      /// </summary>
        public DataTable ColumnsList 
        { 
            get 
            { 
                // The DataTable columns come from the Filter type.
                return base.GetDataTable("Colums", typeof(Filter), true) ; 
            } 
        }
    }//end of Filters class
}//end of Ease.SearchTools.RDLCObjects
