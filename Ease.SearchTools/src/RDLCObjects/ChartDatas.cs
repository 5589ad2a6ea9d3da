/*
 * Indexed collection of ChartData, read by ID through the base class, by item, or by position in
 * the inner list; Add and Remove delegate to the base AddItem and RemoveItem.
 */
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    public class ChartDatas : IndexedBusinessObjects
    {
        public ChartDatas()
        {
            this.InnerList.Clear();
        }

        public void Add(ChartData item)
        {
            this.AddItem(item);
        }

        public ChartData this[ID id]
        {
            get { return (ChartData)this.GetItem(id); }
        }

        public ChartData this[ChartData item]
        {
            get { return (ChartData)this.GetItem(item); }
        }

        public ChartData this[int index]
        {
            // Position-based read; the index must lie between 0 and Count - 1.
            get { return (ChartData)this.InnerList[index]; }
        }

        public int GetItemIndex(ID id)
        {
            return this.GetIndex(id);
        }

        public int GetItemIndex(ChartData item)
        {
            return this.GetIndex(item.ID);
        }

        public void Remove(ChartData item)
        {
            this.RemoveItem(item);
        }
    }
}
