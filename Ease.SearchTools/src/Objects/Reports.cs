/*
 * Declares a cross-tab report subtype with three column collections, and a collection of Report
 * objects indexed by ID. ReportCollection loads all reports, or the reports of one group, through
 * Report.Service and keeps each result in a static cache.
 */
namespace Ease.SearchTools.Objects
{
	using System;
	using Ease.Core.Framework;

	public class CrossTabReport : Report
	{
		public CrossTabReport() {}

		public ReportColumnCollection RowFields
		{
			get { return _rowColumns; }
			set { _rowColumns = value; }
		}
		/// <summary>
		/// Unlike Report.Columns, these three collections are not created on demand and read as
		/// null until assigned.
		/// </summary>
		private ReportColumnCollection _rowColumns = null;

		public ReportColumnCollection ColumnFiels
		{
			get { return _columnsColumns; }
			set { _columnsColumns = value; }
		}
		private ReportColumnCollection _columnsColumns = null;

		public ReportColumnCollection DataFields
		{
			get { return _dataColumns; }
			set { _dataColumns = value; }
		}
		private ReportColumnCollection  _dataColumns = null;
	}

	[Serializable]
	public class ReportCollection : IndexedBusinessObjects
	{
		/// <summary>
		/// The full list is stored under "Get", and each group's list is stored under "Get" plus
		/// the group ID.
		/// </summary>
		private static Cache _cache = new Cache(typeof(ReportCollection));

		public  ReportCollection()
		{ 
			base.InnerList.Clear(); 
		}

		public void Add(Report item)
		{ 
			base.AddItem(item);				
		}

		public Report this[ID id]
		{
			get { return (Report) base.GetItem(id); }
		}

		public Report this[Report item]
		{
			get { return (Report) base.GetItem(item); }
		}

		/// <summary>
		/// Reads InnerList by position, so an index outside 0 to Count-1 throws. The ID and Report
		/// indexers look items up through the base class instead.
		/// </summary>
		public Report this[int index]
		{
			get { return (Report) this.InnerList[index]; }
		}

		public int GetItemIndex(ID id)
		{
			return base.GetIndex(id);
		}

		/// <summary>
		/// Looks up by item.ID, so a null item throws before the base lookup runs.
		/// </summary>
		public int GetItemIndex(Report item)
		{
			return base.GetIndex(item.ID);
		}

		public void Remove(Report item)
		{ 
			base.RemoveItem(item); 
		}

		/// <summary>
		/// A cache hit returns the cached collection itself, so later callers see any changes made
		/// to it.
		/// </summary>
		public static ReportCollection Get()
		{
			ReportCollection rc = (ReportCollection) _cache["Get"];

			if (rc != null) return rc;
				
			try { rc = Report.Service.Get(); }
			catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }

			_cache.Add(rc, "Get");
			return rc;
		}

		public static ReportCollection Get(ID reportGroupID)
		{
			ReportCollection rc = (ReportCollection) _cache["Get", reportGroupID];

			if (rc != null) return rc;
				
			try { rc = Report.Service.GetByGroup(reportGroupID); }
			catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }

			_cache.Add(rc, "Get", reportGroupID);
			return rc;
		}
	}
}
