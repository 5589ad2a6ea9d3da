/*
 * Indexed collection of RDLChart, read by ID through the base class, by item, or by position in
 * the inner list; Add and Remove delegate to the base AddItem and RemoveItem.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    public class RDLCharts : IndexedBusinessObjects
    {
        public RDLCharts()
        {
            this.InnerList.Clear();
        }

        public void Add(RDLChart item)
        {
            this.AddItem(item);
        }

        public RDLChart this[ID id]
        {
            get { return (RDLChart)this.GetItem(id); }
        }

        public RDLChart this[RDLChart item]
        {
            get { return (RDLChart)this.GetItem(item); }
        }

        public RDLChart this[int index]
        {
            // Position-based read; the index must lie between 0 and Count - 1.
            get { return (RDLChart)this.InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return this.GetIndex(id);
        }

        public int GetItemIndex(RDLChart item)
        {
            return this.GetIndex(item.ID);
        }

        public void Remove(RDLChart item)
        {
            this.RemoveItem(item);
        }
    }
}
