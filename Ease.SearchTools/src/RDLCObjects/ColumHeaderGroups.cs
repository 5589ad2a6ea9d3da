using System.Data;

using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;
using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class ColumHeaderGroups: IndexedBusinessObjects
    {
        /// <summary>
        /// 
        /// </summary>
        public ColumHeaderGroups() : base() { }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void InsertAt(int index, ColumHeaderGroup item)
        {
            // Inserts straight into InnerList and bypasses AddItem, as in the other collections.
            this.InnerList.Insert(index, item);
        }//end of InsertAt
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Add(ColumHeaderGroup item)
        {
            base.AddItem(item);
        }//end of Add method

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public new ColumHeaderGroup this[ID id] 
        { 
            get 
            { 
                return (ColumHeaderGroup)base.GetItem(id); 
            } 
        }//end of new item property
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new ColumHeaderGroup this[ColumHeaderGroup item] 
        { 
            get 
            { 
                return (ColumHeaderGroup)base.GetItem(item); 
            } 
        }//end of new item property
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new ColumHeaderGroup this[int index]
        {
            get
            {
                return (ColumHeaderGroup)this.InnerList[index];
            }
        }//end of new item property
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetItemIndex(ID id) 
        { 
            return base.GetIndex(id); 
        }//end of GetItemIndex method
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int GetItemIndex(ColumHeaderGroup item) 
        { 
            return base.GetIndex(item.ID); 
        }//end of GetItemIndex method
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Remove(ColumHeaderGroup item) 
        {
            base.RemoveItem(item); 
        }//end of Remove method
        /// <summary>
        /// 
        /// </summary>
        /// <param name="rcID"></param>
        public void Remove(ID rcID)
        {
            // Only the first group with a matching ID is removed.
            foreach(ColumHeaderGroup rc in this)
            {
                if (rc.ID == rcID)
                {
                    base.RemoveItem(rc);
                    return;
                }
            }
        }//end of Remove method
        /// <summary>
        /// 
        /// </summary>
        public void SetIDOfAllItem() 
        {
            // ID assignment is handed to the service obtained from the local factory.
            ColumHeaderGroup.Service.SetIDOfAllItem(this); 
        }//end of SetIDOfAllItem method

        /// <summary>
        /// 
        /// </summary>
        public DataTable ColumnsList 
        { 
            get 
            { 
                // The table is built from the ColumHeaderGroup type and named "ColumHeaderGroups".
                return base.GetDataTable("ColumHeaderGroups", typeof(ColumHeaderGroup), true) ; 
            } 
        }//end of ColumnsList property
    }//end of ColumHeaderGroups class
}//end of Ease.SearchTools.RDLCObjects
