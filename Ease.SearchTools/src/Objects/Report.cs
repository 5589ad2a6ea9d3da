/*
 * Holds one report's layout settings (titles, header and footer text, paper, margins, border,
 * serial type and four sets of font settings) and passes persistence to an IReportService obtained
 * through LocalFactory. Each setter of a DBField-tagged property stores the value and then marks
 * the object modified through the base class. The report group is kept both as an ID and as a
 * lazily loaded ReportType, and setting either side keeps the pair consistent. The column
 * collections and TotalWidth are in-memory state only. Get results are kept in a static cache
 * shared by all instances and keyed by report ID.
 */
namespace Ease.SearchTools.Objects
{
	using System;
	using System.Drawing.Printing;
	using Ease.Core;
	using Ease.Core.Framework;

	/// <summary>
	/// The class is tagged with DBTable naming "Report", with a key list holding only "ReportID".
	/// </summary>
	[DBTable("Report", new string[]{"ReportID"})]
	[Serializable]
	public class Report : BusinessObject
	{
		#region Data Members
			private string					_name;
			private string					_title;
			private string					_subTitle; 
			private string					_header; 
			private string					_footer;
			// This field is not serialized, so a deserialized Report has it null; the ReportType
			// getter reloads it from _reportGroupID when that ID is above zero.
			[NonSerialized]
			private ReportType				_reportGroup;
			// This is the persisted link to the group. A null ID, or one whose Integer is 0 or
			// less, counts as no group in the ReportType getter.
			private ID						_reportGroupID;			
			private bool					_printReportDate; 
			private bool					_printPageNo; 
			private bool					_printSysInfo; 
			private PaperKind				_paperSize; 
			private PaperOrientationEnum	_paperOrientation; 
			private double					_leftMargin; 
			private double					_rightMargin; 
			private double					_topMargin; 
			private double					_bottomMargin; 
			private bool					_showBorder;
			private SerialTypeEnum			_serialType;
			private string					_titleFntName;
			private double					_titleFntSize;
			private bool					_titleFntBold;
			private bool					_titleFntItalic;
			private bool					_titleFntUnderline;
			private string					_subTitleFntName;
			private double					_subTitleFntSize;
			private bool					_subTitleFntBold;
			private bool					_subTitleFntItalic;
			private bool					_subTitleFntUnderline;
			private string					_colHdrFntName;
			private double					_colHdrFntSize;
			private bool					_colHdrFntBold;
			private bool					_colHdrFntItalic;
			private bool					_colHdrFntUnderline;
			private string					_colDtlFntName;
			private double					_colDtlFntSize;
			private bool					_colDtlFntBold;
			private bool					_colDtlFntItalic;
			private bool					_colDtlFntUnderline;
		#endregion
		
		#region Constructors
			// Every text starts as empty rather than null. The defaults are no group, Letter
			// portrait with a margin of 1 on each side, border shown and no serial type, and all
			// four font sets are Microsoft Sans Serif 8.25 with no style.
			public Report() 
			{ 
				_name = string.Empty;
				_title = string.Empty;
				_subTitle = string.Empty;
				_header = string.Empty;
				_footer = string.Empty;
				// An ID of 0 fails the > 0 test in the ReportType getter, so a new report loads no
				// group.
				_reportGroupID = ID.FromInteger(0);
				_printReportDate = false;
				_printPageNo = false;
				_printSysInfo = false;
				_paperSize = PaperKind.Letter;
				_paperOrientation = PaperOrientationEnum.Portrait;
				_leftMargin = 1;
				_rightMargin = 1;
				_topMargin = 1;
				_bottomMargin = 1;
				_showBorder = true;
				_serialType = SerialTypeEnum.None;
				_titleFntName = "Microsoft Sans Serif";
				_titleFntSize = 8.25;
				_titleFntBold = false;
				_titleFntItalic = false;
				_titleFntUnderline = false;
				_subTitleFntName = "Microsoft Sans Serif";
				_subTitleFntSize = 8.25;
				_subTitleFntBold = false;
				_subTitleFntItalic = false;
				_subTitleFntUnderline = false;
				_colHdrFntName = "Microsoft Sans Serif";
				_colHdrFntSize = 8.25;
				_colHdrFntBold = false;
				_colHdrFntItalic = false;
				_colHdrFntUnderline = false;
				_colDtlFntName = "Microsoft Sans Serif";
				_colDtlFntSize = 8.25;
				_colDtlFntBold = false;
				_colDtlFntItalic = false;
				_colDtlFntUnderline = false;
			}
		#endregion

		#region Properties
			[DBField("Name", true)]
			public string Name
			{ 
				get { return _name; }
				set
				{ 
					_name = value; 
					// Every persisted setter follows this pattern: the field is written first, and
					// then the base object is flagged as modified. The flag is raised even when
					// the new value equals the old one.
					base.SetObjectStateModified();
				}
			}
			[DBField("Title", true)]
			public string Title
			{
				get { return _title; }
				set
				{
					_title = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("SubTitle", true)]
			public string SubTitle
			{
				get { return _subTitle; }
				set
				{
					_subTitle = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("Header", true)]
			public string Header
			{
				get { return _header; }
				set
				{
					_header = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("Footer", true)]
			public string Footer
			{
				get { return _footer; }
				set
				{
					_footer = value;
					base.SetObjectStateModified();
				}
			}			
			// This property carries no DBField attribute. Only ReportGroupID is persisted, and
			// this property is a lazily loaded view of it.
			public ReportType ReportType
			{
				get
				{
					// The group is loaded only when nothing is cached and the ID is set and above
					// zero. For example, ReportGroupID 5 with no cached group triggers one Get(5),
					// while ID 0 returns null without a lookup.
					if (_reportGroup == null && _reportGroupID != null && _reportGroupID.Integer > 0)
					{
						// A blank ReportType is created just to call its Get. The field is then
						// replaced by whatever Get returns, which may be a different instance.
						_reportGroup = new ReportType();
						_reportGroup = _reportGroup.Get(_reportGroupID);
					}
					return _reportGroup;
				}
				set
				{
					_reportGroup = value;
					// This keeps the ID in step with the object. Assigning null sets the ID to
					// null, which the getter also treats as no group.
					_reportGroupID = (_reportGroup == null) ? null : _reportGroup.ID;
					base.SetObjectStateModified();
				}
			}
			[DBField("ReportGroupID", true)]
			public ID ReportGroupID
			{
				get { return _reportGroupID; }
				set 
				{ 
					_reportGroupID = value;
					// Dropping the cached group forces the next ReportType read to load the group
					// for the new ID instead of returning the old one.
					_reportGroup = null;
					base.SetObjectStateModified(); 
				}
			}
			[DBField("PrintReportDate", true)]
			public bool PrintReportDate
			{
				get { return _printReportDate; }
				set 
				{ 
					_printReportDate = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("PrintPageNo", true)]
			public bool PrintPageNo
			{
				get { return _printPageNo; }
				set 
				{ 
					_printPageNo = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("PrintSysInfo", true)]
			public bool PrintSysInfo
			{
				get { return _printSysInfo; }
				set 
				{ 
					_printSysInfo = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("PaperSize", true)]
			public PaperKind PaperSize
			{
				get { return _paperSize; }
				set 
				{ 
					_paperSize = value;
					base.SetObjectStateModified();
				}
			}
			// Returns the position of the stored paper kind among the paper sizes of a new
			// PrinterSettings, found by comparing each RawKind with the PaperKind value. For
			// example, a match on the third entry returns 2, and -1 means no entry matched. The
			// list is enumerated again on each read, and the value is not persisted.
			public int PaperSizeIndex
			{
				get
				{
					// The count starts at -1 so that the first increment gives index 0 for the
					// first entry.
					int count = -1;
					foreach (PaperSize p in (new PrinterSettings()).PaperSizes)
					{
						count++;
						if (p.RawKind == (int)this._paperSize) return count;
					}
					return -1;
				}
			}
			// Returns the listed PaperSize whose RawKind equals the stored kind. When none
			// matches, it builds a Letter size of 850 by 1100 hundredths of an inch.
			public PaperSize ReportPaper
			{
				get
				{
					foreach (PaperSize p in (new PrinterSettings()).PaperSizes)
					{
						if (p.RawKind == (int)this._paperSize) return p;
					}
					return new PaperSize("Letter", 850, 1100);
				}
			}
			
			[DBField("PaperOrientation", true)]
			public PaperOrientationEnum PaperOrientation
			{
				get { return _paperOrientation; }
				set 
				{ 
					_paperOrientation = value; 
					base.SetObjectStateModified();
				} 
			}
			[DBField("LeftMargin", true)]
			public double LeftMargin
			{
				get { return _leftMargin; }
				set 
				{ 
					_leftMargin = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("RightMargin", true)]
			public double RightMargin
			{
				get { return _rightMargin; }
				set 
				{ 
					_rightMargin = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("TopMargin", true)]
			public double TopMargin
			{
				get { return _topMargin; }
				set 
				{
					_topMargin = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("BottomMargin", true)]
			public double BottomMargin
			{
				get { return _bottomMargin; }
				set 
				{ 
					_bottomMargin = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ShowBorder", true)]
			public bool ShowBorder 
			{ 
				get { return _showBorder; }
				set
				{ 
					_showBorder = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("SerialType", true)]
			public SerialTypeEnum SerialType
			{
				get { return _serialType;}
				set 
				{ 
					_serialType = value;
					base.SetObjectStateModified();
				}
			}						
			[DBField("TitleFntName", true)]
			public string TitleFontName
			{
				get { return _titleFntName; }
				set 
				{ 
					_titleFntName = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("TitleFntSize", true)]
			public double TitleFontSize
			{
				get { return _titleFntSize; }
				set 
				{ 
					_titleFntSize = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("TitleFntBold", true)]
			public bool TitleFontBold
			{
				get { return _titleFntBold; }
				set 
				{ 
					_titleFntBold = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("TitleFntItalic", true)]
			public bool TitleFontItalic
			{
				get { return _titleFntItalic; }
				set 
				{ 
					_titleFntItalic = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("TitleFntUnderline", true)]
			public bool TitleFontUnderline
			{
				get { return _titleFntUnderline; }
				set 
				{ 
					_titleFntUnderline = value;
					base.SetObjectStateModified();
				}
			}			
			[DBField("subTitleFntName", true)]
			public string SubTitleFontName
			{
				get { return _subTitleFntName; }
				set 
				{ 
					_subTitleFntName = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("subTitleFntSize", true)]
			public double SubTitleFontSize
			{
				get { return _subTitleFntSize; }
				set 
				{ 
					_subTitleFntSize = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("subTitleFntBold", true)]
			public bool SubTitleFontBold
			{
				get { return _subTitleFntBold; }
				set 
				{ 
					_subTitleFntBold = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("subTitleFntItalic", true)]
			public bool SubTitleFontItalic
			{
				get { return _subTitleFntItalic; }
				set 
				{ 
					_subTitleFntItalic = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("subTitleFntUnderline", true)]
			public bool SubTitleFontUnderline
			{
				get { return _subTitleFntUnderline; }
				set 
				{ 
					_subTitleFntUnderline = value;
					base.SetObjectStateModified();
				}
			}	
			[DBField("ColHdrFntName", true)]
			public string ColumnHeaderFontName
			{
				get { return _colHdrFntName; }
				set 
				{ 
					_colHdrFntName = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColHdrFntSize", true)]
			public double ColumnHeaderFontSize
			{
				get { return _colHdrFntSize; }
				set 
				{ 
					_colHdrFntSize = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColHdrFntBold", true)]
			public bool ColumnHeaderFontBold
			{
				get { return _colHdrFntBold; }
				set 
				{ 
					_colHdrFntBold = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColHdrFntItalic", true)]
			public bool ColumnHeaderFontItalic
			{
				get { return _colHdrFntItalic; }
				set 
				{ 
					_colHdrFntItalic = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColHdrFntUnderline", true)]
			public bool ColumnHeaderFontUnderline
			{
				get { return _colHdrFntUnderline; }
				set 
				{ 
					_colHdrFntUnderline = value;
					base.SetObjectStateModified();
				}
			}	
			[DBField("ColDtlFntName", true)]
			public string ColumnDetailFontName
			{
				get { return _colDtlFntName; }
				set 
				{ 
					_colDtlFntName = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColDtlFntSize", true)]
			public double ColumnDetailFontSize
			{
				get { return _colDtlFntSize; }
				set 
				{ 
					_colDtlFntSize = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColDtlFntBold", true)]
			public bool ColumnDetailFontBold
			{
				get { return _colDtlFntBold; }
				set 
				{ 
					_colDtlFntBold = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColDtlFntItalic", true)]
			public bool ColumnDetailFontItalic
			{
				get { return _colDtlFntItalic; }
				set 
				{ 
					_colDtlFntItalic = value;
					base.SetObjectStateModified();
				}
			}
			[DBField("ColDtlFntUnderline", true)]
			public bool ColumnDetailFontUnderline
			{
				get { return _colDtlFntUnderline; }
				set 
				{ 
					_colDtlFntUnderline = value;
					base.SetObjectStateModified();
				}
			}	
		#endregion			

		#region File Specific Methods

			// A service is requested from the LocalFactory factory on every access, so nothing is
			// held between calls. This property is internal, and ReportCollection also calls it.
			internal static IReportService Service
			{
				get
				{ 
					return (IReportService)LocalFactory.Facory.CreateService(typeof(IReportService));
				}
			}

			// The collection is created empty on first read. If null is assigned through the
			// setter, the next read creates a new empty collection.
			public ReportColumnCollection Columns
			{
				get
				{
				    if (this._columns == null) this._columns = new ReportColumnCollection();
					return this._columns;
				}
				set
				{
					this._columns = value;
				}
			}

			// Uses the same on-demand creation as Columns. None of the three collections carries a
			// DBField attribute.
			public ReportColumnCollection AllColumns
			{
				get
				{
					if (this._allColumns == null) this._allColumns = new ReportColumnCollection();
					return this._allColumns;
				}
				set
				{
					this._allColumns = value;
				}
			}

			public ReportColumnCollection JoinedColumns
			{
				get
				{
					if (this._joinedColumns == null) this._joinedColumns = new  ReportColumnCollection();
					return this._joinedColumns;
				}
				set
				{
					this._joinedColumns = value;
				}
			}
			private ReportColumnCollection	_columns;
			private ReportColumnCollection	_allColumns;
			private ReportColumnCollection	_joinedColumns;

			// This is a plain in-memory value with no DBField attribute. Changing it does not mark
			// the object modified, and it starts at 0.
			public double TotalWidth
			{
				get { return _totalWidth; }
				set { _totalWidth = value; }
			}
			private double _totalWidth;
		
			// A ServiceException from the service is rethrown as a new ServiceException with the
			// same message and the original as its inner exception. Other exception types pass
			// through untouched. Delete, SwapPosition and both Get overloads wrap exceptions the
			// same way.
			public void Save()
			{
				try{ Service.Save(this); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
			}
	
			// Deletes by this object's own ID. The overload below ignores this instance and
			// deletes whichever ID it is given.
			public void Delete()
			{
				try { Service.Delete(this.ID); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
			}

			public void Delete(ID reportID)
			{
				try { Service.Delete(reportID); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
			}

			// Passes both IDs and both positions unchanged to the service in a single call.
			public void SwapPosition(ID rc1ID, int rc1Position, ID rc2ID, int rc2Position)
			{
				try { Service.SwapPosition(rc1ID, rc1Position, rc2ID, rc2Position); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
			}

			// Checks the static cache under the key pair ("Get", reportID) first. On a miss it
			// asks the service and stores the result under that key, so a second Get for the same
			// ID returns the same instance without a service call. The returned Report is a
			// separate object, and this instance is not filled in.
			public Report Get(ID reportID)
			{
				Report r;
				r = (Report)_cache["Get", reportID];	
				if (r != null) return r;
				try { r = Service.Get(reportID); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
				_cache.Add(r, "Get", reportID);
				return r;
			}

			// Performs the same cached lookup as Get(ID), keyed on this object's own ID. The
			// result is returned, not copied into this instance.
			public Report Get()
			{
				Report r;
				r = (Report)_cache["Get", this.ID];	
				if (r != null) return r;
				try { r = Service.Get(this.ID); }
				catch (ServiceException ex) { throw new ServiceException(ex.Message, ex); }
				_cache.Add(r, "Get", this.ID);
				return r;
			}

			// One cache serves the whole Report type and is shared by every instance and both Get
			// overloads.
			private static Cache _cache = new Cache(typeof(Report));
		#endregion
	}		
}
