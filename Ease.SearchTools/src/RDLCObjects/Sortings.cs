using System;
using System.Data;

using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    public class Sortings : IndexedBusinessObjects
    {
        private static Cache _cache  = new Cache(typeof(Sorting));
		
        /// <summary>
        /// 
        /// </summary>
        public Sortings() : base() 
        {
            // Starts from an empty inner list whatever the base constructor did.
            this.InnerList.Clear();
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void InsertAt(int index, Sorting item)
        {
            // Inserts straight into InnerList and bypasses AddItem.
            this.InnerList.Insert(index, item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Add(Sorting item)
        {
            // New sortings go through AddItem, unlike InsertAt.
            base.AddItem(item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public new Sorting this[ID id] 
        { 
            get 
            { 
                return (Sorting)base.GetItem(id); 
            } 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new Sorting this[Sorting item] 
        { 
            get 
            { 
                return (Sorting)base.GetItem(item); 
            } 
        }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="index"></param>
      /// <returns></returns>
      public new Sorting this[int index]
      {
          get
          {
              // A plain positional lookup; an index outside 0 to Count-1 throws.
              return (Sorting)this.InnerList[index];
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
        public int GetItemIndex(Sorting item) 
        { 
            // Looks the item up by its ID, so two instances that share an ID give the same index.
            return base.GetIndex(item.ID); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Remove(Sorting item) 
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
                // The DataTable columns come from the Sorting type.
                return base.GetDataTable("Colums", typeof(Sorting), true) ; 
            } 
        }
    }//end of Sortings class
}//end of Ease.SearchTools.RDLCObjects
