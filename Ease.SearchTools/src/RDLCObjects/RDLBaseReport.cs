/*
 * Holds the settings of one stored report layout: name, group, title and subtitle with their
 * styles, header and footer, print flags, paper size and orientation, margins, position and query.
 * Some of these are mapped to RDLReport columns through DBField attributes. Most data setters call
 * SetObjectStateModified; the style, repeat, alignment, logo, line and system-info flags, search
 * string, width, report type and report group setters only store the value. Loading, saving,
 * deleting and reordering go through an IReportService created by the local factory.
 * GetHeaderTable and GetFooterTable copy the title, subtitle, search string and footer into
 * one-row DataTables.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Collections.Generic;

using Ease.Core;
using Ease.SearchTools.Objects;
using Ease.Core.Framework;


namespace Ease.SearchTools.RDLCObjects
{
    #region "Class RDLBaseReport"

    [Serializable, DBTable("RDLReport", new String[] { "RDLBaseReportID" })]
    public class RDLBaseReport : BusinessObject
    {
        #region "private variable for columnbasedreport"

        // Backing value for the IDForSerialize setter; the getter reads the base ID instead of
        // this field.
        private int _idForSerialize = 0;

        private String _name;

        // Not serialized. ReportGroup reloads it from _reportGroupID on each read, so the integer
        // ID is the value that carries the group.
        [NonSerialized]
        private ReportType _reportGroup;

        private int _reportGroupID;

        private SerialTypeEnum _serialType;

        private Ease.SearchTools.Objects.ReportTypeEnum _reporttype;

        private String _title;

        private String _subTitle;

        private string _searchString;

        private Style _stStyle = null;

        private Style _tStyle = null;

        private String _header;

        private Style _hdStyle;

        private Boolean _repeatTitle = false;

        private Boolean _repeatSubTitle = false;

        // Not set in the constructor, so the header and footer repeat flags, PrintLine and the
        // alignment start at their type defaults.
        private Boolean _repeatHeader;

        private Boolean _printSysInfo;

        private Boolean _printLogo;

        private Boolean _printLine;

        private PageHeaderAlignment _alignment;

        private Boolean _repeatFooter;

        private String _footer;

        private Style _ftStyle;

        private Boolean _printReportDate;

        private Boolean _printPageNo;

        private PaperKind _paperSize;

        private PaperOrientationEnum _paperOrientation;

        private Double _leftMargin;

        private Double _rightMargin;

        private Double _topMargin;

        private Double _bottomMargin;

        private Double _totalWidth;

        private Int32 _rptPosition;

        private String _rptQuery;

        private RDLReportColumnCollection _formulaColumns;


        #endregion "private variable for columnbasedreport"

        #region "constructors"

        // Sets the defaults: empty name, title, subtitle, header, footer and query; report date,
        // logo, page number and system info all printed; Letter paper in portrait; 1.0 for every
        // margin. Title and subtitle styles are left null so their getters build defaults on first
        // read.
        public RDLBaseReport()
        {
            _name = string.Empty;
            _title = string.Empty;
            _subTitle = string.Empty;
            _header = string.Empty;
            _footer = string.Empty;

            this._printReportDate = true;
            this._printLogo = true;
            this._printPageNo = true;
            this._printSysInfo = true;
            this._paperSize = PaperKind.Letter;
            this._paperOrientation = PaperOrientationEnum.Portrait;
            this._leftMargin = 1.0;
            this._rightMargin = 1.0;
            this._topMargin = 1.0;
            this._bottomMargin = 1.0;

            this._serialType = SerialTypeEnum.None;
            this._reporttype = ReportTypeEnum.None;
            _tStyle = null;
            _stStyle = null;
            _rptPosition = 0;
            _rptQuery = string.Empty;
        }

        #endregion "constructors"

        #region "properties"

        [DBField("ReportName", true)]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                base.SetObjectStateModified();
            }

        }

        public ReportType ReportGroup
        {
            get
            {
                // Rebuilt on every read: the held object is dropped, and a fresh ReportType is
                // loaded only for a positive ID. A group passed to the setter therefore comes back
                // only if its ID is positive.
                _reportGroup = null;
                if (_reportGroupID > 0)
                {
                    _reportGroup = new ReportType();
                    _reportGroup = _reportGroup.Get(Core.Framework.ID.FromInteger(_reportGroupID));
                }

                return _reportGroup;
            }

            set
            {
                this._reportGroup = value;
                // A null group, a null ID or an unassigned ID all store 0, which the getter treats
                // as no group. This setter does not mark the object modified, whereas the
                // ReportGroupID setter does.
                _reportGroupID = (_reportGroup == null || _reportGroup.ID == null || _reportGroup.ID.IsUnassigned == true ? 0 : _reportGroup.ID.Integer);
            }
        }

        [DBField("ReportGroupID", true)]
        public int ReportGroupID
        {
            get { return _reportGroupID; }

            set
            {
                _reportGroupID = value;
                base.SetObjectStateModified();
            }
        }

        public SerialTypeEnum SerialType
        {
            get { return _serialType; }

            set
            {
                this._serialType = value;
                base.SetObjectStateModified();
            }
        }

        [DBField("ReportType", true)]
        public ReportTypeEnum ReportType
        {
            get { return _reporttype; }

            set
            {
                _reporttype = value;

            }

        }

        public int IDForSerialize
        {
            // Reads the base ID directly, and an unassigned ID reads as 0.
            get { return base.ID.IsUnassigned ? 0 : base.ID.Integer; }

            set
            {
                _idForSerialize = value;
                // Adopts the value as the object's ID only when no ID is assigned yet and the
                // value is positive. An existing ID is never replaced, and a value of 0 or less is
                // only kept in _idForSerialize.
                if (base.ID.IsUnassigned && _idForSerialize > 0)
                    base.SetID(ID.FromInteger(_idForSerialize));
            }
        }

        [DBField("Title", true)]
        public string Title
        {
            get { return _title; }

            set
            {
                _title = value; base.SetObjectStateModified();
            }
        }

        public Style TitleStyle
        {
            get
            {
                // When null, the first read builds a fixed default: Tahoma 14pt, bold,
                // left-aligned, with no border and white colours. Setting null brings this default
                // back on the next read.
                if (_tStyle == null)
                {
                    _tStyle = new Style("Tahoma",
                        "14pt",
                        FontWeightEnum.Bold.ToString(),
                        FontStyleEnum.Normal.ToString(),
                        TextDecorationEnum.None.ToString(),
                        ColumnAlignmentEnum.Left.ToString(),
                        BorderStyleEnum.None.ToString(),
                        System.Drawing.Color.White.Name,
                        1.0,
                        System.Drawing.Color.White.Name,
                        0.02,
                        0.02,
                        0.02,
                        0.02);
                }
                return _tStyle;
            }
            set
            {
                _tStyle = value;
            }
        }

        public bool RepeatTitle
        {
            get { return _repeatTitle; }
            set { _repeatTitle = value; }
        }

        [DBField("SubTitle", true)]
        public string SubTitle
        {
            get { return _subTitle; }

            set { _subTitle = value; base.SetObjectStateModified(); }
        }

        public string SearchString
        {
            get { return _searchString; }
            set { _searchString = value; }
        }

        public Style SubTitleStyle
        {
            get
            {
                // Built the same way as the TitleStyle default, but with a 10pt font.
                if (_stStyle == null)
                {
                    _stStyle = new Style("Tahoma",
                        "10pt",
                        FontWeightEnum.Bold.ToString(),
                        FontStyleEnum.Normal.ToString(),
                        TextDecorationEnum.None.ToString(),
                        ColumnAlignmentEnum.Left.ToString(),
                        BorderStyleEnum.None.ToString(),
                        System.Drawing.Color.White.Name,
                        1.0,
                        System.Drawing.Color.White.Name,
                        0.02,
                        0.02,
                        0.02,
                        0.02);
                }
                return _stStyle;
            }
            set
            {
                _stStyle = value;
            }
        }

        public bool RepeatSubTitle
        {
            get { return _repeatSubTitle; }
            set { _repeatSubTitle = value; }
        }

        public String Header
        {
            get { return _header; }

            set
            {
                _header = value; base.SetObjectStateModified();
            }
        }

        public Style HeaderStyle
        {
            get
            {
                if (_hdStyle == null)
                {
                    // Falls back to a style from Style's parameterless constructor, not the Tahoma
                    // default used for the title and subtitle.
                    _hdStyle = new Style();
                }
                return _hdStyle;
            }
            set
            {
                _hdStyle = value;
            }
        }

        public Boolean RepeatHeader
        {
            get { return _repeatHeader; }

            set { _repeatHeader = value; }
        }

        public Boolean PrintSysInfo
        {
            get { return _printSysInfo; }

            set { _printSysInfo = value; }
        }

        public Boolean PrintLogo
        {
            get { return _printLogo; }

            set { _printLogo = value; }
        }

        public Boolean PrintLine
        {
            get { return _printLine; }

            set { _printLine = value; }
        }

        public PageHeaderAlignment HeaderAlignment
        {
            get { return _alignment; }

            set { _alignment = value; }
        }

        public Boolean RepeatFooter
        {
            get { return _repeatFooter; }

            set { _repeatFooter = value; }
        }

        public String Footer
        {
            get { return _footer; }

            set
            {
                _footer = value; base.SetObjectStateModified();
            }
        }

        public Style FooterStyle
        {
            get
            {
                if (_ftStyle == null)
                {
                    _ftStyle = new Style();
                }
                return _ftStyle;
            }
            set
            {
                _ftStyle = value;
            }
        }

        public Boolean PrintReportDate
        {
            get { return _printReportDate; }

            set
            {
                _printReportDate = value;
                base.SetObjectStateModified();
            }
        }

        public Boolean PrintPageNo
        {
            get { return _printPageNo; }

            set
            {
                _printPageNo = value;
                base.SetObjectStateModified();
            }
        }

        public PaperKind PaperSize
        {
            get { return _paperSize; }

            set
            {
                _paperSize = value;
                base.SetObjectStateModified();
            }
        }

        public int PaperSizeIndex
        {
            get
            {
                // Set to -1 and incremented before each test, so the first listed size is index 0.
                // The list comes from a new PrinterSettings, so the result depends on the printer
                // available where the code runs.
                int index = -1;
                foreach (PaperSize size in new PrinterSettings().PaperSizes)
                {
                    index++;
                    // Matching is on RawKind against the numeric PaperKind value. Example: if
                    // Letter is the third size listed, the result is 2; if it is not listed, the
                    // result is -1.
                    if (size.RawKind == (int)_paperSize)
                        return index;
                }
                return -1;
            }
        }

        public PaperSize ReportPaper
        {
            get
            {
                // Uses the same matching as PaperSizeIndex, but returns the PaperSize itself.
                foreach (PaperSize size in new PrinterSettings().PaperSizes)
                {
                    if (size.RawKind == (int)_paperSize)
                        return size;
                }
                // Fallback when no listed size matches: an A4 PaperSize of 827 by 1169 hundredths
                // of an inch. _paperSize itself keeps its value.
                return new PaperSize("A4", 827, 1169);
            }
        }

        public PaperOrientationEnum PaperOrientation
        {
            get { return _paperOrientation; }

            set
            {
                _paperOrientation = value;
                base.SetObjectStateModified();
            }
        }

        public double LeftMargin
        {
            get { return _leftMargin; }

            set
            {
                _leftMargin = value;
                base.SetObjectStateModified();
            }
        }

        public double RightMargin
        {
            get { return _rightMargin; }

            set
            {
                _rightMargin = value;
                base.SetObjectStateModified();
            }
        }

        public double TopMargin
        {
            get { return _topMargin; }

            set
            {
                _topMargin = value;
                base.SetObjectStateModified();
            }
        }

        public double BottomMargin
        {
            get { return _bottomMargin; }

            set
            {
                _bottomMargin = value;
                base.SetObjectStateModified();
            }
        }

        // Not set in the constructor and not marked as a change, so it starts at 0.
        public double TotalWidth
        {
            get { return _totalWidth; }

            set { _totalWidth = value; }
        }

        [DBField("RptPosition", true)]
        public int RPTPosition
        {
            get { return _rptPosition; }

            set { _rptPosition = value; base.SetObjectStateModified(); }
        }

        [DBField("RPTQuery", true)]
        public string RPTQuery
        {
            get { return _rptQuery; }

            set
            {
                _rptQuery = value; base.SetObjectStateModified();
            }
        }

        [DBField("FormulaColumns", true)]
        public RDLReportColumnCollection FormulaColumns
        {
            // Not created in the constructor, so this stays null until a collection is assigned.
            get { return _formulaColumns; }
            set
            {
                _formulaColumns = value;
                base.SetObjectStateModified();
            }
        }

        #endregion "properties"


        #region Methods

        internal static IReportService Service
        {
            get
            {
                // Resolved through the factory on every access. RDLColumnBasedReport also uses it
                // for its column-definition search.
                return (IReportService)LocalFactory.Facory.CreateService(typeof(IReportService));
            }
        }

        public void Save(int nReportID)
        {
            // The given report ID is passed to SaveRDLReport alongside this object, separately
            // from the object's own ID.
            Service.SaveRDLReport(this, nReportID);
        }

        /// <summary>
        /// Only return report objects with basic report type only
        /// </summary>
        public static List<RDLBaseReport> GetReports()
        {
            return Service.GetRDLReports();
        }

        /// <summary>
        /// Only return report objects with basic report type only by groupID
        /// </summary>
        public static List<RDLBaseReport> GetReports(ID GroupID)
        {
            return Service.GetRDLReports(GroupID);
        }

        public static RDLReportCollection GetRDlReportHeaders(string sSearch)
        {
            return Service.GetRDlReportHeader(sSearch);
        }

        public static RDLBaseReport GetRDlReportHeader(ID reportID)
        {
            // Calls the same service method as GetRDlReport, so both names give the same result
            // for an ID.
            return Service.GetRDlReport(reportID);
        }

        public static RDLBaseReport GetRDlReport(ID reportID)
        {
            return Service.GetRDlReport(reportID);
        }

        public static void Delete(int RDLID)
        {
            Service.DeleteRDLReport(RDLID);
        }

        public static void UpdatePos(RDLBaseReport up,RDLBaseReport down)
        {
            // Both reports go to the service in a single call; RPTPosition is the property that
            // carries each report's stored position.
            Service.UpdatePos(up , down);
        }

        #region "header/footer table"

        public DataTable GetHeaderTable()
        {
            // Builds a one-row table named HeaderTable with three string columns, title, subTitle
            // and searchString, filled from the current properties.
            DataTable dtl = new DataTable("HeaderTable");

            DataColumn titleCol = new DataColumn("title", typeof(string));
            dtl.Columns.Add(titleCol);

            DataColumn subTitleCol = new DataColumn("subTitle", typeof(string));
            dtl.Columns.Add(subTitleCol);

            DataColumn sCol = new DataColumn("searchString", typeof(string));
            dtl.Columns.Add(sCol);

            // An empty row is added first and then filled through Rows[0], so the table always
            // holds exactly one row.
            dtl.Rows.Add(dtl.NewRow());
            dtl.Rows[0]["title"] = Title;
            dtl.Rows[0]["subTitle"] = SubTitle;
            dtl.Rows[0]["searchString"] = SearchString;

            return dtl;
        }

        public DataTable GetFooterTable()
        {
            // Follows the same one-row pattern as GetHeaderTable, with a single footer column.
            DataTable dtl = new DataTable("FooterTable");

            DataColumn footerCol = new DataColumn("footer", typeof(string));
            dtl.Columns.Add(footerCol);

            dtl.Rows.Add(dtl.NewRow());
            dtl.Rows[0]["footer"] = Footer;

            return dtl;
        }

        #endregion "header/footer table"

        #endregion Methods
    }

    #endregion "Class RDLBaseReport"
}
