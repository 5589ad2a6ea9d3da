/*
 * Builds an Excel workbook in memory and saves it as a single Workbook stream inside a compound
 * file. Sheets, fonts, number formats, cell styles, the shared string table and extern sheet data
 * are gathered on this object, while the sheet collection and default font are also assigned to
 * static Global members. Save runs a fixed order: resolve formulas, pick an active sheet, build
 * each sheet buffer, write the global records, patch each bound sheet record with its sheet's
 * offset, append the sheet buffers, then write to disk. SetActiveSheet and SetDefaultFont take
 * effect only once per book.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Data;
using Ease.Excel.Common;
using System.Collections;

namespace Ease.Excel.Writer
{
	public class WorkBook {
		private string _fileName;
		private uint _workbookSizeOnDisk;

		private bool _openExcel;
		/// <summary>
		/// Guards SetDefaultFont; once set, Save's own call with Tahoma 10 adds no fonts, so a
		/// caller's earlier choice survives.
		/// </summary>
		private bool _fontsCreated;
		/// <summary>
		/// Set by the first successful SetActiveSheet; Save's call for sheet 0 is then a no-op.
		/// </summary>
		private bool _activeSheetSet;

		/// <summary>
		/// Filled in step with _sheets by CreateSheet, so entry i describes sheet i; Save relies on
		/// this pairing when it adds up each sheet's SizeOnDisk.
		/// </summary>
		private List<BoundSheet> _boundSheets;
		private Worksheets _sheets;
		private List<ExcelFont> _defaultFonts;
		private List<ExcelFont> _fonts;
		private List<Format> _formats;
		private List<CellStyle> _cellStyles;
		private SST _SST;
		private ExternSheet _externSheet;
		private XlsBiffBOF _bof;
		private XlsBiffWindow1 _window1;
		private XlsBiffSupBook _supBook;
		/// <summary>
		/// Copied onto every sheet in Save when non-empty; a null or empty value leaves ws.Password
		/// unassigned.
		/// </summary>
		private string _password;
		public WorkBook() {
			_workbookSizeOnDisk = 0;
			_sheets = new Worksheets();
			_defaultFonts = new List<ExcelFont>();
			_fonts = new List<ExcelFont>();
			_formats = new List<Format>();
			_cellStyles = new List<CellStyle>();
			_boundSheets = new List<BoundSheet>();
			_SST = new SST();
			_supBook = new XlsBiffSupBook();
			_externSheet = new ExternSheet();
			_bof = new XlsBiffBOF();
			_window1 = new XlsBiffWindow1();
			// Start value only: if no SetActiveSheet call has succeeded, Save's SetActiveSheet(0)
			// replaces it with 0 whenever there is at least one sheet.
			_window1.ActiveTab = 1;
			// Each new WorkBook assigns its own collection to this static member, replacing what
			// an earlier instance assigned.
			Global.ExcelWorkSheets = _sheets;
			_externSheet.Workbook = this;
			// Runs before any caller style is added, so the defaults fill indexes 0 to 20 and the
			// first CreateNewStyle result is 21.
			CreateDefaultsCellStyles();
			// Arial 10 lasts only until Save: unless SetDefaultFont was called first, Save's
			// SetDefaultFont call sets Global.DefaultFont to Tahoma 10.
			Global.DefaultFont.Name = "Arial";
			Global.DefaultFont.Size = 10;
		}
		/// <summary>
		/// Gathers every formula and number cell of every sheet into two tables keyed by sheet and
		/// cell, then retries the formulas until a pass makes no progress; returns true only when
		/// every formula resolved.
		/// </summary>
		internal bool Calculate()
		{
			try {
                Hashtable formulaCells = new Hashtable();
                Hashtable numberCells = new Hashtable();

                foreach (WorkSheet ws in _sheets)
                {
					if (ws.TotalRows == 0){
                        continue ;
                    }

                    var arrExcelRows = ws.Rows;
					for (int iExcelRowIndex = 0; iExcelRowIndex <= (ws.LastUsedRow); iExcelRowIndex++)
					{
						Row excelRow = arrExcelRows[iExcelRowIndex];
						if (excelRow == null){
                            continue;
                        }

                        for (int iExcelColIndex = excelRow.FirstUsedCol; iExcelColIndex <= excelRow.LastUsedCol; iExcelColIndex++)
						{
                            Cell cell = excelRow.Cell(iExcelColIndex);

                            if (cell == null) {
                                continue;
                            }

                            // The key is the sheet number padded to three digits, an exclamation
                            // mark and the cell reference, so sheet 2 gives keys starting 002!;
                            // Hashtable.Add throws on a repeated key, which reaches the wrapped
                            // exception below.
                            string hashCode = string.Format("{0}!{1}",ws.SheetNumber.ToString("000"), cell.CellReference);


                            // Formula cells also go into numberCells, so the table handed to each
                            // formula's Calculate holds the other formula cells too.
                            if (cell.CellType == ExcelCellTypeEnum.FORMULA)
                            {
                                formulaCells.Add(hashCode, cell);
                                numberCells.Add(hashCode, cell);
							}
                            else if(cell.CellType == ExcelCellTypeEnum.NUMBER)
                            {
                                numberCells.Add(hashCode, cell);

                            }
						}
					} 
				} 

				//do calculations here
                int lastUnCalculatedFormulaCells = 0;
				int unCalculatedFormulaCells = 0;

				// Trace: with three formulas unresolved after pass one (last 0, now 3) the loop
				// runs again; if pass two leaves 1 and pass three still 1, the counts match and it
				// stops, returning false. If pass one resolves all, 0 equals 0 at once and the
				// result is true.
				do {
					lastUnCalculatedFormulaCells = unCalculatedFormulaCells;
					unCalculatedFormulaCells = 0;
                    foreach (Object o in formulaCells.Values)
                    {
                        Cell c = (Cell) o;
						
						// Resolved cells are skipped, so each pass only retries the ones still
						// failing.
						if (c.CalculationResolved == false) {
                            c.Calculate(numberCells);
							if (c.CalculationResolved == false)
                                unCalculatedFormulaCells++;
						}
					} 
				} while(!(lastUnCalculatedFormulaCells == unCalculatedFormulaCells));
				return (unCalculatedFormulaCells == 0);
			} catch (Exception ex) {
				throw new Exception("An Unexpected Error has occured in " + Environment.NewLine + 
				Environment.NewLine + "{Excel8}.{ExcelWorkbook}.{Calculate}" + 
				Environment.NewLine + "Error :- " + ex.Message);
			}
		}
		/// <summary>
		/// Case-insensitive search over _boundSheets; index starts at -1 and is bumped before each
		/// comparison, so a match on the first entry returns 0, while no match or an empty list
		/// returns -1.
		/// </summary>
		internal int SheetIndexFromName(string sheetName)
		{
			int index = -1;
			bool found = false;
			
			if (_boundSheets.Count <= 0)
				return -1;
			
			foreach (BoundSheet bs in _boundSheets) {
				index++;
				if (bs.SheetName.ToUpper().Equals(sheetName.ToUpper())) {
					found = true;
					break;
				}
			} 
			
			if (found)
				return index;
			else
				return -1;
		}

        #region Internal Properties, methods and functions

        /// <summary>
        /// Create a new extended format item
        /// </summary>
		internal int CreateNewStyle(CellStyle cs)
		{
			_cellStyles.Add(cs);
			return (_cellStyles.Count - 1);
		}
        /// <summary>
        /// Create a new custom font
        /// </summary>
		internal int CreateNewFont(ExcelFont fnt)
		{
			// An empty name adds nothing and returns -1; otherwise the first custom font gets 1 +
			// 4 = 5, since Save writes the four default fonts ahead of these.
			if (fnt.Name.Length > 0) {
				_fonts.Add(fnt);
				return (_fonts.Count + 4);
			} else {
				return -1;
			}
		}
        /// <summary>
        /// Create a new number format
        /// </summary>
		internal int CreateNewFormat(Format fmt)
		{
			// A null or empty string adds nothing and returns 0; otherwise the index is also
			// stored on fmt, the first custom format getting 1 + 163 = 164, and Save writes these
			// after the fixed default formats.
			if ((fmt.FormatString != null) && fmt.FormatString.Length > 0) {

				_formats.Add(fmt);
                fmt.Index = (ushort)(_formats.Count + 163);
				return fmt.Index;
			} else {
				return 0;
			}
		}
		/// <summary>
		/// These properties return the live lists and tables, so changes made through them show up
		/// in what Save writes.
		/// </summary>
		internal List<CellStyle> Styles{
			get {
				return _cellStyles;
			}
		}

		internal List<ExcelFont> Fonts{
			get {
				return _fonts;
			}
		}

		internal List<ExcelFont> DefaultFonts{
			get {
				return _defaultFonts;
			}
		}

		internal SST SharedStringTable{
			get {
				return _SST;
			}
		}

		internal List<Format> Formats{
			get {
				return _formats;
			}
		}

		internal ExternSheet ExternSheet{
			get {
				return _externSheet;
			}
		}

		internal uint WorkbookSizeOnDisk{
			get {
				return _workbookSizeOnDisk;
			}
		}

		internal string[] SheetNames{
			get {
				return _sheets.SheetNames();
			}
		}
        #endregion

		/// <summary>
		/// Create the default styles for the workbook
		/// </summary>
		private void CreateDefaultsCellStyles()
		{
			// Builds 21 styles at list indexes 0 to 20, so loop value i lands at index i - 1; all
			// are bottom aligned and locked with system pattern colours, and only i = 16 is a Cell
			// style rather than a Style.
			for (int i = 1; i <= 21; i++) {
				CellStyle cs = new CellStyle();
                cs.VerticalAlignment = VAlignmentEnum.Bottom;
                cs.PatternForeColour = ColoursEnum.SystemBorder;
                cs.PatternBackColour = ColoursEnum.SystemBackground;
                cs.CellIsLocked = true;
                switch (i) {
                    case 1:
                        //standard
                        cs.StyleType = TypeEnum.Style;
                        break;
                    case 2:
                    case 3:
                        //Percent
                        cs.StyleType = TypeEnum.Style;
                        cs.FontIndex = 1;
                        cs.UseParentStyleOptions = 244;
                        break;
                    case 4:
                    case 5:
                        //Currency
                        cs.StyleType = TypeEnum.Style;
                        cs.FontIndex = 2;
                        cs.UseParentStyleOptions = 244;
                        break;

                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        cs.StyleType = TypeEnum.Style;
                        cs.UseParentStyleOptions = 244;
                        break;
                    case 16:
                        //Hyperlink
                        cs.StyleType = TypeEnum.Cell;
                        break;
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                        cs.StyleType = TypeEnum.Style;
                        cs.FontIndex = 1;
                        cs.UseParentStyleOptions = 248;
                        if (i == 17) {
                            //0x2b
                            cs.FormatIndex = 43;
                        } else if (i == 18) {
                            //2 for neg, 0x29
                            cs.FormatIndex = 41;
                        } else if (i == 19) {
                            //2 decimal, 0x2c
                            cs.FormatIndex = 44;
                        } else if (i == 20) {
                            //2 decimal, 0x2a
                            cs.FormatIndex = 42;
                        } else if (i == 21) {
                            //0x09
                            cs.FormatIndex = 9;
                        }
                        break;
				}
				_cellStyles.Add(cs);
			}
		}
		/// <summary>
		/// An empty name becomes Sheet plus the count after adding, so the third sheet gets Sheet3;
		/// SheetNumber is the zero-based position, and the same name goes into both the sheet and
		/// its BoundSheet.
		/// </summary>
		public WorkSheet CreateSheet(string sheetName, bool visible)
		{
			WorkSheet newSheet = new WorkSheet();

			newSheet.Workbook = this;
			if (sheetName.Length == 0)
				sheetName = "Sheet" + (_sheets.Count + 1);
			newSheet.SheetName = sheetName;
			newSheet.SheetNumber = (ushort)_sheets.Count;
			_sheets.Add(newSheet);
			
			BoundSheet bs = new BoundSheet();
			bs.SheetName = sheetName;
			if (! visible)
				bs.Visible = SheetVisibility.Hidden;
			else
				bs.Visible = SheetVisibility.Visible;
			
			_boundSheets.Add(bs);
			return newSheet;
		}
		
		public WorkSheet CreateSheet(string sheetName)
		{
			return CreateSheet(sheetName, true);
		}
		
		public WorkSheet CreateSheet()
		{
			return CreateSheet(string.Empty, true);
		}

		private void WriteDefaultStyles(BinaryWriter bw)
		{
			// Six fixed records from one hex string, converted by Global.WriteBytes; Save calls
			// this right after the cell styles.
			string instr = string.Empty;
			instr += "93020400108003FF";
			instr += "93020400118006FF";
			instr += "93020400128004FF";
			instr += "93020400138007FF";
			instr += "93020400008000FF";
			instr += "93020400148005FF";
			bw.WriteBytes(Global.WriteBytes(instr));
		}

		/// <summary>
		/// Write the default Currency, Percent Formats
		/// </summary>
		private void WriteDefaultFormats(BinaryWriter bw)
		{
			// Eight fixed records are joined and written in one call, before any custom format
			// from _formats.
			string instr = string.Empty;
			instr += "1E041800050013000022A322232C2323303B5C2D22A322232C232330";
			instr += "1E041D00060018000022A322232C2323303B5B5265645D5C2D22A322232C232330";
			instr += "1E041E00070019000022A322232C2323302E30303B5C2D22A322232C2323302E3030";
			instr += "1E04230008001E000022A322232C2323302E30303B5B5265645D5C2D22A322232C2323302E3030";
			instr += "1E0435002A003000005F2D22A3222A20232C2323305F2D3B5C2D22A3222A20232C2323305F2D3B5F2D22A3222A20222D225F2D3B5F2D405F2D";
			instr += "1E042C0029002700005F2D2A20232C2323305F2D3B5C2D2A20232C2323305F2D3B5F2D2A20222D225F2D3B5F2D405F2D";
			instr += "1E043D002C003800005F2D22A3222A20232C2323302E30305F2D3B5C2D22A3222A20232C2323302E30305F2D3B5F2D22A3222A20222D223F3F5F2D3B5F2D405F2D";
			instr += "1E0434002B002F00005F2D2A20232C2323302E30305F2D3B5C2D2A20232C2323302E30305F2D3B5F2D2A20222D223F3F5F2D3B5F2D405F2D";
			bw.WriteBytes(Global.WriteBytes(instr));
		}


		public WorkSheet GetSheet(string sheetName)
		{
			//Case Sensitive for now
			return _sheets[sheetName];
		}
		
		public WorkSheet GetSheet(int sheetIndex)
		{
			return _sheets[sheetIndex];
		}

		public bool OpenExcelInstance {
			set {
				_openExcel = value;
			}
		}

		public string Password{
			set{
				_password = value;
			}
		}

		public void SetActiveSheet(string sheetName)
		{
			// Only the first call that finds its sheet has any effect, so a failed call blocks
			// neither later calls nor the one in Save.
			if (_activeSheetSet)
				return;
			// The index from _sheets also becomes ActiveTab; it matches the bound sheet order
			// because CreateSheet appends to both lists together.
			int sheetIndex = _sheets.GetIndex(sheetName);
			if (sheetIndex > -1) {
				WorkSheet ws = _sheets[sheetIndex];
				_activeSheetSet = true;
				ws.Selected = true;
				_window1.ActiveTab = (ushort)sheetIndex;
			} else {
				throw new Exception(string.Format("{{Excel8}}.{{ExcelWorkbook}}.{{SetActiveSheet}} {0} is not a valid Sheet Name", sheetName));
			}
		}
		public void SetActiveSheet(int sheetIndex)
		{
            if (_activeSheetSet)
				return;
			// A negative index throws, and the flag stays unset.
			if (sheetIndex > -1) {
				WorkSheet ws = _sheets[sheetIndex];
				_activeSheetSet = true;
				_window1.ActiveTab = (ushort)sheetIndex;
				ws.Selected = true;
			} else {
				throw new Exception(string.Format("{{Excel8}}.{{ExcelWorkbook}}.{{SetActiveSheet}} {0} is not a valid Sheet Name", sheetIndex));
			}
		}

		public void SetDefaultFont(string name, ushort size)
		{
			if (_fontsCreated)
				//We can only set the default font once per book
				return;
			_fontsCreated = true;
			// Adds four identical fonts, which Save writes first; they are added only on the first
			// call, whether that call comes from a caller or from Save.
			for (int i = 1; i <= 4; i++) {
				ExcelFont ef = new ExcelFont();
				ef.Name = name;
				ef.Size = size;
				ef.Colour = ColoursEnum.SystemText;
				_defaultFonts.Add(ef);
			}
			// Global.DefaultFont follows the same first call, replacing the Arial 10 set by the
			// constructor.
			Global.DefaultFont.Name = name;
			Global.DefaultFont.Size = size;
			Global.DefaultFont.Colour = ColoursEnum.SystemText;
		}

		public void Save(string fileName)
		{
			try {
				int wsOffset;
				int lastWsPosn;
				_fileName = fileName;
				// The check comes first, so nothing is written when any formula is unresolved;
				// this exception too is rewrapped by the catch at the end.
				if (!Calculate()) {
					throw new Exception("Some Formula cells could not be calculated, do you want to create the sheet anyway?" + 
					Environment.NewLine + Environment.NewLine + "This will only cause a problem if you intent the workbook to be opened using the Microsoft Excel 97 Viewer as this program does not recalculate formulae but reads the value from disk" + Environment.NewLine + 
					Environment.NewLine + "Create anyway?");
				}

				if (_sheets.Count > 0)
					//make sure that at least one sheet is set to active
					//VBA seems to need this
					SetActiveSheet(0);

				// Sheet buffers are built before the globals so that SizeOnDisk is known when the
				// bound sheet offsets are patched below.
				foreach (WorkSheet ws in _sheets) {
					if (_password != null && _password.Length > 0)
						ws.Password = _password;
					ws.CreateSheetBuffer();
				} 

				BinaryWriter workbookStreamWriter = new BinaryWriter();
				
				//Create the bof header record for the workbook
				_bof = new XlsBiffBOF();
				_bof.Type = BIFFTYPE.WorkbookGlobals;
				byte[] byteData = _bof.GetBytes();
				workbookStreamWriter.WriteBytes(byteData);
				_window1.Width = 15360;
                _window1.Height = 11520;
                _window1.VerticalScrollBar = true;
                _window1.HorizontalScrollBar = true;
                _window1.DisplayTabsAtBottom = true;
				_window1.SelectedTabCount = 1;
                _window1.TabRatio = 600;
                byteData = _window1.GetBytes();
                workbookStreamWriter.WriteBytes(byteData);
				
				//Set the Default FONTS first = at least 4 needed
				//XLS format has a zero fond id
				SetDefaultFont("Tahoma", 10);
				foreach (ExcelFont ef in _defaultFonts) {
					byteData = ef.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
				}

				foreach (ExcelFont ef in _fonts) {
					byteData = ef.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
				}
				WriteDefaultFormats(workbookStreamWriter);
				
				foreach (Format fmt in _formats) {
					byteData = fmt.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
				}
				// The 21 default styles come first, then the caller's styles in list order, so the
				// indexes CreateNewStyle returned match record order.
				foreach (CellStyle cs in _cellStyles) {
					byteData = cs.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
				}
				//write the 6 default styles
				WriteDefaultStyles(workbookStreamWriter);
				
				//Write out the bound sheets
				foreach (BoundSheet bs in _boundSheets) {
					// The first pass writes each bound sheet record before its sheet offset is
					// known and remembers where it went, so it can be rewritten in place later.
					bs.StreamOffset = workbookStreamWriter.Position;
					byteData = bs.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
				}
				
				_supBook.NoOfSheets = (ushort)_boundSheets.Count;
				
				byteData = _supBook.GetBytes();
				workbookStreamWriter.WriteBytes(byteData);
				byteData = _externSheet.WriteRecord();
				workbookStreamWriter.WriteBytes(byteData);
				
				byteData = _SST.WriteRecord();
				workbookStreamWriter.WriteBytes(byteData);
				
				#region End of the workbook globals
				string instr = "0A000000";
				workbookStreamWriter.WriteBytes(Global.WriteBytes(instr));
				#endregion
				
				// The end of the globals is where the first sheet starts; globals ending at 1000
				// with sheets of 400 and 300 bytes give offsets 1000 and 1400.
				wsOffset = workbookStreamWriter.Position;
				lastWsPosn = wsOffset;
				int sheetCounter = 0;
				
				foreach (BoundSheet bs in _boundSheets) {
					// Each rewrite goes over the earlier record, so it must be the same length as
					// the first write or it would spill into the record after it.
					workbookStreamWriter.Position = bs.StreamOffset;
					bs.SheetOffset = (uint)wsOffset;
					byteData = bs.WriteRecord();
					workbookStreamWriter.WriteBytes(byteData);
					wsOffset += (int)_sheets[sheetCounter].SizeOnDisk;
					sheetCounter += 1;
				}
				
				// Move back to the end of the globals, since the patching loop left the position
				// inside the bound sheet records.
				workbookStreamWriter.Position = lastWsPosn;
				
				foreach (WorkSheet ws in _sheets) {
					// Each sheet gets its real start position, which agrees with the patched
					// offset only if DiskBuffer is exactly SizeOnDisk bytes long.
					ws.UpdateAbsoluteOffsets(workbookStreamWriter.Position);
					workbookStreamWriter.WriteBytes(ws.DiskBuffer);
				}
				
				byteData = workbookStreamWriter.Stream;

                // The whole byte image goes into one stream named Workbook; the stream is
                // committed before the storage, and both COM objects are released afterwards.
                IStorage excelStorage = Ole32Helper.StgCreateDocfile(_fileName, STGMEnum.READWRITE | STGMEnum.SHARE_EXCLUSIVE | STGMEnum.CREATE, 0);
				
				IStream workbookOleStream = excelStorage.CreateStream("Workbook", STGMEnum.READWRITE | STGMEnum.SHARE_EXCLUSIVE | STGMEnum.CREATE, 0, 0);
				workbookOleStream.Write(byteData, byteData.Length, IntPtr.Zero);
				workbookOleStream.Commit(0);
				
				excelStorage.Commit(0);
				
				Marshal.ReleaseComObject(workbookOleStream);
				Marshal.ReleaseComObject(excelStorage);
				workbookOleStream = null;
				excelStorage = null;
				
				GC.Collect();
			} catch (Exception ex) {
				// Callers get a plain Exception whose text names this method and repeats the inner
				// message, including the formula check's message.
				throw new Exception("An Unexpected Error has occured in " + Environment.NewLine + 
				Environment.NewLine + "{Excel8}.{Workbook}.{WriteWorkbook}" + 
				Environment.NewLine + Environment.NewLine + 
				"Error :- " + ex.Message);
			}
		}
	}
}
