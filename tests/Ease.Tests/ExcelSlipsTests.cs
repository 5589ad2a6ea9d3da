/*
 * Builds small workbooks with the EaseExcel writer, wraps each in a Biff and checks the written
 * records, either byte by byte or by the values they read back as. Xf and FontOf work as a chain:
 * a cell record gives the index of its XF record, and that XF record gives the index of its FONT
 * record, so the style tests reach a cell's font in two steps. Most tests create a fresh WorkBook,
 * add cells, styles or settings, and then construct one Biff from it. The last two tests call
 * Global helpers directly, without a workbook.
 */
using System;
using System.Linq;
using Ease.Excel;
using Ease.Excel.Writer;
using Xunit;

namespace Ease.Tests
{
    /// <summary>
    /// Each slip of the EaseExcel writer, read back from what Save wrote.
    /// </summary>
    public class ExcelSlipsTests
    {
        /// <summary>
        /// Bytes 4 and 5 of the cell record's body hold its XF index, after the row and column
        /// fields. That index picks one record from all the 0x00E0 records, in workbook order.
        /// </summary>
        private static byte[] Xf(Biff biff, Biff sheet, int col, int row)
        {
            return biff.All(0x00E0)[BitConverter.ToUInt16(sheet.Cell(col, row).Value, 4)];
        }

        private static byte[] FontOf(Biff biff, byte[] xf)
        {
            int fontIndex = BitConverter.ToUInt16(xf, 0);
            // Indices above 4 are shifted down by one, so font index 5 reads the fifth stored font
            // (position 4). Indices 0 to 4 read their own position.
            return biff.All(0x0031)[fontIndex > 4 ? fontIndex - 1 : fontIndex];
        }

        [Fact]
        public void FormulasWithPlusLargeLiteralsAndFormulaOperandsResolve()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Calc");
            ws.AddCell(0, 0, 4);
            ws.AddCell(0, 1, "=A1*2");
            ws.AddCell(0, 2, "=A2+1");
            // 40000 does not fit in a signed two-byte integer, so this formula checks that a large
            // literal is still written whole and that A1+40000 reads back as 40004.
            ws.AddCell(0, 3, "=A1+40000");
            ws.AddCell(0, 4, "=SUM(A1:A3)");
            Biff biff = new Biff(book);

            Assert.Equal(9.0, biff.Value(0, 0, 2));
            Assert.Equal(40004.0, biff.Value(0, 0, 3));
            Assert.Equal(21.0, biff.Value(0, 0, 4));
            // 40000 is past a signed 2-byte integer: it stays a tInt (0x1E) 0x9C40 after tRefV A1.
            byte[] formula = biff.Sheet(0).Cell(0, 3).Value;
            // Offset 22 is where the tokens start, after the 20 fixed bytes and the 2-byte token
            // length. The 5-byte A1 reference comes first, so the literal's token starts at byte
            // 27.
            Assert.Equal(new byte[] { 0x1E, 0x40, 0x9C }, formula.Skip(22 + 5).Take(3).ToArray());
        }

        [Fact]
        public void MultiplyAndDivideGoLeftToRight()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Order");
            ws.AddCell(0, 0, 400);
            ws.AddCell(0, 1, 20);
            ws.AddCell(0, 2, 2);
            ws.AddCell(1, 0, "=A1/A2*A3");
            Biff biff = new Biff(book);

            // 400 / 20 is 20, and 20 * 2 is 40. Evaluating right to left would give 400 / 40 = 10
            // instead.
            Assert.Equal(40.0, biff.Value(0, 1, 0));
            // A1 A2 tDiv A3 tMul: the division comes before the third operand.
            Assert.Equal(0x06, biff.Sheet(0).Cell(1, 0).Value[22 + 10]);
        }

        [Fact]
        public void NegativeFormulaResultsAreSaved()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Loss");
            ws.AddCell(1, 0, 50000);
            ws.AddCell(1, 1, 62000.5);
            ws.AddCell(1, 2, "=B1-B2");
            // 50000 - 62000.5 = -12000.5, so both the sign and the fraction must survive in the
            // saved result.
            Assert.Equal(-12000.5, new Biff(book).Value(0, 1, 2));
        }

        [Fact]
        public void SheetReferencesKeepEveryLetterAndAreaTokensTheirLength()
        {
            WorkBook book = new WorkBook();
            WorkSheet first = book.CreateSheet("Sa");
            WorkSheet second = book.CreateSheet("Sb");
            second.AddCell(0, 0, 5);
            second.AddCell(0, 1, 7);
            first.AddCell(0, 0, 1);
            first.AddCell(0, 1, 2);
            // Sb!A1 holds 5, so the result is 10. The two-letter sheet name has to be read in full
            // to find that cell.
            first.AddCell(1, 0, "=Sb!A1*2");
            first.AddCell(1, 1, "=SUM(Sa:Sb!A1:A2)");
            Biff biff = new Biff(book);

            Assert.Equal(10.0, biff.Value(0, 1, 0));
            // The 3-D area covers A1:A2 on both Sa and Sb: 1 + 2 + 5 + 7 = 15.
            Assert.Equal(15.0, biff.Value(0, 1, 1));
            // The token bytes hold exactly one tArea3d (11 bytes) and the SUM call (4 bytes).
            byte[] formula = biff.Sheet(0).Cell(1, 1).Value;
            // Offset 20, right after the fixed bytes, holds the token length.
            Assert.Equal(11 + 4, BitConverter.ToUInt16(formula, 20));
        }

        [Fact]
        public void StylesGoToTheCellAndColumnNamed()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Styles");
            CellStyle bold = new CellStyle();
            bold.Font.Bold = true;
            // The range's first and last corners are the same cell, so only column 2, row 3 gets
            // bold.
            ws.SetStyle(2, 3, 2, 3, bold);
            CellStyle italic = new CellStyle();
            italic.Font.Italic = true;
            // Column 1 is given italic before any cell exists, so cells added to it later take
            // that style.
            ws.SetColumnStyle(1, 1, italic);
            ws.AddCell(0, 5, "a");
            ws.AddCell(1, 5, "b");
            Biff biff = new Biff(book);
            Biff sheet = biff.Sheet(0);

            // Offset 6 of the font body is the weight, and 700 is bold.
            Assert.Equal(700, BitConverter.ToUInt16(FontOf(biff, Xf(biff, sheet, 2, 3)), 6));
            // The cell next to the styled one has no record at all, so styling a single cell
            // writes nothing for its neighbours.
            Assert.Null(sheet.Cell(3, 4).Value);
            // Bit 0x02 of byte 2 is the italic flag. It is set for the cell in column 1 and clear
            // for the cell in column 0.
            Assert.Equal(2, FontOf(biff, Xf(biff, sheet, 1, 5))[2] & 0x02);
            Assert.Equal(0, FontOf(biff, Xf(biff, sheet, 0, 5))[2] & 0x02);
        }

        [Fact]
        public void ZoomKeepsItsWholePart()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("Zoom").ScaleFactor = 150;
            // A zoom of 150 is written as the fraction 3/2 in the 0x00A0 record, numerator first
            // and denominator second.
            byte[] scl = new Biff(book).Sheet(0).First(0x00A0);
            Assert.Equal(new ushort[] { 3, 2 }, new[] { BitConverter.ToUInt16(scl, 0), BitConverter.ToUInt16(scl, 2) });
        }

        [Fact]
        public void BytesLargeIntegersAndTableArraysAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Numbers");
            // A byte, an int wider than two bytes, a negative long and an int table each go
            // through a different AddCell or AddTable overload.
            ws.AddCell(0, 0, (byte)7);
            ws.AddCell(1, 0, 600000000);
            ws.AddCell(2, 0, -600000000L);
            // The table starts at column 3, row 0, so its second value lands in row 1.
            ws.AddTable(3, 0, null, new[] { 11, 12 });
            // Column 255 is the last column, named IV.
            ws.AddCell(255, 2, "IV");
            Biff biff = new Biff(book);

            Assert.Equal(7.0, biff.Value(0, 0, 0));
            Assert.Equal(600000000.0, biff.Value(0, 1, 0));
            Assert.Equal(-600000000.0, biff.Value(0, 2, 0));
            Assert.Equal(12.0, biff.Value(0, 3, 1));
            Assert.Equal("IV", biff.Value(0, 255, 2));
        }

        [Fact]
        public void LongPasswordsHashAsExcelDoes()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("P");
            book.Password = "abcdefghijkl";
            // The sheet's 0x0013 record carries the 16-bit password hash in its first two bytes.
            Assert.Equal(0xE6FC, BitConverter.ToUInt16(new Biff(book).Sheet(0).First(0x0013), 0));
        }

        [Fact]
        public void MarginsAreCentimetresOfTwoPointFiveFour()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("M");
            ws.PrintSetup.LeftMargin = 2.54;
            ws.PrintSetup.HeaderMargin = 1.27;
            Biff sheet = new Biff(book).Sheet(0);
            // Margins are given in centimetres and stored in inches. 2.54 cm becomes 1.0 in the
            // 0x0026 record, and 1.27 cm becomes 0.5 at offset 16 of the 0x00A1 record.
            Assert.Equal(1.0, BitConverter.ToDouble(sheet.First(0x0026), 0), 6);
            Assert.Equal(0.5, BitConverter.ToDouble(sheet.First(0x00A1), 16), 6);
        }

        [Fact]
        public void FontsKeepStrikeOutAndTheDefaultSize()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Fonts");
            CellStyle struck = new CellStyle();
            struck.Font.Struckout = true;
            ws.AddCell(0, 0, "bordered");
            // This cell gets a style only through its border, so its font must stay the default
            // one.
            ws.AddBorder(0, 0, 0, 0, LineStyleEnum.Thin, ColoursEnum.Black);
            ws.AddCell(1, 0, "struck", struck);
            Biff biff = new Biff(book);
            Biff sheet = biff.Sheet(0);

            byte[] bordered = FontOf(biff, Xf(biff, sheet, 0, 0));
            // Font height is stored in twentieths of a point, so the default 10 pt is stored as
            // 200.
            Assert.Equal(10 * 20, BitConverter.ToUInt16(bordered, 0));
            // Bit 0x08 of byte 2 is the strike-out flag.
            Assert.Equal(0, bordered[2] & 0x08);
            Assert.Equal(0x08, FontOf(biff, Xf(biff, sheet, 1, 0))[2] & 0x08);
        }

        [Fact]
        public void FormatsHeadersAndFootersTakeAnyCharacter()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Euro");
            CellStyle euro = new CellStyle();
            // The euro sign is outside Latin-1, so the format, header and footer strings must be
            // written in a form that keeps it.
            euro.Format.FormatString = "€#,##0";
            ws.AddCell(0, 0, 5, euro);
            ws.Header.AddText("Straße €");
            ws.Footer.AddText("Größe");
            Biff biff = new Biff(book);

            // Each 0x041E record's format string starts at offset 2, after the format index.
            Assert.Contains(biff.All(0x041E), f => Biff.ReadString(f, 2) == "€#,##0");
            // The header text is written with the &L left-section prefix in front of it.
            Assert.Equal("&LStraße €", Biff.ReadString(biff.Sheet(0).First(0x0014), 0));
            Assert.Equal("&LGröße", Biff.ReadString(biff.Sheet(0).First(0x0015), 0));
        }

        [Fact]
        public void SecondSaveWritesTheSameRecords()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("Twice").AddCell(0, 0, "once");
            Biff first = new Biff(book);
            Biff second = new Biff(book);
            // Building a second Biff saves the same workbook again. The sequence of record keys
            // must match the first save, with nothing doubled or dropped.
            Assert.Equal(first.Records.Select(r => r.Key), second.Records.Select(r => r.Key));
        }

        [Fact]
        public void SharedStringsRunOnInContinueRecords()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Many");
            // 600 strings, each holding a non-Latin-1 character, make the shared string table too
            // long for one record, so it has to carry on into 0x003C records.
            string[] texts = Enumerable.Range(0, 600).Select(i => "Ω entry number " + i).ToArray();
            for (ushort i = 0; i < texts.Length; i++)
                ws.AddCell(0, i, texts[i]);
            Biff biff = new Biff(book);

            Assert.NotEmpty(biff.All(0x003C));
            // Reading the strings back across the record breaks must give the same 600 texts in
            // the same order.
            Assert.Equal(texts, biff.SharedStrings());
            Assert.Equal(texts[599], biff.Value(0, 0, 599));
        }

        [Fact]
        public void AFailedActiveSheetLeavesTheNextOneToTakeEffect()
        {
            WorkBook book = new WorkBook();
            book.CreateSheet("Jan");
            book.CreateSheet("Feb");
            book.CreateSheet("Mar");
            // Apr is not a sheet, so this call throws. The workbook must still accept a valid call
            // afterwards.
            Assert.ThrowsAny<Exception>(() => book.SetActiveSheet("Apr"));
            book.SetActiveSheet("Mar");
            // Offset 10 of the 0x003D record holds the active sheet's index. Mar is the third
            // sheet, so the index is 2.
            Assert.Equal(2, BitConverter.ToUInt16(new Biff(book).First(0x003D), 10));
        }

        [Fact]
        public void LongFormulasKeepTheirWholeRecordLength()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Long");
            for (ushort i = 0; i < 60; i++)
                ws.AddCell(0, i, 1);
            ws.AddCell(1, 0, "=" + string.Join("+", Enumerable.Range(1, 60).Select(i => "A" + i)));
            Biff biff = new Biff(book);
            // 60 tRef tokens and 59 tAdd after the 20 fixed bytes and the 2-byte token length.
            Assert.Equal(20 + 2 + 60 * 5 + 59, biff.Sheet(0).Cell(1, 0).Value.Length);
            Assert.Equal(60.0, biff.Value(0, 1, 0));
        }

        [Fact]
        public void CommaCulturesWriteDecimalLiteralsAndTimes()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator. That must not change how 1.5
            // is parsed from the formula or how the date and time are stored.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                WorkBook book = new WorkBook();
                WorkSheet ws = book.CreateSheet("Komma");
                ws.AddCell(0, 0, 3);
                ws.AddCell(0, 1, "=A1*1.5");
                ws.AddCell(0, 2, new DateTime(2024, 1, 2, 12, 0, 0));
                Biff biff = new Biff(book);
                Assert.Equal(4.5, biff.Value(0, 0, 1));
                // The date and time are stored as the OLE automation value, so 12:00 becomes a .5
                // fraction of the day.
                Assert.Equal(new DateTime(2024, 1, 2, 12, 0, 0).ToOADate(), biff.Value(0, 0, 2));
            }
            finally
            {
                // Restoring the culture in finally keeps it from carrying over into other tests on
                // this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RowsEndingAtTheLastColumnAndFunctionsOverSheetsWithOperatorsAreWritten()
        {
            WorkBook book = new WorkBook();
            WorkSheet ws = book.CreateSheet("Q-1");
            ws.AddCell(254, 0, 3);
            ws.AddCell(255, 0, 4);
            // The sheet name contains a minus sign that must not be read as an operator. IU and IV
            // are columns 254 and 255.
            ws.AddCell(0, 1, "=SUM(Q-1!IU1:IV1)");
            Biff biff = new Biff(book);
            Assert.Equal(4.0, biff.Value(0, 255, 0));
            Assert.Equal(7.0, biff.Value(0, 0, 1));
        }

        [Fact]
        public void ZeroMakesAFractionOfZeroOverOne()
        {
            ushort numerator = 5, denominator = 5;
            // Both values start at 5, so the assertion shows that both are overwritten.
            Global.MakeFraction(0m, ref numerator, ref denominator);
            Assert.Equal(new ushort[] { 0, 1 }, new[] { numerator, denominator });
        }

        [Fact]
        public void AreaReferencesCountRowsFromOne()
        {
            // Columns and rows are zero-based here, so (0,0) to (1,1) gives A1:B2.
            Assert.Equal("A1:B2", Global.ConvertColRowToAreaRef(0, 0, 1, 1));
        }
    }
}
