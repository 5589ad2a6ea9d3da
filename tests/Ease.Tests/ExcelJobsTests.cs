/*
 * Each fact builds a workbook through the public API, saves it via Biff and checks the BIFF8
 * records read back. The facts cover sheet order and visibility, values of each type, formula
 * results, styles, merged ranges, column and row settings, window options, print setup and
 * protection. The last fact checks the reference helpers, which need no file. Sheet(n) narrows the
 * records to one worksheet, so a record found there belongs to that sheet.
 */
using System;
using System.Linq;
using Ease.Excel;
using Ease.Excel.Writer;
using Xunit;

namespace Ease.Tests
{
    /// <summary>
    /// One test a job of Ease.Excel, each reading back the records that Save wrote.
    /// </summary>
    public class ExcelJobsTests
    {
        [Fact]
        public void SheetsAreCreatedHiddenAndActivated()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("First");
            book.CreateSheet("Second", false);
            book.GetSheet("Second").AddCell(0, 0, 1);
            Biff biff = new Biff(book);

            // A BOUNDSHEET record holds the sheet name from byte 8 and the visibility at byte 4: 0
            // for First, 1 for Second, which was created with false.
            var sheets = biff.All(0x0085);
            Assert.Equal(new[] { "First", "Second" }, sheets.Select(b => new string(b.Skip(8).Select(c => (char)c).ToArray())));
            Assert.Equal(0, sheets[0][4]);
            Assert.Equal(1, sheets[1][4]);
            // Each sheet's BOF stands where its BOUNDSHEET says.
            Assert.Equal(2, biff.All(0x0809).Count(b => BitConverter.ToUInt16(b, 2) == 0x10));
            // The first BOF, of type 0x0005, opens the workbook globals, ahead of the two
            // worksheet BOFs; the cell on the hidden sheet is still read back.
            Assert.Equal(0x0005, BitConverter.ToUInt16(biff.First(0x0809), 2));
            Assert.Equal(1.0, biff.Value(1, 0, 0));
        }

        [Fact]
        public void ValuesOfEachTypeAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Data");
            ws.AddCell(0, 0, "text");
            ws.AddCell(1, 0, 42);
            ws.AddCell(2, 0, 2.5m);
            ws.AddCell(3, 0, 0.125);
            ws.AddCell(4, 0, new DateTime(2020, 1, 2));
            ws.AddCell(5, 0, "text");
            ws.AddCell(6, 0);
            Biff biff = new Biff(book);

            // Value reads numbers whether they were written as RK or NUMBER records, so 42 and the
            // decimal 2.5m both come back as doubles.
            Assert.Equal("text", biff.Value(0, 0, 0));
            Assert.Equal(42.0, biff.Value(0, 1, 0));
            Assert.Equal(2.5, biff.Value(0, 2, 0));
            Assert.Equal(0.125, biff.Value(0, 3, 0));
            Assert.Equal(new DateTime(2020, 1, 2).ToOADate(), biff.Value(0, 4, 0));
            // The two identical "text" cells share one SST entry.
            Assert.Single(biff.SharedStrings());
            // A cell added without a value is written as a BLANK record.
            Assert.Equal(0x0201, biff.Sheet(0).Cell(6, 0).Key);
        }

        [Fact]
        public void FormulasCarryTheirCalculatedResults()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Calc");
            ws.AddCell(0, 0, 4);
            ws.AddCell(0, 1, 6);
            ws.AddCell(0, 2, "=SUM(A1:A2)");
            ws.AddCell(1, 0, "=A1*A2");
            ws.AddCell(1, 1, "=(A2-A1)/A1");
            ws.AverageRows(0, 0, 1, 2, 3, null);
            Biff biff = new Biff(book);

            // With A1 = 4 and A2 = 6, the cached results are SUM 10, product 24 and (6 - 4) / 4 =
            // 0.5, and A4 holds 5, the average of 4 and 6.
            Assert.Equal(10.0, biff.Value(0, 0, 2));
            Assert.Equal(24.0, biff.Value(0, 1, 0));
            Assert.Equal(0.5, biff.Value(0, 1, 1));
            Assert.Equal(5.0, biff.Value(0, 0, 3));
        }

        [Fact]
        public void StylesFontsAndFormatsAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Styled");
            CellStyle style = new CellStyle();
            style.Font.Bold = true;
            style.Font.Italic = true;
            style.Format.FormatString = "0.000";
            style.HorizontalAlignment = HAlignmentEnum.Center;
            ws.AddCell(0, 0, 1.5, style);
            Biff biff = new Biff(book);

            // The cell's XF index sits at byte 4. In that XF, bytes 0 and 2 give the font and
            // format indexes, and the low three bits of byte 6 give the horizontal alignment, 2
            // for centre.
            byte[] cell = biff.Sheet(0).Cell(0, 0).Value;
            byte[] xf = biff.All(0x00E0)[BitConverter.ToUInt16(cell, 4)];
            int fontIndex = BitConverter.ToUInt16(xf, 0);
            // Font index 4 is skipped in BIFF, so index n > 4 is the n-th FONT record.
            byte[] font = biff.All(0x0031)[fontIndex > 4 ? fontIndex - 1 : fontIndex];
            // Weight 700 marks bold, and bit 0x02 of the option byte marks italic.
            Assert.Equal(700, BitConverter.ToUInt16(font, 6));
            Assert.Equal(0x02, font[2] & 0x02);
            int formatIndex = BitConverter.ToUInt16(xf, 2);
            // The custom format is found by its index, not by its position among the FORMAT
            // records.
            byte[] format = biff.All(0x041E).Single(f => BitConverter.ToUInt16(f, 0) == formatIndex);
            Assert.Equal("0.000", Biff.ReadString(format, 2));
            Assert.Equal(2, xf[6] & 0x07);
        }

        [Fact]
        public void MergedCellsAreRecorded()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Merged");
            ws.AddCell(1, 1, "Title");
            ws.MergeCells(1, 1, 3, 2);
            Biff biff = new Biff(book);

            // MERGEDCELLS starts with a count of 1, then first row, last row, first column and
            // last column, so MergeCells(1, 1, 3, 2) took column, row pairs.
            byte[] merged = biff.Sheet(0).First(0x00E5);
            Assert.Equal(1, BitConverter.ToUInt16(merged, 0));
            Assert.Equal(new ushort[] { 1, 2, 1, 3 }, Enumerable.Range(0, 4).Select(i => BitConverter.ToUInt16(merged, 2 + 2 * i)));
        }

        [Fact]
        public void ColumnsAndRowsAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Layout");
            ws.SetColumnStyle(2, 3, 20);
            ws.AddCell(0, 4, "x");
            ws.GetRow(4).Height = 30;
            ws.GetRow(4).Hidden = true;
            Biff biff = new Biff(book).Sheet(0);

            // COLINFO covers columns 2 to 3 with width 20 * 256 + 0xFF = 5375.
            byte[] col = biff.First(0x007D);
            Assert.Equal(2, BitConverter.ToUInt16(col, 0));
            Assert.Equal(3, BitConverter.ToUInt16(col, 2));
            Assert.Equal(20 * 256 + 0xFF, BitConverter.ToUInt16(col, 4));
            byte[] row = biff.All(0x0208).Single(r => BitConverter.ToUInt16(r, 0) == 4);
            // The row height of 30 comes back as 450, fifteen times larger, and option bits 0x20
            // and 0x40 must both be set for the hidden row.
            Assert.Equal(30 * 15, BitConverter.ToUInt16(row, 6));
            Assert.Equal(0x60u, BitConverter.ToUInt32(row, 12) & 0x60);
        }

        [Fact]
        public void SheetViewOptionsAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("View");
            ws.GridLines = false;
            ws.ShowFormulas = true;
            ws.GridlineColour = ColoursEnum.Red;
            ws.ScaleFactor = 75;
            Biff biff = new Biff(book).Sheet(0);

            byte[] window2 = biff.First(0x023E);
            ushort options = BitConverter.ToUInt16(window2, 0);
            // In WINDOW2, bit 0x0002 (gridlines) is clear and bit 0x0001 (formulas) is set; the
            // gridline colour index sits at byte 6.
            Assert.Equal(0, options & 0x0002);
            Assert.Equal(1, options & 0x0001);
            Assert.Equal((ushort)ColoursEnum.Red, BitConverter.ToUInt16(window2, 6));
            byte[] scl = biff.First(0x00A0);
            // SCL stores the zoom as a fraction, so only its value, 75 / 100 = 0.75 or any equal
            // ratio, is checked.
            Assert.Equal(0.75, (double)BitConverter.ToUInt16(scl, 0) / BitConverter.ToUInt16(scl, 2));
        }

        [Fact]
        public void PrintSetupMarginsHeaderAndFooterAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Print");
            ws.AddCell(0, 0, 1);
            ws.PrintSetup.PaperSize = PaperSizeEnum.Letter;
            ws.PrintSetup.Orientation = PaperOrientationEnum.Landscape;
            ws.PrintSetup.Copies = 3;
            ws.PrintSetup.CenterHorizontally = true;
            ws.Header.StartCenterSection();
            ws.Header.AddText("Report");
            ws.Footer.StartRightSection();
            ws.Footer.AddPageNumber();
            Biff biff = new Biff(book).Sheet(0);

            byte[] setup = biff.First(0x00A1);
            // SETUP holds paper size 1 for Letter at byte 0 and the copy count at byte 32, and bit
            // 0x02 of byte 10 is clear for landscape. HCENTER holds 1 for horizontal centring.
            Assert.Equal(1, BitConverter.ToUInt16(setup, 0));
            Assert.Equal(3, BitConverter.ToUInt16(setup, 32));
            Assert.Equal(0, setup[10] & 0x02);
            Assert.Equal(1, BitConverter.ToUInt16(biff.First(0x0083), 0));
            // Header and footer text use Excel's section codes: &C for centre, &R for right and &P
            // for the page number.
            Assert.Equal("&CReport", Biff.ReadString(biff.First(0x0014), 0));
            Assert.Equal("&R&P", Biff.ReadString(biff.First(0x0015), 0));
        }

        [Fact]
        public void PasswordProtectsEverySheet()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("One");
            book.CreateSheet("Two");
            book.Password = "abc";
            Biff biff = new Biff(book);

            // Each sheet must carry its own PROTECT flag and PASSWORD hash.
            for (int i = 0; i < 2; i++)
            {
                Biff sheet = biff.Sheet(i);
                Assert.Equal(1, BitConverter.ToUInt16(sheet.First(0x0012), 0));
                // Excel's hash of "abc".
                Assert.Equal(0xCC1A, BitConverter.ToUInt16(sheet.First(0x0013), 0));
            }
        }

        [Fact]
        public void ReferenceHelpersConvertBothWays()
        {
            // Columns and rows are 0-based: column 27 is AB (A to Z, then AA, AB) and row 11 is
            // row 12. Column 255 is IV, and the reverse helpers return 27 and 11.
            Assert.Equal("AB12", Global.ConvertColRowToRef(27, 11));
            Assert.Equal("Sheet2!C3", Global.ConvertColRowToRef(2, 2, "Sheet2"));
            Assert.Equal("IV", Global.ConvertColNumToString(255));
            Assert.Equal(27, Global.ConvertCellToColumnNumber("AB12"));
            Assert.Equal(11, Global.ConvertCellToRowNumber("AB12"));
        }
    }
}
