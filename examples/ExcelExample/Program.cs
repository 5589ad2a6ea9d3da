/*
 * Builds a workbook in memory and saves it once at the end. The Sales sheet gets a merged title, a
 * bold bordered header row, two data rows, a total formula and a wider first column, and a Notes
 * sheet is added after it. Cells are addressed column first, then row, both counted from 0. The
 * password set before Save protects both sheets.
 */
using System;
using Ease.Excel;
using Ease.Excel.Writer;

namespace ExcelExample
{
    /// <summary>
    /// Writes a small two-sheet workbook to the path given on the command line.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string fileName = args.Length > 0 ? args[0] : "example.xls";
            WorkBook book = new WorkBook();
            WorkSheet sales = book.CreateSheet("Sales");

            sales.AddCell(0, 0, "Quarterly sales");
            sales.MergeCells(0, 0, 3, 0);

            CellStyle header = new CellStyle();
            header.Font.Bold = true;
            sales.AddCells(0, 3, 1, header, "Region", "Units", "Price", "Date");
            sales.AddBorder(0, 1, 3, 1, LineStyleEnum.Thin, ColoursEnum.Black);

            sales.AddCell(0, 2, "North");
            sales.AddCell(1, 2, 120);
            sales.AddCell(2, 2, 9.95m);
            sales.AddCell(3, 2, new DateTime(2026, 12, 1));
            sales.AddCell(0, 3, "South");
            sales.AddCell(1, 3, 80);
            sales.AddCell(2, 3, 12.5);
            sales.AddCell(3, 3, new DateTime(2026, 12, 2));
            sales.AddCell(0, 4, "Total");
            // This formula sits in column B of the fifth row and sums rows 3 and 4 of column B,
            // the units 120 and 80, so its cached result is 200.
            sales.AddCell(1, 4, "=SUM(B3:B4)");
            sales.SetColumnStyle(0, 0, 20);

            WorkSheet notes = book.CreateSheet("Notes");
            notes.AddCell(0, 0, "Figures are provisional.");

            book.Password = "secret";
            book.Save(fileName);
            Console.WriteLine("Saved " + fileName);
        }
    }
}
