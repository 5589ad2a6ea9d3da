/*
 * A typed collection of report columns built on IndexedBusinessObjects. The XmlInclude attributes
 * name each column subclass so that XML serialization can write and read them through the base
 * type. Members give typed access by ID, item or position, plus lookup and removal by name or ID
 * and ID assignment through the column-definition service. Contains and GetItem compare names
 * exactly, while RemoveColumn compares trimmed names.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

using Ease.Core;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    [XmlInclude(typeof (Ease.SearchTools.RDLCObjects.JoinedRDLReportColumn))]
    [XmlInclude(typeof (Ease.SearchTools.RDLCObjects.MonoRDLReportColumn))]
    [XmlInclude(typeof (Ease.SearchTools.RDLCObjects.ComplexRDLReportColumn))]
    [XmlInclude(typeof(MatrixGroupTypeRowColumn))]
    [XmlInclude(typeof(TableGroupTypeColumn))]
    [XmlInclude(typeof (Ease.SearchTools.RDLCObjects.RDLReportColumn))]
    [Serializable]
    public class RDLReportColumnCollection : IndexedBusinessObjects
    {
        private static Cache _cache  = new Cache(typeof(RDLReportColumnCollection));
		
        /// <summary>
        /// 
        /// </summary>
        public RDLReportColumnCollection() : base() 
        {
            // Clears the inner list right after the base constructor runs, so a new collection
            // starts with no items.
            this.InnerList.Clear();
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void InsertAt(int index, RDLReportColumn item)
        {
            // Writes straight to InnerList at the given position instead of going through AddItem,
            // which Add uses.
            this.InnerList.Insert(index, item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Add(RDLReportColumn item)
        {
            // Appends through the base AddItem.
            base.AddItem(item);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public new RDLReportColumn this[ID id] 
        { 
            get 
            { 
                // Looks the column up by ID in the base and casts the result to RDLReportColumn.
                return (RDLReportColumn)base.GetItem(id); 
            } 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new RDLReportColumn this[RDLReportColumn item] 
        { 
            get 
            { 
                return (RDLReportColumn)base.GetItem(item); 
            } 
        }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="index"></param>
      /// <returns></returns>
      public new RDLReportColumn this[int index]
      {
          get
          {
              // Positional access reads InnerList directly and casts the item.
              return (RDLReportColumn)this.InnerList[index];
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
        public int GetItemIndex(RDLReportColumn item) 
        { 
            // Looks the index up by the item's ID, so a null item throws.
            return base.GetIndex(item.ID); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        public void Remove(RDLReportColumn item) 
        {
            // Removes through the base RemoveItem.
            base.RemoveItem(item); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="mrdlc"></param>
        /// <param name="rcs"></param>
        public void RemoveColumn(Ease.SearchTools.RDLCObjects.MonoRDLReportColumn mrdlc, Ease.SearchTools.RDLCObjects.RDLReportColumnCollection rcs)
        {
            // Works on the rcs argument, not on this collection. Names are trimmed before
            // comparing, so "Amount " matches " Amount".
            foreach(Ease.SearchTools.RDLCObjects.RDLReportColumn rc in rcs)
            {
                if (mrdlc.ColumnName.Trim() == rc.ColumnName.Trim())
                {
                    rcs.Remove(rc);
                    // Returning right after the removal ends the enumeration before it continues
                    // over the changed collection, so only the first match is removed.
                    return;
                }
            }

        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="rcID"></param>
        public void Remove(ID rcID)
        {
            // The first item with a matching ID is removed and later duplicates stay.
            foreach(RDLReportColumn rc in this)
            {
                if (rc.ID == rcID)
                {
                    base.RemoveItem(rc);
                    // Stops here, so the loop does not go on after the collection has changed.
                    return;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public void SetIDOfAllItem() 
        { 
            // Passes the whole collection to the service returned by RDLReportColumn.Service,
            // which assigns the item IDs.
            RDLReportColumn.Service.SetIDOfAllItem(this); 
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Contains(string name)
        {
            foreach(RDLReportColumn c in this)
            {
                // Exact, case-sensitive match, so "amount" does not find "Amount"; a column with a
                // null name throws here.
                if (c.ColumnName.Equals(name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public  RDLReportColumn GetItem(string name)
        {
            foreach(RDLReportColumn c in this)
            {
                if (c.ColumnName.Equals(name))
                    return c;
            }
            // No column with that exact name exists, so callers must check for null.
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        public DataTable ColumnsList 
        { 
            get 
            { 
                // Builds the table through the base helper, named "RDLReportColumns" and typed by
                // RDLReportColumn.
                return base.GetDataTable("RDLReportColumns", typeof(RDLReportColumn), true) ; 
            } 
        }
    }//end of RDLReportColumnCollection class
}//end of Ease.SearchTools.RDLCObjects
