/*
 * Holds ReportColumnDefinition items with typed access by position, ID, item or ColumnCode, plus
 * static loaders that fetch whole sets through ReportColumnDefinition.Service. Each loader first
 * checks a per-type cache keyed by the loader name and its argument, returning any hit without a
 * service call. Otherwise it stores the service result under that key, so later calls with the
 * same argument return the same collection instance. GetSearchString joins the readable filter
 * texts of the columns it is given into one summary line.
 */
namespace Ease.SearchTools.Objects {
    
    using System;
    using Ease.Core;
    using Ease.Core.Framework;
    
    
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// This is a BusinessObject-derived collection class.
    /// </summary>
    /// -----------------------------------------------------------------------------
    [Serializable]
    public class ReportColumnDefinitionCollection : IndexedBusinessObjects {
        
        //
        // Note: all methods of BusinessObjects can be used here as well
        //
        
        public ReportColumnDefinitionCollection()  {
            // A new collection starts with an empty inner list.
            this.InnerList.Clear();
        }
        
        public void Add(ReportColumnDefinition item)  {
            this.AddItem(item);
        }
        
        #region Business properties
        
        public ReportColumnDefinition this[ID id] {
            get {
                return (ReportColumnDefinition) GetItem(id);
            }
        }
        
        public ReportColumnDefinition this[ReportColumnDefinition item]  {
            get {
                return (ReportColumnDefinition) GetItem(item);;
            }
        }
        
        public ReportColumnDefinition this[int index] {
            get {
                // Reads InnerList directly by position, so an index outside the list throws
                // ArgumentOutOfRangeException.
                return ((ReportColumnDefinition)(this.InnerList[index]));
            }
        }
        
        public ReportColumnDefinition this[string code]  {
            get {
                // Linear scan by ColumnCode: with duplicate codes the first match wins, and null
                // is returned when no code matches.
                foreach (ReportColumnDefinition aColumn in this)  {
                    if (aColumn.ColumnCode == code) {
                        return aColumn;;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Same scan as the string indexer, but it reports only whether a match exists.
        /// </summary>
        public bool IsExist(string code) {
            foreach (ReportColumnDefinition aColumn in this)  {
                if (aColumn.ColumnCode == code) {
                    return true;
                }
            }
            return false;
        }
        
        public int GetItemIndex(ID id)  {
            return this.GetIndex(id);
        }
        
        public int GetItemIndex(ReportColumnDefinition item)  {
            // The item must be non-null, since its ID is read for the lookup.
            return this.GetIndex(item.ID);
        }
        
        #endregion

        #region Public methods
        public void Remove(ReportColumnDefinition item)  {
            this.RemoveItem(item);
        }
        
        public void Remove(string code)  {
            // Finds the item through the string indexer, so when no code matches, null is passed
            // to RemoveItem.
            this.RemoveItem(this[code]);
        }
        
        public string GetSearchString(ReportColumnDefinitionCollection srcs)  {
            string str = "Search Criteria:";
            int i = 0;
            
            // Works on the srcs argument, not on this collection, and skips columns whose search
            // text is empty.
            foreach (ReportColumnDefinition src in srcs)  {
                string strTmp =src.GenSearchString();
                if (strTmp.Length==0) continue;
                else i++;
                str+=strTmp + "; ";
            }
            // Drops the final "; ". Example: texts "Region:North" and "Qty: 5" give "Search
            // Criteria:Region:North; Qty: 5". With no non-empty texts the result is an empty
            // string, not the bare heading.
            str = (i>0 ? str.Substring(0, str.Length -2) : "");
            return str;
        }
        
        public System.Data.DataTable ColumnsList {
            get {
                // Builds a table named "Colums" from this collection through the base
                // GetDataTable, with ReportColumnDefinition as the item type.
                return GetDataTable("Colums", typeof(ReportColumnDefinition), true);
            }
        }
        
        #endregion
        
        #region Static methods
		
        public static ReportColumnDefinitionCollection Get()  {
            // The parameterless key "Get" caches the full list once for all callers.
            ReportColumnDefinitionCollection aColumnCollection = (ReportColumnDefinitionCollection) _cache["Get"];
            if (aColumnCollection != null) return aColumnCollection;
            
            try {
                aColumnCollection = ReportColumnDefinition.Service.Get();
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            _cache.Add(aColumnCollection, "Get");
            
            return aColumnCollection;
        }
        
        public static ReportColumnDefinitionCollection SearchRCD(string sSearchString)  {
            // Results are cached per search string, so repeating an identical search returns the
            // cached collection.
            ReportColumnDefinitionCollection aColumnCollection = (ReportColumnDefinitionCollection) _cache["SearchRCD", sSearchString];
            if (aColumnCollection != null) return aColumnCollection;
            
            try {
                aColumnCollection = ReportColumnDefinition.Service.SearchRCD(sSearchString);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            _cache.Add(aColumnCollection, "SearchRCD", sSearchString);
            
            return aColumnCollection;
        }
        
        public static ReportColumnDefinitionCollection Get(ID subGroupID)  {
            // The cache key "Get" plus the sub-group ID is kept apart from the parameterless "Get"
            // entry by the extra key part.
            ReportColumnDefinitionCollection aColumnCollection = (ReportColumnDefinitionCollection) _cache["Get", subGroupID];
            if (aColumnCollection != null) return aColumnCollection;
            
            try {
                aColumnCollection = ReportColumnDefinition.Service.GetBySubGroup(subGroupID);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            _cache.Add(aColumnCollection, "Get", subGroupID);
            
            return aColumnCollection;
        }
		
        public static ReportColumnDefinitionCollection GetByReport(ID reportID)  {
            // Results are cached per report ID under the key "GetByReport".
            ReportColumnDefinitionCollection aColumnCollection = (ReportColumnDefinitionCollection) _cache["GetByReport", reportID];
            if (aColumnCollection != null) return aColumnCollection;
            
            try {
                aColumnCollection = ReportColumnDefinition.Service.GetByReport(reportID);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            _cache.Add(aColumnCollection, "GetByReport", reportID);
            
            return aColumnCollection;
        }
		
        #endregion
		
        #region Private methods
		
        private static Cache _cache = new Cache(typeof(ReportColumnDefinitionCollection));
        
        #endregion
    }
}
