/*
 * Indexed collection of ChartGroup, read by ID through the base class, by item, or by position in
 * the inner list; Add and Remove delegate to the base AddItem and RemoveItem.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    public class ChartGroups : IndexedBusinessObjects
    {
        public ChartGroups()
        {
            this.InnerList.Clear();
        }

        public void Add(ChartGroup item)
        {
            this.AddItem(item);
        }

        public ChartGroup this[ID id]
        {
            get { return (ChartGroup)this.GetItem(id); }
        }

        public ChartGroup this[ChartGroup item]
        {
            get { return (ChartGroup)this.GetItem(item); }
        }

        public ChartGroup this[int index]
        {
            // Position-based read; the index must lie between 0 and Count - 1.
            get { return (ChartGroup)this.InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return this.GetIndex(id);
        }

        public int GetItemIndex(ChartGroup item)
        {
            return this.GetIndex(item.ID);
        }

        public void Remove(ChartGroup item)
        {
            this.RemoveItem(item);
        }
    }
}
