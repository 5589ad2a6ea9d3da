/*
 * Gives typed access to the framework's indexed child collection for PickerDependancy records. Add
 * and Remove pass straight to AddItem and RemoveItem, and the indexers cast items fetched by
 * position or by ID. RemovedItems returns the items the base collection has recorded as removed.
 * ReportColumnDefinition.Dependancys creates this collection and sets its parent.
 */
namespace Ease.SearchTools.Objects {
    
    using System;
    using Ease.Core;
    using Ease.Core.Framework;
    
    
    /// <summary>
    /// This is a BusinessObject-derived collection class.
    /// </summary>
    [Serializable()]
    public class PickerDependancys : IndexedChildCollection {
        
        //
        // Note: all methods of BusinessObjects can be used here as well
        //
        #region Public methods
        
        public void Add(PickerDependancy item)  {
            this.AddItem(item);
        }
        
        public void Remove(PickerDependancy item)  {
            this.RemoveItem(item);
        }
        
        public PickerDependancy this[int i]  {
            get {
                return (PickerDependancy)GetItem(i);
            }
        }
        
        public PickerDependancy this[ID id] {
            get {
                return ((PickerDependancy)(GetItem(id)));
            }
        }

        /// <summary>
        /// Maps an ID to its position through the base GetIndex.
        /// </summary>
        public int GetItemIndex(ID id)  {
            return this.GetIndex(id);
        }
        
        public PickerDependancy[] RemovedItems {
            get {
                // The cast to PickerDependancy[] relies on GetRemovedItems building an array of
                // the element type passed in, so the two types must stay the same.
                return (PickerDependancy[]) this.GetRemovedItems(typeof(PickerDependancy));
            }
        }
        
        public PickerDependancys()
        {}
        #endregion
        
        #region Private methods
        private static Cache _cache = new Cache(typeof(PickerDependancys));
        #endregion
        
    }
}
