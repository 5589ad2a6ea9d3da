/*
 * Holds the child ReportJoinedColumn items of a ReportColumn through the base
 * IndexedChildCollection. A Hashtable keyed by ColumnID lets Contains answer by definition ID,
 * while the indexers use the item's own ID or its position.
 */
using System;
using System.Data;
using Ease.Core.Framework;
using System.Collections;

namespace Ease.SearchTools.Objects
{
	#region ReportJoinedColumnCollection

	/// <summary>
	/// Collection Definision
	/// </summary>
	[Serializable]public class ReportJoinedColumnCollection: IndexedChildCollection
	{
		private Hashtable _rcIDs;

		public ReportJoinedColumnCollection()
		{
			this.InnerList.Clear();
			_rcIDs = new Hashtable();
		}
		public bool Contains(ID rcID)
		{
			return _rcIDs.ContainsKey(rcID);
		}
		public void Add(ReportJoinedColumn item)
		{
			this.AddItem(item);
			// The first item added for a ColumnID keeps the key; a later item with the same
			// ColumnID is listed but does not replace it.
			if (!_rcIDs.ContainsKey(item.ColumnID)) _rcIDs.Add(item.ColumnID, item);
		}
		public ReportJoinedColumn this[ID id]
		{
			get { return (ReportJoinedColumn)GetItem(id); }
		}
		public ReportJoinedColumn this[ReportJoinedColumn item]
		{
			get { return (ReportJoinedColumn)GetItem(item); }
		}
		public ReportJoinedColumn this[int index]
		{
			get 
			{ 
				return (ReportJoinedColumn)InnerList[index]; 
			}
		}
		public int GetItemIndex(ID id) { return GetIndex(id); }
		public int GetItemIndex(ReportJoinedColumn item) { return GetIndex(item.ID); }

		public void Remove(ReportJoinedColumn item)
		{
			// Drops the ColumnID key before the base RemoveItem handles the list.
			_rcIDs.Remove(item.ColumnID);
			RemoveItem(item);
		}

		public ReportJoinedColumn[] RemovedItems { get { return (ReportJoinedColumn[])GetRemovedItems(typeof(ReportJoinedColumn)); } }
		public System.Data.DataTable ColumnsList
		{
			get { return GetDataTable("ReportJoinedColums", typeof(ReportJoinedColumn), true); }
		}
		#region cache
		private static Cache _cache = new Cache(typeof (ReportJoinedColumnCollection));
		#endregion
	}
	#endregion//ReportJoinedColumnCollection
}
