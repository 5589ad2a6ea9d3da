/*
 * Defines the persisted report column objects and their collection. ReportColumn and
 * ReportJoinedColumn map to their tables through DBTable and DBField attributes, and each mapped
 * setter calls SetObjectStateModified. Linked Report and ReportColumnDefinition objects are loaded
 * lazily from stored IDs. Those object fields are NonSerialized, so after deserialization only the
 * IDs survive and the getters reload the objects. FromReportColumn and FromReportJoinedColumn copy
 * display settings between the two types. MonoReportColumn, JoinedReportColumn and
 * ComplexReportColumn derive from ReportColumn: JoinedReportColumn fills a text template from a
 * DataRow through its mono columns, and ComplexReportColumn joins string tokens into an
 * expression.
 */
using System;
using System.Data;
using Ease.Core;
using Ease.Core.Framework;
using System.Collections;

namespace Ease.SearchTools.Objects
{
	#region ReportColumn

	/// <summary>
	/// ReportColumn BO Defintion
	/// 
	/// ReportColumns are parent to ReportJoinedColumn child class
	/// 
	/// Each ReportColumn can represent more than one ColumnDefinition(s).
	/// ReportColumn may have ReportJoinedColumn objects, which actual sqlExpression columns
	/// When one result row is built, dataRow(s) of ReportJoinedColumn objects are joined into one DataRow refered by ReportColumn.ColumnAlias
	/// ReportColumn.ColumnAlias will be used to join against Microfocus Object Link_Key as part of report query in the WHERE clause
	/// </summary>
	[Serializable()] [DBTable("ReportColumn", new string[]{"ReportColumnID"})]
	public class ReportColumn: ChildBusinessObject
	{
		//declare backing storage members
		//What the report look like
		[NonSerialized] private Report _report;
		// Serialized partner of the NonSerialized _report; the Report getter rebuilds _report from
		// this ID when it is needed.
		private ID _reportID;

		//What column or sqlExpressions this is built from
		[NonSerialized] private ReportColumnDefinition _column;
		private ID _columnID;
		private string _columnName;
		private string _aggregate;

		//how this column is displayed
		private string _columnCaption;
		private ColumnDataTypeEnum _colDataType;
		private string _valFormat;
		private ColumnAlignmentEnum _columnAlignment;
		private double _columnWidth;
		private bool _mergeDuplicate;
		private int _columnPosition;
		private OrderByEnum _columnOrderBy;
		private bool _columnGroupBy;
		private bool _columnVisible;

		//how column is built
		private bool _columnJoined;
		private string _columnJoinedInfo;
		private string _columnSeparator;

		private string _colHdrFntName;
		private double _colHdrFntSize;
		private bool _colHdrFntBold;
		private bool _colHdrFntItalic;
		private bool _colHdrFntUnderline;

		private string _colDtlFntName;
		private double _colDtlFntSize;
		private bool _colDtlFntBold;
		private bool _colDtlFntItalic;
		private bool _colDtlFntUnderline;

		// Not a DBField, and its setter does not mark the object modified. FromReportJoinedColumn
		// fills it with the joined column's ReportColumnID.
		private ID _joinColLnkID;

		//Built datatable for the columns
		private ReportJoinedColumnCollection _joinedColumns = null;

		/// <summary>
		/// Initializes the class
		/// </summary>
		public ReportColumn()
		{
			// Constructors write the fields directly, so a new object is not marked modified. IDs
			// start as ID 0, not null, and the lazy getters treat an Integer of 0 as having no
			// link.
			_columnWidth = 0;
			_columnPosition = 0;
			_mergeDuplicate = false;
			_aggregate = string.Empty;
			_columnName = string.Empty;
			_reportID = ID.FromInteger(0);
			_columnID = ID.FromInteger(0);
			_reportID = ID.FromInteger(0);
			_columnCaption = string.Empty;
			_joinColLnkID = ID.FromInteger(0);
			_columnVisible = true;

			_colDataType = ColumnDataTypeEnum.String;
			_valFormat = string.Empty;
			_columnAlignment = ColumnAlignmentEnum.Left;
		}
		public ReportColumn(string name)
		{
			_columnWidth = 0;
			_columnPosition = 0;
			_mergeDuplicate = false;
			_aggregate = string.Empty;
			_columnName = name;
			_reportID = ID.FromInteger(0);
			_columnID = ID.FromInteger(0);
			_reportID = ID.FromInteger(0);
			_columnCaption = string.Empty;
			_joinColLnkID = ID.FromInteger(0);
			_columnVisible = true;

			_colDataType = ColumnDataTypeEnum.String;
			_valFormat = string.Empty;
			_columnAlignment = ColumnAlignmentEnum.Left;
		}
		// Only width, position, name, caption, alignment and an empty aggregate are set here. Every
		// other field keeps its language default, so IDs are null rather than ID 0.
		public  ReportColumn(System.Data.DataColumn column, string caption)
		{
			_aggregate = string.Empty;
			_columnWidth = 0;
			_columnPosition = 0;
			_columnName = column.ColumnName;
			_columnCaption = caption;
			_columnAlignment = ColumnAlignmentEnum.Left;
		}
        
		// accessors (properties)
		public Report Report
		{
			// Returns the cached Report if there is one. Otherwise it loads the Report only when
			// the ID is non-null and above 0, so an ID of 0 or null yields null. The temporary new
			// Report exists only to call Get, and Get's result replaces it.
			get
			{
				//lazy initialization
				if (_report == null && _reportID !=null && _reportID.Integer > 0)
				{
					_report = new Report();
					_report = _report.Get(_reportID);
				}
				return _report;
			}
			set
			{
				_report = value;
				// Keeps the ID in step with the object, but unlike the ReportID setter it does not
				// call SetObjectStateModified.
				_reportID = _report==null ? null : _report.ID;
			}
		}

		[DBField("ReportID", true)] public ID ReportID
		{
			get{return _reportID;}
			set
			{
				// Drops the cached Report so the next Report read loads the object for the new ID.
				_report=null;
				_reportID=value;
				SetObjectStateModified();
			}
		}

		public ReportColumnDefinition ReportColumnDefinition
		{
			// Uses the same lazy rule as Report: it loads only for a non-null ID above 0.
			get
			{
				//lazy initialization
				if (_column == null && _columnID !=null && _columnID.Integer > 0)
				{
					_column = new ReportColumnDefinition();
					_column = _column.Get(_columnID);
				}
				return _column;
			}
			set
			{
				_column = value;
				_columnID = _column==null ? null : _column.ID;
			}
		}

		[DBField("ColumnID", true)] public ID ColumnID
		{
			get{return _columnID;}
			set
			{
				// Clears the cached definition so ReportColumnDefinition reloads for the new ID.
				_column=null;
				_columnID=value;
				SetObjectStateModified();
			}
		}
        [DBField("ColumnName", true)] public string ColumnName
		{
			get{return _columnName;}
			set
			{
				_columnName=value;
				SetObjectStateModified();
			}
		}
		[DBField("Aggregate", true)] public string Aggregate
		{
			get{return _aggregate;}
			set
			{
				_aggregate=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnCaption", true)] public string ColumnCaption
		{
			get{return _columnCaption;}
			set
			{
				_columnCaption=value;
				SetObjectStateModified();
			}
		}
		[DBField("DataType", true)] public ColumnDataTypeEnum DataType
		{
			get{return _colDataType;}
			set
			{
				_colDataType=value;
				SetObjectStateModified();
			}
		}
		[DBField("ValueFormat", true)] public string ValueFormat
		{
			get{return _valFormat;}
			set
			{
				_valFormat=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnAlignment", true)] public ColumnAlignmentEnum ColumnAlignment
		{
			get{return _columnAlignment;}
			set
			{
				_columnAlignment=value;
				SetObjectStateModified();
			}
		}

		public int AlignmentValue
		{
			// The enum is cast to byte and then widened to int, so only the low 8 bits of the enum
			// value survive.
			get{	return (byte)_columnAlignment;	}
		}

		[DBField("ColumnWidth", true)] public double ColumnWidth
		{
			get{return _columnWidth;}
			set
			{
				_columnWidth=value;
				SetObjectStateModified();
			}
		}
		[DBField("MergeDuplicate", true)] public bool MergeDuplicate
		{
			get{return _mergeDuplicate;}
			set
			{
				_mergeDuplicate=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnPosition", true)] public int ColumnPosition
		{
			get{return _columnPosition;}
			set
			{
				_columnPosition=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnOrderBy", true)] public OrderByEnum ColumnOrderBy
		{
			get{return _columnOrderBy;}
			set
			{
				_columnOrderBy=value;
				SetObjectStateModified();
			}
		}
		public bool HasOrderBy 
		{
			// Any value other than OrderByEnum.None counts as ordered. The language default of
			// _columnOrderBy is the enum's zero value.
			get { return _columnOrderBy != OrderByEnum.None; }
		}

		public int OrderByValue
		{
			// Numeric value of the order setting, for callers that need an integer rather than the
			// enum.
			get {return (int)_columnOrderBy; }
		}

		[DBField("ColumnGroupBy", true)] public bool ColumnGroupBy
		{
			get{return _columnGroupBy;}
			set
			{
				_columnGroupBy=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnVisible", true)] public bool ColumnVisible
		{
			get{return _columnVisible;}
			set
			{
				_columnVisible=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnJoined", true)] public bool ColumnJoined
		{
			get{return _columnJoined;}
			set
			{
				_columnJoined=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnJoinedInfo", true)] public string ColumnJoinedInfo
		{
			get{return _columnJoinedInfo;}
			set
			{
				_columnJoinedInfo=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnSeparator", true)] public string ColumnSeparator
		{
			get{return _columnSeparator;}
			set
			{
				_columnSeparator=value;
				SetObjectStateModified();
			}
		}
		#region properties | ColumnHeaderFont
		[DBField("ColHdrFntName", true)] public string ColumnHeaderFontName
		{
			get{return _colHdrFntName;}
			set
			{
				_colHdrFntName=value;
				SetObjectStateModified();
			}
		}

		[DBField("ColHdrFntSize", true)] public double ColumnHeaderFontSize
		{
			get{return _colHdrFntSize;}
			set
			{
				_colHdrFntSize=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColHdrFntBold", true)] public bool ColumnHeaderFontBold
		{
			get{return _colHdrFntBold;}
			set
			{
				_colHdrFntBold=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColHdrFntItalic", true)] public bool ColumnHeaderFontItalic
		{
			get{return _colHdrFntItalic;}
			set
			{
				_colHdrFntItalic=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColHdrFntUnderline", true)] public bool ColumnHeaderFontUnderline
		{
			get{return _colHdrFntUnderline;}
			set
			{
				_colHdrFntUnderline=value;
				SetObjectStateModified();
			}
		}
		#endregion
		#region properties | ColumnDetailsFont
		[DBField("ColDtlFntName", true)] public string ColumnDetailFontName
		{
			get{return _colDtlFntName;}
			set
			{
				_colDtlFntName=value;
				SetObjectStateModified();
			}
		}

		[DBField("ColDtlFntSize", true)] public double ColumnDetailFontSize
		{
			get{return _colDtlFntSize;}
			set
			{
				_colDtlFntSize=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColDtlFntBold", true)] public bool ColumnDetailFontBold
		{
			get{return _colDtlFntBold;}
			set
			{
				_colDtlFntBold=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColDtlFntItalic", true)] public bool ColumnDetailFontItalic
		{
			get{return _colDtlFntItalic;}
			set
			{
				_colDtlFntItalic=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColDtlFntUnderline", true)] public bool ColumnDetailFontUnderline
		{
			get{return _colDtlFntUnderline;}
			set
			{
				_colDtlFntUnderline=value;
				SetObjectStateModified();
			}
		}
		#endregion
		
		public ID JoinColumnLinkID
		{
			// Plain accessor that is not persisted and does not mark the object modified.
			get{ return _joinColLnkID; }
			set{ _joinColLnkID= value; }
		}
		public ReportJoinedColumnCollection JoinedColumns
		{
			get
			{
				// Created on first read. Setting null only makes the next read build a new empty
				// collection.
				if (_joinedColumns == null) _joinedColumns = new ReportJoinedColumnCollection();
				return _joinedColumns;
			}
			set {_joinedColumns=value;}
		}
		public string ColumnAlias
		{
			get 
			{
				// Built from the definition ID, not from this column's own ID; for example,
				// ColumnID 42 gives "Column42". Columns that share a ColumnID share an alias. A
				// null ColumnID, which the DataColumn constructor leaves, throws on .Integer.
				string alias = string.Format("Column{0}", this.ColumnID.Integer);
				return alias;
			}
		}
		// The new column gets the definition's ID as ColumnID, plus its name, caption, width,
		// alignment, data type and value format. Every value goes through the property setters, so
		// the result is marked modified. ReportID stays at ID 0.
		public static ReportColumn FromReportColumnDefinition(ReportColumnDefinition rcd)
		{
			ReportColumn rc = new ReportColumn();
			rc.ColumnID = rcd.ID;
			rc.ColumnName = rcd.ColumnName;
			// "None" marks no aggregate; both From methods on ReportJoinedColumn skip any
			// aggregate containing "none".
			rc.Aggregate = "None";
			rc.ColumnCaption = rcd.Caption;
			rc.ColumnWidth = (double) rcd.Width;
			rc.ColumnAlignment = rcd.Alignment;
			rc.DataType = rcd.DataType;
			rc.ValueFormat = rcd.ValueFormat;

			return rc;
		}
	}
	#endregion//ReportColumn

	#region ReportColumnCollection

	/// <summary>
	/// Collection Definision
	/// </summary>
	[Serializable]public class ReportColumnCollection: IndexedChildCollection
	{
		/// <summary>
		/// Maps ColumnID, the definition ID, to the item so Contains can answer by definition
		/// rather than by the column's own ID.
		/// </summary>
		private Hashtable _rcdIDs;

		public ReportColumnCollection()
		{
			this.InnerList.Clear();
			_rcdIDs = new Hashtable();
		}
		/// <summary>
		/// Looks up by definition ID in _rcdIDs, which Add and InsertAt fill with each item's
		/// ColumnID.
		/// </summary>
		public bool Contains(ID rcdID)
		{
			return _rcdIDs.ContainsKey(rcdID);
		}
		public void InsertAt(int index, ReportColumn item)
		{
			// Inserts into InnerList directly and bypasses AddItem, which Add uses.
			this.InnerList.Insert(index, item);
			_rcdIDs[item.ColumnID] = item;
		}
		public void Add(ReportColumn item)
		{
			this.AddItem(item);
			// Assigning by indexer overwrites, so with two items that share a ColumnID the key
			// maps to the later one.
			_rcdIDs[item.ColumnID] = item;
		}
		public ReportColumn this[ID id]
		{
			// Lookup by the column's own ID through the base GetItem, not by ColumnID.
			get { return (ReportColumn)GetItem(id); }
		}
		public ReportColumn this[ReportColumn item]
		{
			get { return (ReportColumn)GetItem(item); }
		}
		public ReportColumn this[int index]
		{
			get 
			{ 
				// Positional access straight into InnerList; an index outside the list throws.
				return (ReportColumn)InnerList[index]; 
			}
		}
		public int GetItemIndex(ID id) { return GetIndex(id); }
		/// <summary>
		/// Uses the item's own ID, not its ColumnID.
		/// </summary>
		public int GetItemIndex(ReportColumn item) { return GetIndex(item.ID); }

		public void Remove(ReportColumn item)
		{
			RemoveItem(item);
		}
		public void Remove(ID rcID)
		{
			// Matches on the column's own ID, then removes its ColumnID key from _rcdIDs. It
			// returns after the first match, so the enumeration does not continue past the
			// removal. If no item matches, nothing changes.
			foreach(ReportColumn rc in this)
			{
				if (rc.ID == rcID)
				{
					_rcdIDs.Remove(rc.ColumnID);
					RemoveItem(rc); 
					return;
				}
			}
		}
		/// <summary>
		/// Items that the base collection tracks as removed, returned as a typed array.
		/// </summary>
		public ReportColumn[] RemovedItems { get { return (ReportColumn[])GetRemovedItems(typeof(ReportColumn)); } }
		public System.Data.DataTable ColumnsList
		{
			// Table built by the base GetDataTable from the ReportColumn members.
			get { return GetDataTable("ReportColums", typeof(ReportColumn), true); }
		}
		#region cache
		private static Cache _cache = new Cache(typeof (ReportColumnCollection));
		#endregion
	}
	#endregion//ReportColumnCollection

	#region ReportJoinedColumn

	/// <summary>
	/// ReportColumn BO Defintion
	/// 
	/// ReportColumns are parent to ReportJoinedColumn child class
	/// 
	/// Each ReportColumn can represent more than one ColumnDefinition(s).
	/// ReportColumn may have ReportJoinedColumn objects, which actual sqlExpression columns
	/// When one result row is built, dataRow(s) of ReportJoinedColumn objects are joined into one DataRow refered by ReportColumn.ColumnAlias
	/// ReportColumn.ColumnAlias will be used to join against Microfocus Object Link_Key as part of report query in the WHERE clause
	/// </summary>
	[Serializable()] [DBTable("ReportJoinedColumn", new string[]{"JoinedColumnID"})]
	public class ReportJoinedColumn: ChildBusinessObject
	{
		//declare backing storage members
		//What the report look like
		[NonSerialized] private Report _report;
		private ID _reportID;
		[NonSerialized] private ReportColumn _reportColumn;
		private ID _reportColumnID;

		//What column or sqlExpressions this is built from
		[NonSerialized] private ReportColumnDefinition _column;
		private ID _columnID;
		private string _columnName;
		private string _aggregate;

		//how this column is displayed
		private string _columnCaption;
		private ColumnDataTypeEnum _colDataType;
		private string _valFormat;
		private ColumnAlignmentEnum _columnAlignment;
		private double _columnWidth;

		/// <summary>
		/// Initializes the class
		/// </summary>
		public ReportJoinedColumn()
		{
			// _reportColumnID is left null, so the ReportColumn getter does no lookup until an ID
			// is set.
			_reportID = ID.FromInteger(0);
			_aggregate = string.Empty;
			_columnAlignment = ColumnAlignmentEnum.Left;
			_columnCaption = string.Empty;
			_columnID = ID.FromInteger(0);
			_columnName = string.Empty;
			_columnWidth = 0;

			_colDataType = ColumnDataTypeEnum.String;
			_valFormat = string.Empty;
		}

		public Report Report
		{
			get
			{
				//lazy initialization
				if (_report == null && _reportID !=null && _reportID.Integer > 0)
				{
					_report = new Report();
					_report = _report.Get(_reportID);
				}
				return _report;
			}
			set
			{
				_report = value;
				_reportID = _report==null ? null : _report.ID;
			}
		}

		[DBField("ReportID", true)] public ID ReportID
		{
			get{return _reportID;}
			set
			{
				_report=null;
				_reportID=value;
				SetObjectStateModified();
			}
		}
		public ReportColumn ReportColumn
		{
			get
			{
				//lazy initialization
				if (_reportColumn == null && _reportColumnID !=null && _reportColumnID.Integer > 0 && Report != null){ _reportColumn = Report.Columns[_reportColumnID]; }
				return _reportColumn;
			}
			set
			{
				_reportColumn = value;
				// Stores the parent's own ID, not its ColumnID.
				_reportColumnID = _reportColumn==null ? null : _reportColumn.ID;
			}
		}

		[DBField("ReportColumnID", true)] public ID ReportColumnID
		{
			get{return _reportColumnID;}
			set
			{
				// Clears the cached parent so the next ReportColumn read looks it up again.
				_reportColumn=null;
				_reportColumnID=value;
				SetObjectStateModified();
			}
		}

		public ReportColumnDefinition ReportColumnDefinition
		{
			get
			{
				//lazy initialization
				if (_column == null && _columnID !=null && _columnID.Integer > 0)
				{
					_column = new ReportColumnDefinition();
					_column = _column.Get(_columnID);
				}
				return _column;
			}
			set
			{
				_column = value;
				_columnID = _column==null ? null : _column.ID;
			}
		}

		[DBField("ColumnID", true)] public ID ColumnID
		{
			get{return _columnID;}
			set
			{
				_column=null;
				_columnID=value;
				SetObjectStateModified();
			}
		}
        [DBField("ColumnName", true)] 
		public string ColumnName
		{
			get{return _columnName;}
			set
			{
				_columnName=value;
				SetObjectStateModified();
			}
		}
		[DBField("Aggregate", true)] 
		public string Aggregate
		{
			get{return _aggregate;}
			set
			{
				_aggregate=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnCaption", true)] 
		public string ColumnCaption
		{
			get{return _columnCaption;}
			set
			{
				_columnCaption=value;
				SetObjectStateModified();
			}
		}
		[DBField("DataType", true)] public ColumnDataTypeEnum DataType
		{
			get{return _colDataType;}
			set
			{
				_colDataType=value;
				SetObjectStateModified();
			}
		}
		[DBField("ValueFormat", true)] public string ValueFormat
		{
			get{return _valFormat;}
			set
			{
				_valFormat=value;
				SetObjectStateModified();
			}
		}
		[DBField("ColumnAlignment", true)] public ColumnAlignmentEnum ColumnAlignment
		{
			get{return _columnAlignment;}
			set
			{
				_columnAlignment=value;
				SetObjectStateModified();
			}
		}

		public int AlignmentValue
		{
			get{	return (byte)_columnAlignment;	}
		}
		[DBField("ColumnWidth", true)] public double ColumnWidth
		{
			get{return _columnWidth;}
			set
			{
				_columnWidth=value;
				SetObjectStateModified();
			}
		}

		/// <summary>
		/// Initializes a ReportJoinedColumn instance from the passed object.
		/// ReportColumn objects are dectated by Report Column definitions. 
		/// They are the link between ReportColumnDefinitions and the ReportJoinedColumns.
		/// </summary>
		/// <param name="rc">The ReportColumn to use when creating a new ReportJoinedColumn.</param>
		public static ReportJoinedColumn FromReportColumn(ReportColumn rc)
		{
			ReportJoinedColumn rjc = new ReportJoinedColumn();
			rjc.ColumnID = rc.ColumnID;
			rjc.ColumnName = rc.ColumnName;
			if (rc.Aggregate.ToLower().IndexOf("none") == -1) rjc.Aggregate = rc.Aggregate;
			rjc.ColumnCaption = rc.ColumnCaption;
			rjc.ColumnWidth = rc.ColumnWidth;
			rjc.ColumnAlignment = rc.ColumnAlignment;
			rjc.DataType = rc.DataType;
			rjc.ValueFormat = rc.ValueFormat;
			rjc.ColumnAlignment = rc.ColumnAlignment;
			rjc.SetParent(rc);
			return rjc;
		}
		/// <summary>
		/// Used to retrieve a ReportColumn from a instance of the ReportJoinedColumn. This is used 
		/// for easy dereferencing between the query results and the schema.
		/// </summary>
		/// <returns>A ReportColumn instance is returned.</returns>
		public ReportColumn FromReportJoinedColumn()
		{
			ReportColumn rc = new ReportColumn();
			rc.JoinColumnLinkID = this.ReportColumnID;
			rc.ColumnID = this.ColumnID;
			rc.ColumnName = this.ColumnName;
			if (this.Aggregate.ToLower().IndexOf("none") == -1) rc.Aggregate = this.Aggregate;
			rc.ColumnCaption = this.ColumnCaption;
			rc.ColumnWidth = this.ColumnWidth;
			rc.ColumnAlignment = this.ColumnAlignment;
			rc.DataType = this.DataType;
			rc.ValueFormat = this.ValueFormat;
			return rc;
		}
	}
	#endregion//ReportJoinedColumn

	/// <summary>
	/// DBs Specific Column Objects
	/// </summary>
	#region MonoReportColumn
	public class MonoReportColumn: ReportColumn
	{
		//declare backing storage members
		//what type of object
		private ColumnDataTypeEnum _colDataType;
		private string _valFormat;

		public MonoReportColumn(string name) : base(name)
		{
			_colDataType = ColumnDataTypeEnum.String;
			_valFormat = string.Empty;
		}
		public MonoReportColumn(System.Data.DataColumn column, string name) : base(column, name)
		{
			_colDataType = ColumnDataTypeEnum.String;
			_valFormat = string.Empty;
		}
		[DBField("DataType", true)] public new ColumnDataTypeEnum DataType
		{
			get{return _colDataType;}
			set
			{
				_colDataType=value;
				SetObjectStateModified();
			}
		}
		[DBField("ValueFormat", true)] public new string ValueFormat
		{
			get{return _valFormat;}
			set
			{
				_valFormat=value;
				SetObjectStateModified();
			}
		}
	}
	#endregion//MonoReportColumn

	#region JoinedReportColumn
	/// <summary>
	/// Fills a template by replacing each WallStartChar + column name + WallEndChar marker with
	/// that column's value from a DataRow, using MonoColumns as the list of columns.
	/// </summary>
	public class JoinedReportColumn: ReportColumn
	{
		//declare backing storage members
		private ReportColumnCollection _monoColumns;
		private string _valFormat;

		/// <summary>
		/// Default marker pair; the constructor sets the same values again, and the setters can
		/// replace them.
		/// </summary>
		private string _wallStartChar = "<!!";
		private string _wallEndChar = "!!>";

		public JoinedReportColumn(string name): base(name)
		{
			_valFormat = string.Empty;
			_monoColumns = null;
			_wallStartChar = "<!!";
			_wallEndChar = "!!>";
		}

		/// <summary>
		/// Created on first read. JoinedValueFormat validation and GetValue use only the field, so
		/// they see no columns until this getter or the setter has run.
		/// </summary>
		public ReportColumnCollection MonoColumns
		{
			get
			{
				if (_monoColumns == null) _monoColumns = new ReportColumnCollection();
				return _monoColumns;
			}
			set {_monoColumns = value;}
		}
		public string WallStartChar
		{
			get { return _wallStartChar; }
			set { _wallStartChar = value; }
		}
		public string WallEndChar
		{
			get { return _wallEndChar; }
			set { _wallEndChar = value; }
		}
		public string JoinedValueFormat
		{
			get { return _valFormat; }
			// Not persisted. The marker check runs only when mono columns already exist, so
			// columns must be added before the format is set for the check to apply. Both markers
			// must appear somewhere in the text: "<!!Qty!!> <!!Unit!!>" passes, "Qty Unit" clears
			// the format and throws.
			set 
			{ 
				_valFormat = value;
				if (_monoColumns != null && _monoColumns.Count > 0) 
				{
					//check for wall break nchar
					if (_valFormat.IndexOf(_wallEndChar) == -1 || _valFormat.IndexOf(_wallStartChar) == -1)
					{
						_valFormat = string.Empty;
						throw new Exception("WallStartChar & WallEndChar must be specified");
					}
				}
			}
		}
		public string GetValue(System.Data.DataRow row)
		{
			// Starts from the template and substitutes markers one mono column at a time. With the
			// template "<!!Qty!!> <!!Unit!!>" and row values Qty=10, Unit=kg, the result is "10
			// kg". Markers for names not in MonoColumns stay in the text unchanged.
			string value = _valFormat;

			string wallToken = string.Empty;
			string monoDataField = string.Empty;

			// If no mono columns were created, or the template is empty, the template is returned
			// as it stands.
			if ((_monoColumns != null) && (!_valFormat.Equals(string.Empty)))
			{
				// The foreach casts each item to MonoReportColumn, so any other ReportColumn type
				// in the collection throws InvalidCastException.
				foreach(MonoReportColumn mrc in _monoColumns)
				{
					wallToken = this.WallStartChar + mrc.ColumnName + this.WallEndChar;
					// A column name missing from the row throws. DBNull converts to an empty
					// string.
					monoDataField = Convert.ToString(row[mrc.ColumnName]);

					value = value.Replace(wallToken, monoDataField);
				}
			}

			return value;
		}

	}
	#endregion//JoinedReportColumn

	#region ComplexReportColumn
	/// <summary>
	/// ValueFormat hides the base member with its own storage, and Expression is the concatenation
	/// of Tokens.
	/// </summary>
	public class ComplexReportColumn: ReportColumn
	{
		//declare backing storage members
		//what type of object
		private string _valFormat;
		private  System.Collections.Generic.List<string> _tokens = new System.Collections.Generic.List<string>();


		public ComplexReportColumn(string name) : base(name)
		{
			_valFormat = string.Empty;
		}

		[DBField("ValueFormat", true)] public new string ValueFormat
		{
			get{return _valFormat;}
			set
			{
				_valFormat=value;
				SetObjectStateModified();
			}
		}

		public string Expression
		{
			get { return MakeExpString(); }
		}
		public System.Collections.Generic.List<string> Tokens { get { return _tokens; } set { _tokens = value; } }

		private string MakeExpString() 
		{
			// Joins the tokens in list order with no separator; for example, "SUM(", "Amount", ")"
			// gives "SUM(Amount)". An empty list gives an empty string, and Expression rebuilds
			// the string on every read.
			string exp = string.Empty;
			foreach(string str in _tokens)
			{
				exp += str;
			}
			return exp;
		}
	}
	#endregion//ComplexReportColumn
}
