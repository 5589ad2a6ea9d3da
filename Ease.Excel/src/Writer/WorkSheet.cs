/*
 * Collects a worksheet's rows, cells, column ranges, merged areas and display and print options in
 * memory, then serialises them as BIFF records for an Excel workbook. Cells are added through
 * AddCell, GetCell and the range helpers, which all go through GetRow. Rows sit in a list indexed
 * by row number, and the sheet tracks its first and last used row and column. Most style
 * resolution waits until saving: CreateSheetBuffer groups rows into 32-row blocks, resolves each
 * style against the owning WorkBook's fonts, formats and styles, and writes the record stream into
 * DiskBuffer. Offsets inside that buffer are relative to the sheet, so UpdateAbsoluteOffsets must
 * then be called with the sheet's base offset to complete the INDEX record.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
    public class WorkSheet
    {
        #region Private mebers...
        #region Members...

        /// <summary>
        /// Owning workbook. GetXFIndex, GetSSTIndex and new cells use its fonts, formats, styles
        /// and shared string table, so it must be set before saving, and before SetColumnStyle is
        /// given a style.
        /// </summary>
        private WorkBook _pWorkbook;
        /// <summary>
        /// Sheet bytes from the last CreateSheetBuffer. UpdateAbsoluteOffsets replaces them again
        /// after it patches the INDEX record.
        /// </summary>
        private byte[] _diskBuffer;
        private uint _diskBufferSize;

        /// <summary>
        /// Rows regrouped for writing. The first index is the slot 0..31 within a block and the
        /// second is the block. Unused row numbers leave null slots, and CalculateRowBlocks
        /// rebuilds the array on each save.
        /// </summary>
        private Row[,] _arrRowBlocks;
        /// <summary>
        /// Rows indexed directly by row number, with null for rows never touched. The list starts
        /// with 50 null slots and GetRow grows it on demand.
        /// </summary>
        private List<Row> _arrRows;
        /// <summary>
        /// Number of Row objects created by GetRow. It only grows, and zero means the sheet writes
        /// no INDEX record and no row blocks.
        /// </summary>
        private uint _totalRows;

        /// <summary>
        /// Count of 32-row blocks spanning _firstUsedRow.._lastUsedRow, set by CalculateRowBlocks
        /// and read by WriteRowBlocks.
        /// </summary>
        private ushort _totalRowBlocks;
        /// <summary>
        /// Used-range bounds kept by GetRow and AddCell. Each is only meaningful once the matching
        /// _init flag below has been cleared.
        /// </summary>
        private ushort _firstUsedRow;
        private ushort _firstUsedCol;
        private ushort _lastUsedRow;
        private ushort _lastUsedCol;
        /// <summary>
        /// Zoom in percent, where 100 means no SCL record is written.
        /// </summary>
        private ushort _scalefactor;
        
        private PrintSetup _printSetup;
        private Header _header;
        private Footer _footer;
        
        /// <summary>
        /// INDEX record written near the top of the sheet with placeholder offsets. Its
        /// StreamOffset is where UpdateAbsoluteOffsets rewrites it.
        /// </summary>
        private Index _index;
        /// <summary>
        /// DEFCOLWIDTH record, whose sheet-relative StreamOffset goes into the INDEX record.
        /// </summary>
        private DefaultColumnWidth _defCol;
        /// <summary>
        /// One DBCELL per row block, kept so UpdateAbsoluteOffsets can turn their sheet-relative
        /// positions into absolute ones.
        /// </summary>
        private DBCell[] _dbCells;
        private MergedCells _mergedCells;
        
        /// <summary>
        /// Column ranges in the order SetColumnStyle added them, and null until its first call.
        /// </summary>
        private List<Column> _columns;
        private SheetProtection _sheetProtection;
        
        private XlsBiffDimensions _dimensions;
        private XlsBiffWindow2 _window2;
        private XlsBiffCalcMode _calcmode;
        
        private UInt16 _sheetNumber;
        private String _sheetName;
        
        /// <summary>
        /// Window display flags edited by the boolean setters. They reach _window2 only when
        /// CreateSheetBuffer copies them in.
        /// </summary>
        private Window2OptionsEnum _windowOptions2;
        private ColoursEnum _gridlineColour;

        /// <summary>
        /// Protection is written only when this is non-null and non-empty.
        /// </summary>
        private String _password;
        /// <summary>
        /// Accumulates the sheet's bytes. It is replaced on each CreateSheetBuffer and reused by
        /// UpdateAbsoluteOffsets to write the INDEX record again at its recorded position.
        /// </summary>
        private BinaryWriter _bw;
        /// <summary>
        /// These stay true until the first row or column is seen, so that value sets the bound
        /// instead of being compared with the zero default. Otherwise the first used row or column
        /// would stay at 0.
        /// </summary>
        private Boolean _initFirstRow;
        private Boolean _initLastRow;
        private Boolean _initFirstCol;
        private Boolean _initLastCol;


        #endregion Members...
        #region Constructor/destructor...

        public WorkSheet()
        {
            this._initFirstRow = true;
            this._initLastRow = true;
            this._initFirstCol = true;
            this._initLastCol = true;

            this._arrRows = new List<Row>();
            // Fifty empty slots let the first rows be indexed without growing the list.
            for (Int32 i = 0; i < 50; i++)
                this._arrRows.Add(null);

            this._firstUsedRow = 0;
            this._firstUsedCol = 0;
            this._lastUsedRow = 0;
            this._lastUsedCol = 0;
            this._scalefactor = 100;

            this._window2 = new XlsBiffWindow2();
            this._dimensions = new XlsBiffDimensions();
            this._calcmode = new XlsBiffCalcMode();
            this._mergedCells = new MergedCells();
            this._printSetup = new PrintSetup();
            this._header = new Header();
            this._footer = new Footer();
            this._sheetProtection = new SheetProtection();
            this._bw = new BinaryWriter();

            this.GridLines = true;
            this.SheetHeaders = true;
            this.Visible = true;

            this._gridlineColour = ColoursEnum.SystemBorder;
            // These flags are what WINDOW2 receives unless the option setters are called after
            // construction.
            this._windowOptions2 = Window2OptionsEnum.DisplayGridLines | Window2OptionsEnum.DisplayHeaders | Window2OptionsEnum.DisplayZeroValues;

            // GridlineColour writes straight into _window2, while the option flags are copied in
            // again at save time.
            this._window2.OptionFlags = (UInt16)_windowOptions2;
            this._window2.GridlineColourIndex = (UInt16)_gridlineColour;
        }

        ~WorkSheet()
        {
            _index = null;
            _window2 = null;
            _calcmode = null;
            _dimensions = null;
            _mergedCells = null;
            _printSetup = null;
            _password = null;
            _header = null;
            _footer = null;
            _bw = null;
        }									
        #endregion Constructor/destructor...
        #endregion Private members...

        #region Public properties...
        #region Load-only Properties...

        internal UInt32 TotalRows
        {
            get { return _totalRows; }
        }

        internal UInt16 LastUsedRow
        {
            get { return _lastUsedRow; }
        }

        /// <summary>
        /// Returns a new array built from the row list, including null entries for unused row
        /// numbers.
        /// </summary>
        internal Row[] Rows
        {
            get { return _arrRows.ToArray(); }
        }

        /// <summary>
        /// Write-only; a null or empty value leaves the sheet unprotected when saved.
        /// </summary>
        internal String Password
        {
            set { this._password = value; }
        }

        /// <summary>
        /// Length of the buffer as measured at the end of CreateSheetBuffer.
        /// </summary>
        internal UInt32 SizeOnDisk
        {
            get { return _diskBufferSize; }
        }

        internal byte[] DiskBuffer
        {
            get { return _diskBuffer; }
        }

        internal UInt16 SheetNumber
        {
            get { return _sheetNumber; }
            set { _sheetNumber = value; }
        }

        internal WorkBook Workbook
        {
            get { return _pWorkbook; }
            set { _pWorkbook = value; }
        }

        #endregion Load-only Properties...
        #region Load or Retrieve Properties...

        /// <summary>
        /// Unlike the boolean options, the colour goes into the WINDOW2 record immediately; there
        /// is no getter.
        /// </summary>
        public ColoursEnum GridlineColour
        {
            set
            {
                _gridlineColour = value;
                _window2.GridlineColourIndex = (UInt16)value;
            }
        }

        /// <summary>
        /// Each boolean option sets or clears one Window2OptionsEnum flag in _windowOptions2 and
        /// leaves the other flags as they were.
        /// </summary>
        public Boolean GridLines
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | Window2OptionsEnum.DisplayGridLines);
                else
                    _windowOptions2 = (_windowOptions2 & ~Window2OptionsEnum.DisplayGridLines);
            }
        }

        public Header Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public Boolean SheetHeaders
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | (Window2OptionsEnum.DisplayHeaders));
                else
                    _windowOptions2 = (_windowOptions2 & ~(Window2OptionsEnum.DisplayHeaders));
            }
        }

        public String SheetName
        {
            get { return _sheetName; }
            set { _sheetName = value; }
        }

        public Boolean ShowFormulas
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | (Window2OptionsEnum.DisplayFormulas));
                else
                    _windowOptions2 = (_windowOptions2 & ~(Window2OptionsEnum.DisplayFormulas));
            }
        }

        public Boolean ShowZeroValues
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | (Window2OptionsEnum.DisplayZeroValues));
                else
                    _windowOptions2 = (_windowOptions2 & ~(Window2OptionsEnum.DisplayZeroValues));
            }
        }

        /// <summary>
        /// Percentage zoom. For example, 150 is written as a fraction equal to 1.5, and 100 writes
        /// nothing.
        /// </summary>
        public UInt16 ScaleFactor
        {
            set { _scalefactor = value; }
        }

        public Boolean Selected
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | (Window2OptionsEnum.Selected));
                else
                    _windowOptions2 = (_windowOptions2 & ~(Window2OptionsEnum.Selected));
            }
        }

        public Boolean Visible
        {
            set
            {
                if (value)
                    _windowOptions2 = (_windowOptions2 | (Window2OptionsEnum.DisplayVisible));
                else
                    _windowOptions2 = (_windowOptions2 & ~(Window2OptionsEnum.DisplayVisible));
            }
        }

        public Footer Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }

        public PrintSetup PrintSetup
        {
            get { return _printSetup; }
            set { _printSetup = value; }
        }

        #endregion Load or Retrieve Properties...
        #endregion Public properties...
        #region Methods...
        #region Internal methods...

        /// <summary>
        /// Serialises the sheet into _diskBuffer in this order: BOF, INDEX (only when rows exist),
        /// calculation mode, print and page records, optional protection, default column width,
        /// column records, DIMENSIONS, optional zoom, the row blocks, WINDOW2, optional merged
        /// cells and EOF. Offsets recorded here are relative to this sheet's own buffer, so
        /// UpdateAbsoluteOffsets must follow before the INDEX record holds final values.
        /// </summary>
        internal void CreateSheetBuffer()
        {
            try
            {
                byte[] pbytes;
                Int32 nRowBlocks;

                // Each Save serialises the sheet anew.
                _bw = new BinaryWriter();
                XlsBiffBOF BOF = new XlsBiffBOF();
                BOF.Type = BIFFTYPE.Worksheet;
                pbytes = BOF.GetBytes();
                _bw.WriteBytes(pbytes);
                BOF = null;

                // Must run before the INDEX record is built and before WriteRowBlocks, since both
                // depend on the block count and on the _arrRowBlocks it fills.
                nRowBlocks = CalculateRowBlocks();
                if (nRowBlocks > 0)
                {
                    // All zeros for now. DBCELL positions are only known after the row blocks are
                    // written, and UpdateAbsoluteOffsets fills them in.
                    UInt32[] offsets = new uint[nRowBlocks];
                    this._index = new Index();
                    // Remembering where INDEX starts lets UpdateAbsoluteOffsets write this record
                    // again at the same place later.
                    this._index.StreamOffset = (UInt32)this._bw.Position;
                    this._index.FirstRowUsed = _firstUsedRow;
                    this._index.LastRowUsed = _lastUsedRow;
                    // Placeholder, later replaced with the DEFCOLWIDTH position plus the sheet's
                    // base offset.
                    this._index.DefColumnRecordOffset = 0;
                    this._index.DBCellOffsets = offsets;

                    pbytes = this._index.WriteRecord();
                    _bw.WriteBytes(pbytes);
                }

                pbytes = _calcmode.GetBytes();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.WriteRecord_PRINTHEADER();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.WriteRecord_PRINTGRID();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.WriteRecord_WSBOOL();
                _bw.WriteBytes(pbytes);

                pbytes = _header.WriteRecord();
                _bw.WriteBytes(pbytes);

                pbytes = _footer.WriteRecord();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.WriteRecord_HCENTER();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.Writerecord_VCENTER();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.Writerecord_LMARGIN();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.Writerecord_RMARGIN();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.Writerecord_TMARGIN();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.Writerecord_BMARGIN();
                _bw.WriteBytes(pbytes);

                pbytes = _printSetup.WriteRecord_SETUP();
                _bw.WriteBytes(pbytes);

                // ProtectSheet is applied to the stored password here at save time, not when
                // Password is set.
                if (_password != null && _password.Length > 0)
                {
                    this._sheetProtection.ProtectSheet(_password);
                    pbytes = _sheetProtection.WriteRecord();
                    _bw.WriteBytes(pbytes);
                }

                this._defCol = new DefaultColumnWidth();
                // The position is recorded before writing, so it points at the start of the
                // DEFCOLWIDTH record.
                this._defCol.StreamOffset = (UInt32)this._bw.Position;

                pbytes = this._defCol.WriteRecord();
                _bw.WriteBytes(pbytes);

                Int32 ncols = 0;
                if (_columns != null)
                {
                    ncols = _columns.Count;
                    for (Int32 i = 0; i < ncols; i++)
                    {
                        pbytes = _columns[i].WriteRecord();
                        _bw.WriteBytes(pbytes);
                    }
                }

                // DIMENSIONS takes one past the last used row and column. With rows 0..9 and
                // columns 2..4 used, it records rows 0 to 10 and columns 2 to 5.
                _dimensions.FirstRow = (UInt32)(_firstUsedRow < 0 ? 0 : _firstUsedRow);
                _dimensions.FirstColumn = (UInt16)(_firstUsedCol < 0 ? 0 : _firstUsedCol);
                _dimensions.LastRow = (UInt32)(_lastUsedRow + 1);
                _dimensions.LastColumn = (UInt16)(_lastUsedCol + 1);
                pbytes = _dimensions.GetBytes();
                _bw.WriteBytes(pbytes);

                // Only a non-default zoom is written. For example, 75 becomes 0.75, and
                // Global.MakeFraction sets the numerator and denominator from it.
                if (_scalefactor != 100)
                {
                    UInt16 numerator = 0;
                    UInt16 denominator = 0;
                    XlsBiffSCL SCL = new XlsBiffSCL();
                    Decimal sf = _scalefactor / 100M;
                    Global.MakeFraction(sf, ref numerator, ref denominator);
                    SCL.Numerator = numerator;
                    SCL.Denominator = denominator;
                    pbytes = SCL.GetBytes();
                    _bw.WriteBytes(pbytes);
                }

                // Row blocks go after DIMENSIONS and before WINDOW2. WriteRowBlocks also fills
                // _dbCells, which UpdateAbsoluteOffsets needs.
                this.WriteRowBlocks(_bw);
                // Copies the option flags gathered by the boolean setters into the record just
                // before writing it.
                _window2.OptionFlags = (UInt16)_windowOptions2;
                pbytes = _window2.GetBytes();
                _bw.WriteBytes(pbytes);

                if (_mergedCells.Total > 0)
                {
                    pbytes = _mergedCells.WriteRecord();
                    _bw.WriteBytes(pbytes);
                }

                // The EOF record closes the sheet's record stream, so it is written last.
                string EOF = "0A000000";
                _bw.WriteBytes(Global.WriteBytes(EOF));

                // _diskBufferSize is assigned only here.
                _diskBuffer = _bw.Stream;
                _diskBufferSize = (UInt32)_diskBuffer.Length;
            }
            catch (Exception x)
            {
                // The original exception is reduced to its message and is not attached as an inner
                // exception.
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + "{Excel8}.{WorkSheet}.{CreateSheetBuffer}" + Environment.NewLine
                    + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// Turns the sheet-relative offsets recorded during CreateSheetBuffer into absolute ones by
        /// adding offset, then writes the INDEX record again and refreshes _diskBuffer. It must be
        /// called after CreateSheetBuffer, because _defCol and _dbCells come from it. A sheet
        /// without rows has no INDEX and returns at once. For example, a DBCELL at sheet position
        /// 400 with offset 2000 is stored as 2400.
        /// </summary>
        internal void UpdateAbsoluteOffsets(Int32 offset)
        {
            if (this._index == null)
                return;

            this._index.DefColumnRecordOffset = (UInt32)(this._defCol.StreamOffset + offset);

            // Built with the same length as the placeholder array, so the new INDEX record carries
            // as many entries as the one written first.
            UInt32[] offsets = new UInt32[this._index.DBCellOffsets.Length];
            for (Int32 i = 0; i < offsets.Length; i++)
            {
                offsets[i] = (UInt32)(this._dbCells[i].StreamOffset + offset);
            }

            this._index.DBCellOffsets = offsets;
            byte[] pbytes = this._index.WriteRecord();
            // Positions the writer at the INDEX record's recorded start before the new bytes are
            // written.
            this._bw.Position = (Int32)this._index.StreamOffset;
            this._bw.WriteBytes(pbytes);

            this._diskBuffer = _bw.Stream;
        }

        /// <summary>
        /// This returns the style index of the first column range containing the column, or 15 when
        /// none matches. Column ranges and the column index are both 0-based.
        /// </summary>
        internal UInt16 GetColumnStyleIndex(UInt16 columnIndex)
        {
            UInt16 nStyleIndex = 15;

            if (_columns == null || _columns.Count <= 0)
                return nStyleIndex;

            // Ranges are checked in insertion order, so when SetColumnStyle ranges overlap the
            // earliest one wins. For example, ranges 0-5 then 3-8 give column 4 the first range's
            // style.
            for (Int32 i = 0; i < _columns.Count; i++)
            {
                if (columnIndex >= _columns[i].FromColumn && columnIndex <= _columns[i].ToColumn)
                    return _columns[i].StyleIndex;
            }

            return nStyleIndex;
        }

        #endregion Internal methods...
        #region Column arrays/row arrays...

        /// <summary>
        /// Writes one formula cell per column from columnFrom to columnTo on rowNumber, each
        /// applying the function named by type to its own column between rows sumFrom and sumTo.
        /// For a column whose letters are X, with SUM, 2 and 9, the cell gets =SUM(X2:X9). The row
        /// numbers go into the reference unchanged.
        /// </summary>
        private void AddSummaryRow(String type, UInt16 columnFrom, UInt16 columnTo, UInt16 sumFrom, UInt16 sumTo, UInt16 rowNumber, CellStyle cellStyle)
        {
            String sFormula = null;
            UInt16 nColumnNumber;

            for (nColumnNumber = columnFrom; nColumnNumber <= columnTo; nColumnNumber++)
            {
                String sCol = Global.ConvertColNumToString(nColumnNumber);
                sFormula = String.Format("={0}({1}{2}:{3}{4})", type, sCol, sumFrom, sCol, sumTo);
                Cell c = this.AddCell(nColumnNumber, rowNumber, sFormula, cellStyle);
                c.Workbook = this.Workbook;
            }
        }

        /// <summary>
        /// Splits the row numbers from _firstUsedRow to _lastUsedRow into blocks of 32 consecutive
        /// numbers, counting unused numbers inside that span too. It stamps each existing row with
        /// its 1-based block number and lays the rows out in _arrRowBlocks. For example, used rows
        /// 5 to 70 cover 66 numbers, giving blocks 5-36, 37-68 and 69-70, so it returns 3. It
        /// returns 0 without touching _totalRowBlocks when no rows were created.
        /// </summary>
        private Int32 CalculateRowBlocks()
        {
            Int32 nRowInBlock;
            Int32 i;
            Row r;

            try
            {
                if (_totalRows == 0) return 0;

                nRowInBlock = 1;
                _totalRowBlocks = 1;

                for (i = _firstUsedRow; i <= _lastUsedRow; i++)
                {
                    // nRowInBlock is the 1-based position the current row would take. Reaching 33
                    // starts a new block, so every block but the last holds exactly 32 row
                    // numbers.
                    if (nRowInBlock > 32)
                    {
                        _totalRowBlocks++;
                        nRowInBlock = 1;
                    }

                    // Null slots still advance the position, because blocks are counted by row
                    // number, not by rows present.
                    if (_arrRows[i] != null)
                    {
                        r = _arrRows[i];
                        r.RowBlock = _totalRowBlocks;
                    }

                    nRowInBlock++;
                }

                //Get memory for rowblock array
                _arrRowBlocks = new Row[32, _totalRowBlocks];

                // The second pass uses 0-based slot and block indices. The slot wraps after 31,
                // matching the 32-row split of the first pass.
                Int32 nBlockNumber = 0;
                nRowInBlock = 0;

                for (i = _firstUsedRow; i <= _lastUsedRow; i++)
                {
                    _arrRowBlocks[nRowInBlock, nBlockNumber] = _arrRows[i];
                    nRowInBlock++;

                    if (nRowInBlock > 31)
                    {
                        nRowInBlock = 0;
                        nBlockNumber++;
                    }
                }

                return _totalRowBlocks;
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{CalculateRowBlocks}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Source);
            }
        }

        /// <summary>
        /// Passes the cell value's text to the workbook's shared string table and returns the index
        /// AddString gives back. WriteRowBlocks calls it only for LABEL cells.
        /// </summary>
        private UInt32 GetSSTIndex(Cell cell)
        {
            return this.Workbook.SharedStringTable.AddString(cell.Value.ToString());
        }

        /// <summary>
        /// Resolves a CellStyle to a style index in the owning workbook. It first finds or creates
        /// the font and the format, writing their indices into cellStyle itself. It then looks for
        /// a matching entry in Styles by position and falls back to CreateNewStyle. Because the
        /// style search runs last, each comparison sees the font and format indices already filled
        /// in.
        /// </summary>
        private UInt16 GetXFIndex(CellStyle cellStyle)
        {
            Int16 cellStyleIndex = -1;
            Boolean bMatchFound;
            ExcelFont f;
            Int32 i;

            try
            {
                bMatchFound = false;
                i = 0;

                // DefaultFonts are numbered from 0 in enumeration order.
                foreach (ExcelFont ef in _pWorkbook.DefaultFonts)
                {
                    f = ef;
                    if (f.Match(cellStyle.Font))
                    {
                        cellStyle.FontIndex = (UInt16)i;
                        bMatchFound = true;
                        break;
                    }

                    i++;
                }

                if (!bMatchFound)
                {
                    // Fonts in the workbook's Fonts list are numbered starting at 5, not counting
                    // on from the number of default fonts.
                    i = 5;
                    foreach (ExcelFont ef in this._pWorkbook.Fonts)
                    {
                        f = ef;
                        if (f.Match(cellStyle.Font))
                        {
                            cellStyle.FontIndex = (UInt16)i;
                            bMatchFound = true;
                            break;
                        }

                        i++;
                    }
                }

                if (!bMatchFound)
                    cellStyle.FontIndex = (UInt16)_pWorkbook.CreateNewFont(cellStyle.Font);

                bMatchFound = false;
                // Formats carry their own Index, so the match takes f2.Index rather than the
                // format's position in the list.
                foreach (Format f2 in _pWorkbook.Formats)
                {
                    if (f2.Match(cellStyle.Format))
                    {
                        cellStyle.FormatIndex = f2.Index;
                        bMatchFound = true;
                        break;
                    }
                }

                if (!bMatchFound)
                    cellStyle.FormatIndex = (UInt16)_pWorkbook.CreateNewFormat(cellStyle.Format);

                i = 0;
                bMatchFound = false;

                // The style index is the position of the first matching entry in Styles.
                foreach (CellStyle cs in this._pWorkbook.Styles)
                {
                    if (cs.Match(cellStyle))
                    {
                        cellStyleIndex = (Int16)i;
                        bMatchFound = true;
                        break;
                    }

                    i++;
                }

                if (!bMatchFound)
                    cellStyleIndex = (Int16)_pWorkbook.CreateNewStyle(cellStyle);

                return (UInt16)cellStyleIndex;
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8Core}.{Worksheet}.{GetXFIndex}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// For each 32-row block, writes all its ROW records, then the cell records of those rows
        /// in the same order, then a DBCELL record. streamMark holds the start of each block so the
        /// DBCELL can store the distance back to it. Styles are resolved here at save time, so
        /// Workbook must be set. The DBCells are kept in _dbCells for UpdateAbsoluteOffsets.
        /// </summary>
        private void WriteRowBlocks(BinaryWriter bw)
        {
            try
            {
                byte[] pbytes;
                Row r = null;
                Cell c = null;

                DBCell dbcell = null;
                UInt32[] CellOffsets = null;
                Int32 streamMark;
                Int32 i, j;
                Int32 nCellCount;

                // Zero blocks means no rows were created, so no ROW, cell or DBCELL records are
                // written.
                if (_totalRowBlocks <= 0) return;

                _dbCells = new DBCell[_totalRowBlocks];

                for (Int32 nRowBlockIndex = 0; nRowBlockIndex < _totalRowBlocks; nRowBlockIndex++)
                {
                    streamMark = bw.Position;
                    nCellCount = 0;

                    for (i = 0; i < 32; i++)
                    {
                        r = this._arrRowBlocks[i, nRowBlockIndex];

                        if (r != null)
                        {
                            // Double or thick top and bottom row borders set the row's extra-space
                            // flags before the ROW record is written, so the record includes them.
                            if (r.Style.TopLineStyle == LineStyleEnum.Double || r.Style.TopLineStyle == LineStyleEnum.Thick)
                                r.AdditionalSpaceAbove = true;

                            if (r.Style.BottomLineStyle == LineStyleEnum.Double || r.Style.BottomLineStyle == LineStyleEnum.Thick)
                                r.AdditionalSpaceBelow = true;

                            // Only a style that was changed is resolved; otherwise the row keeps
                            // its current StyleIndex.
                            if (r.Style.StyleUpdated)
                                r.StyleIndex = GetXFIndex(r.Style);

                            r.StreamPosition = bw.Position;

                            // Cell borders are checked before the ROW record is written, so a
                            // thick border on any cell also sets the row's extra-space flags.
                            for (j = r.FirstUsedCol; j <= r.LastUsedCol; j++)
                            {
                                c = r.Cell(j);

                                if (c != null)
                                {
                                    if (c.HasThickBorderAbove) r.AdditionalSpaceAbove = true;
                                    if (c.HasThickBorderBelow) r.AdditionalSpaceBelow = true;
                                }
                            }

                            pbytes = r.WriteRecord();
                            bw.WriteBytes(pbytes);
                            // Here nCellCount counts the non-null rows in the block, not cells;
                            // that count sizes CellOffsets below.
                            nCellCount++;
                        }
                    }

                    if (nCellCount > 0)
                    {
                        CellOffsets = new UInt32[nCellCount];
                        nCellCount = 0;

                        // This second pass over the same slots writes the cell records after all
                        // the block's ROW records.
                        for (i = 0; i < 32; i++)
                        {
                            r = _arrRowBlocks[i, nRowBlockIndex];

                            if (r != null)
                            {
                                for (j = r.FirstUsedCol; j <= r.LastUsedCol; j++)
                                {
                                    c = r.Cell(j);

                                    if (c != null)
                                    {
                                        if (c.HasThickBorderAbove) r.AdditionalSpaceAbove = true;
                                        if (c.HasThickBorderBelow) r.AdditionalSpaceBelow = true;

                                        // Text cells need their shared string index before
                                        // WriteCell serialises them.
                                        if (c.CellType == ExcelCellTypeEnum.LABEL)
                                            c.SSTindex = GetSSTIndex(c);

                                        // A cell's style is chosen in this order. Its own changed
                                        // style comes first. Otherwise, when the row style index
                                        // is 15, the column style from GetColumnStyleIndex is
                                        // used, which itself falls back to 15. Otherwise the cell
                                        // takes the row's style. For example, a cell in column 3
                                        // of an unstyled row, with a column range 2-4 at style 21,
                                        // gets 21.
                                        if (c.Style.StyleUpdated == true)
                                            c.StyleIndex = GetXFIndex(c.Style);
                                        else
                                        {
                                            if (r.StyleIndex == 15)
                                                c.StyleIndex = GetColumnStyleIndex((ushort)j);
                                            else
                                                c.StyleIndex = r.StyleIndex;
                                        }

                                        pbytes = c.WriteCell();
                                        bw.WriteBytes(pbytes);
                                    }
                                }

                                nCellCount++;
                            }
                        }
                    }

                    dbcell = new DBCell();
                    // RowOffset is the byte distance from the block's start to this DBCELL.
                    // StreamOffset stays sheet-relative until UpdateAbsoluteOffsets adds the base
                    // offset.
                    dbcell.RowOffset = bw.Position - streamMark;
                    dbcell.StreamOffset = (UInt32)bw.Position;

                    if (nCellCount > 0)
                        dbcell.CellOffsets = CellOffsets;

                    pbytes = dbcell.WriteRecord();
                    bw.WriteBytes(pbytes);

                    _dbCells[nRowBlockIndex] = dbcell;
                }
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{WorkSheet}.{WriteRowBlocks}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        #endregion Column arrays/row arrays...
        #region Public methods...

        /// <summary>
        /// Fills columns columnFrom..columnTo on one row with values taken in order. Surplus values
        /// are ignored, and columns without a value get a cell with none. For columns 2 to 5 and
        /// two values, columns 2 and 3 get the values and columns 4 and 5 become empty cells.
        /// </summary>
        public void AddCells(UInt16 columnFrom, UInt16 columnTo, UInt16 rowNumber, CellStyle cellStyle, params object[] values)
        {
            Int32 i = 0;
            Cell c;

            for (UInt16 nColumnNumber = columnFrom; nColumnNumber <= columnTo; nColumnNumber++)
            {
                object v = null;
                if (i < values.Length)
                    v = values[i];

                c = this.AddCell(nColumnNumber, rowNumber, v, cellStyle);

                i++;
            }
        }

        public Cell AddCell(UInt16 columnNumber, UInt16 rowNumber)
        {
            return AddCell(columnNumber, rowNumber, null, null);
        }

        public Cell AddCell(UInt16 columnNumber, UInt16 rowNumber, Object value)
        {
            return AddCell(columnNumber, rowNumber, value, null);
        }

        public Cell AddCell(UInt16 columnNumber, UInt16 rowNumber, CellStyle cellStyle)
        {
            return AddCell(columnNumber, rowNumber, null, cellStyle);
        }

        /// <summary>
        /// Every AddCell overload ends here. The row is fetched or created, the row's and sheet's
        /// used-column bounds are widened, and a new Cell carrying the workbook, sheet number,
        /// position, value and style is stored in the row. A null value or style leaves the Cell's
        /// own default in place.
        /// </summary>
        public Cell AddCell(UInt16 columnNumber, UInt16 rowNumber, Object value, CellStyle cellStyle)
        {
            try
            {
                Row excelRow = this.GetRow(rowNumber);

                excelRow.SetFirstLastCol(columnNumber);

                // The first cell on the sheet sets both column bounds outright; later cells only
                // widen them.
                if (_initFirstCol)
                {
                    _firstUsedCol = columnNumber;
                    _initFirstCol = false;
                }
                else if (columnNumber < _firstUsedCol)
                    _firstUsedCol = columnNumber;

                if (_initLastCol)
                {
                    _lastUsedCol = columnNumber;
                    _initLastCol = false;
                }
                else if (columnNumber > _lastUsedCol)
                    _lastUsedCol = columnNumber;

                Cell cell = new Cell();
                cell.Workbook = this.Workbook;
                cell.SheetNumber = _sheetNumber;
                cell.RowNumber = rowNumber;
                cell.ColumnNumber = columnNumber;

                if (value != null)
                    cell.Value = value;

                if (cellStyle != null)
                    cell.Style = cellStyle;

                excelRow.AddCell(columnNumber, cell);

                return cell;
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{AddCell}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// Places a one- or two-dimensional array on the sheet starting at columnNumber, rowNumber.
        /// Anything that is not an array, or has a higher rank, is ignored without error. The
        /// element type is chosen from the lower-cased type name, so Int32[] becomes "int32[]" and
        /// matches "int". Arrays of other element types, such as Boolean, add no cells.
        /// </summary>
        public void AddTable(UInt16 columnNumber, UInt16 rowNumber, CellStyle cellStyle, Object array)
        {
            if (!array.GetType().IsArray)
                return;

            Int32 rank = array.GetType().GetArrayRank();
            if (rank < 1 || rank > 2)
                return;

            try
            {
                UInt16 nColNo, nRowNo;

                nRowNo = rowNumber;
                nColNo = columnNumber;

                String sType = array.GetType().Name.ToLower();

                if (rank == 1)
                {
                    // A one-dimensional array runs down a single column, one row per element.
                    if (sType.StartsWith("string"))
                    {
                        String[] arr = (string[])array;

                        for (Int32 i = 0; i < arr.Length; i++)
                        {
                            this.AddCell(nColNo, nRowNo, arr[i], cellStyle);
                            nRowNo++;
                        }
                    }
                    else if (sType.StartsWith("double") || sType.StartsWith("decimal") || sType.StartsWith("int") || sType.StartsWith("single") || sType.StartsWith("byte"))
                    {
                        // The type is chosen by a prefix of the type name; each value keeps its type.
                        Array arr = (Array)array;

                        for (Int32 i = 0; i < arr.Length; i++)
                        {
                            this.AddCell(nColNo, nRowNo, arr.GetValue(i), cellStyle);
                            nRowNo++;
                        }
                    }

                    return;
                }

                // dims = 2
                if (sType.StartsWith("string"))
                {
                    // In two dimensions the first index selects the column and the second the row.
                    // A [2,3] array placed at column 1, row 4 fills columns 1-2 and rows 4-6, with
                    // arr[1,0] at column 2, row 4.
                    String[,] arr = (String[,])array;
                    nColNo = columnNumber;

                    for (Int32 c = 0; c <= arr.GetUpperBound(0); c++)
                    {
                        nRowNo = rowNumber;
                        for (Int32 r = 0; r <= arr.GetUpperBound(1); r++)
                        {
                            this.AddCell(nColNo, nRowNo, arr[c, r], cellStyle);
                            nRowNo++;
                        }
                        nColNo++;
                    }
                }
                else if (sType.StartsWith("double") || sType.StartsWith("decimal") || sType.StartsWith("int") || sType.StartsWith("single") || sType.StartsWith("byte"))
                {
                    Array arr = (Array)array;
                    nColNo = columnNumber;

                    for (Int32 c = 0; c <= arr.GetUpperBound(0); c++)
                    {
                        nRowNo = rowNumber;
                        for (Int32 r = 0; r <= arr.GetUpperBound(1); r++)
                        {
                            this.AddCell(nColNo, nRowNo, arr.GetValue(c, r), cellStyle);
                            nRowNo++;
                        }
                        nColNo++;
                    }
                }
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{AddTable}" + Environment.NewLine
                    + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// AverageRows, CountRows and SumRows differ only in the function name passed to
        /// AddSummaryRow.
        /// </summary>
        public void AverageRows(UInt16 columnFrom, UInt16 columnTo, UInt16 sumFrom, UInt16 sumTo, UInt16 rowNumber, CellStyle cellStyle)
        {
            this.AddSummaryRow("AVERAGE", columnFrom, columnTo, sumFrom, sumTo, rowNumber, cellStyle);
        }

        public void CountRows(UInt16 columnFrom, UInt16 columnTo, UInt16 sumFrom, UInt16 sumTo, UInt16 rowNumber, CellStyle cellStyle)
        {
            this.AddSummaryRow("COUNT", columnFrom, columnTo, sumFrom, sumTo, rowNumber, cellStyle);
        }

        public void SumRows(UInt16 columnFrom, UInt16 columnTo, UInt16 sumFrom, UInt16 sumTo, UInt16 rowNumber, CellStyle cellStyle)
        {
            this.AddSummaryRow("SUM", columnFrom, columnTo, sumFrom, sumTo, rowNumber, cellStyle);
        }

        /// <summary>
        /// Removes each cell in the rectangle through its row. GetRow creates any row in the range
        /// that does not exist yet. Such a row is counted in TotalRows and can widen the used-row
        /// bounds even though it holds no cells.
        /// </summary>
        public void DeleteCells(UInt16 firstColumn, UInt16 firstRow, UInt16 lastColumn, UInt16 lastRow)
        {
            UInt16 c, r;

            for (r = firstRow; r <= lastRow; r++)
            {
                Row row = GetRow(r);
                for (c = firstColumn; c <= lastColumn; c++)
                    row.DeleteCell(c);
            }
        }

        /// <summary>
        /// Returns the row stored at index rowNumber, creating it on first use. Creating a row sets
        /// its sheet and row numbers, widens the sheet's used-row bounds and increments _totalRows.
        /// Fetching an existing row changes nothing.
        /// </summary>
        public Row GetRow(UInt16 rowNumber)
        {
            try
            {
                UInt32 nIndex;

                //Array begins at Pos 0
                nIndex = rowNumber;

                if (nIndex >= _arrRows.Count)
                {
                    // The list grows to ten slots past the requested row, so nearby rows do not
                    // each force growth. For example, row 60 on a 50-slot list grows it to 70
                    // slots.
                    while (_arrRows.Count < rowNumber + 10)
                        _arrRows.Add(null);
                }

                if (_arrRows[(Int32)nIndex] != null)
                    return _arrRows[(Int32)nIndex];

                Row r = new Row();
                _arrRows[(Int32)nIndex] = r;
                r.SheetNumber = _sheetNumber;
                r.RowNumber = rowNumber;
                // The first row created sets both bounds outright, so the initial zero does not
                // remain as the first used row.
                if (_initFirstRow)
                {
                    _initFirstRow = false;
                    _firstUsedRow = rowNumber;
                }
                else if (rowNumber < _firstUsedRow)
                    _firstUsedRow = rowNumber;

                if (_initLastRow)
                {
                    _lastUsedRow = rowNumber;
                    _initLastRow = false;
                }
                else if (rowNumber > _lastUsedRow)
                    _lastUsedRow = rowNumber;

                _totalRows++;

                return r;
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{GetRow}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// This returns an existing cell or creates one at the same column and row.
        /// </summary>
        public Cell GetCell(UInt16 columnNumber, UInt16 rowNumber)
        {
            try
            {
                Row row = GetRow(rowNumber);
                // This widens the row's column range even when the cell already exists.
                row.SetFirstLastCol(columnNumber);

                Cell result = row.Cell(columnNumber);

                if (result == null)
                {
                    result = this.AddCell(columnNumber, rowNumber);
                    row.AddCell(columnNumber, result);
                }

                return result;
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{GetCell}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// Records the rectangle in the merged-cells list, then copies the top-left cell's four
        /// border styles to the edges of the rectangle. Every other position gets a fresh cell from
        /// AddCell, with no value, whose outer sides take the matching border. Merging columns 1-3
        /// and rows 2-3 gives the cell at column 3, row 3 the right and bottom styles, and the cell
        /// at column 2, row 2 only the top style.
        /// </summary>
        public void MergeCells(UInt16 firstColumn, UInt16 firstRow, UInt16 lastColumn, UInt16 lastRow)
        {
            try
            {
                // Arguments go in row-first order here, unlike this method's column-first
                // parameters.
                this._mergedCells.AddMergedCells(firstRow, lastRow, firstColumn, lastColumn);
                Cell c = GetCell(firstColumn, firstRow);
                if (c == null) return;

                CellStyle cs = c.Style;
                LineStyleEnum nBorderTopStyle = cs.TopLineStyle;
                LineStyleEnum nBorderLeftStyle = cs.LeftLineStyle;
                LineStyleEnum nBorderBottomStyle = cs.BottomLineStyle;
                LineStyleEnum nBorderRightStyle = cs.RightLineStyle;

                for (UInt16 column = firstColumn; column <= lastColumn; column++)
                {
                    for (UInt16 row = firstRow; row <= lastRow; row++)
                    {
                        if (column == firstColumn && row == firstRow)
                            continue;

                        c = this.AddCell(column, row);
                        if (column == firstColumn)
                            c.Style.LeftLineStyle = nBorderLeftStyle;

                        if (column == lastColumn)
                            c.Style.RightLineStyle = nBorderRightStyle;

                        if (row == firstRow)
                            c.Style.TopLineStyle = nBorderTopStyle;

                        if (row == lastRow)
                            c.Style.BottomLineStyle = nBorderBottomStyle;
                    }
                }
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{MergeCells}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// Draws a box around the rectangle, creating any missing cells through GetCell. Each cell
        /// gets a clone of its style with the all-sides border cleared and only the sides on the
        /// rectangle's outline set. For columns 1-3 and rows 1-2, the cell at column 2, row 1 gets
        /// only a top line, and the cell at column 1, row 2 gets left and bottom lines.
        /// </summary>
        public void AddBorder(UInt16 columnFrom, UInt16 rowFrom, UInt16 columnTo, UInt16 rowTo, LineStyleEnum borderStyle, ColoursEnum borderColour)
        {
            try
            {
                for (UInt16 column = columnFrom; column <= columnTo; column++)
                {
                    for (UInt16 row = rowFrom; row <= rowTo; row++)
                    {
                        Cell c = this.GetCell(column, row);
                        CellStyle cs = c.Style.Clone();
                        cs.BorderColour = ColoursEnum.None;
                        cs.BorderLineStyle = LineStyleEnum.None;

                        if (column == columnFrom)
                        {
                            cs.LeftLineStyle = borderStyle;
                            cs.LeftLineColour = borderColour;
                        }

                        if (row == rowFrom)
                        {
                            cs.TopLineStyle = borderStyle;
                            cs.TopLineColour = borderColour;
                        }

                        if (column == columnTo)
                        {
                            cs.RightLineStyle = borderStyle;
                            cs.RightLineColour = borderColour;
                        }

                        if (row == rowTo)
                        {
                            cs.BottomLineStyle = borderStyle;
                            cs.BottomLineColour = borderColour;
                        }

                        c.Style = cs;
                    }
                }
                GC.Collect();
            }
            catch (Exception x)
            {
                throw new Exception("An Unexpected Error has occured in " + Environment.NewLine
                    + Environment.NewLine + "{Excel8}.{ExcelWorksheet}.{AddBorder}" + Environment.NewLine
                    + Environment.NewLine + "Error :- " + x.Message);
            }
        }

        /// <summary>
        /// The shorter overloads fill in defaults: width 8, no style and not hidden.
        /// </summary>
        public void SetColumnStyle(UInt16 fromColumn, UInt16 toColumn)
        {
            this.SetColumnStyle(fromColumn, toColumn, 8, null, false);
        }

        public void SetColumnStyle(UInt16 fromColumn, UInt16 toColumn, UInt16 characterWidth)
        {
            this.SetColumnStyle(fromColumn, toColumn, characterWidth, null, false);
        }

        public void SetColumnStyle(UInt16 fromColumn, UInt16 toColumn, CellStyle style)
        {
            this.SetColumnStyle(fromColumn, toColumn, 8, style, false);
        }

        public void SetColumnStyle(UInt16 fromColumn, UInt16 toColumn, Boolean hidden)
        {
            this.SetColumnStyle(fromColumn, toColumn, 8, null, hidden);
        }

        /// <summary>
        /// Appends one column range. Without a style the range gets style index 10; with one,
        /// GetXFIndex resolves it against the workbook, which must already be set.
        /// GetColumnStyleIndex takes the first matching range, so a later call covering an already
        /// covered column does not change that column's cell style.
        /// </summary>
        public void SetColumnStyle(UInt16 fromColumn, UInt16 toColumn, UInt16 characterWidth, CellStyle style, Boolean hidden)
        {
            Int32 nStyleIndex = -1;

            if (this._columns == null)
                _columns = new List<Column>();

            // A placeholder is appended first, then replaced by the configured Column at the end
            // of the list.
            _columns.Add(new Column());
            if (style == null)
                nStyleIndex = 10;
            else
                nStyleIndex = GetXFIndex(style);

            Column col = new Column();
            col.SetColumnStyle(fromColumn, toColumn, characterWidth, (UInt16)nStyleIndex, hidden);
            _columns[_columns.Count - 1] = col;
        }

        /// <summary>
        /// Assigns cellStyle to every cell in the rectangle, creating missing cells through
        /// GetCell; rows are visited inside each column.
        /// </summary>
        public void SetStyle(UInt16 columnFrom, UInt16 rowFrom, UInt16 columnTo, UInt16 rowTo, CellStyle cellStyle)
        {
            for (UInt16 nColNo = columnFrom; nColNo <= columnTo; nColNo++)
            {
                for (UInt16 nRowo = rowFrom; nRowo <= rowTo; nRowo++)
                {
                    Cell c = GetCell(nColNo, nRowo);
                    c.Style = cellStyle;
                }
            }
        }

        #endregion Public methods...
        #endregion Methods...
    }
}
