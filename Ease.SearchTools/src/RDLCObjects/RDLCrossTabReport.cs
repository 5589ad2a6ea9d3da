/*
 * Converts a general Report into a cross-tab report for RDL output. Names, titles, header, footer,
 * print flags, paper and margins are copied one to one. Only when the source has columns is a new
 * named matrix built, whose AllColumns holds one column per source column. Each of those columns
 * gets detail and header styles, a field expression and an optional sort. The matrix's row, column
 * and data field collections are left empty, so assigning columns to those roles happens
 * elsewhere.
 */
using System;
using System.Globalization;

using Ease.Core.Framework;
using Ease.SearchTools.Objects;


namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class RDLCrossTabReport : RDLColumnBasedReport
    {
        private MatrixComponent _matrixComponent;
        public RDLCrossTabReport()
        {
            _matrixComponent = new MatrixComponent();
            ReportType = ReportTypeEnum.CrossTabReport;
        }

        /// <summary>
        /// Returns null for a null report. A report with null or empty AllColumns still gets its
        /// settings copied but keeps the matrix made by the constructor, whose collections are
        /// empty rather than null.
        /// </summary>
        public static RDLCrossTabReport ConvertToRDLMatrix(Report report)
        {
            RDLCrossTabReport value = null;
            if (null != report)
            {
                value = new RDLCrossTabReport();
                value.Name = report.Name;
                value.Title = report.Title;
                value.SubTitle = report.SubTitle;
                value.Header = report.Header;
                value.Footer = report.Footer;
                value.PrintReportDate = report.PrintReportDate;

                value.PrintPageNo = report.PrintPageNo;
                value.PrintSysInfo = report.PrintSysInfo;
                value.PaperSize = report.PaperSize;
                value.PaperOrientation = report.PaperOrientation;
                value.LeftMargin = report.LeftMargin;
                value.RightMargin = report.RightMargin;
                value.TopMargin = report.TopMargin;
                value.BottomMargin = report.BottomMargin;

                if (null != report.AllColumns && report.AllColumns.Count > 0)
                {
                    // The named constructor leaves every column collection null, which is why
                    // AllColumns here and the three role collections below are assigned
                    // explicitly.
                    value.MatrixComponent = new MatrixComponent("F***ingMatrix");
                    value.MatrixComponent.AllColumns = new RDLReportColumnCollection();

# region Copy Columns
                    foreach (ReportColumn item in report.AllColumns)
                    {
                        MonoRDLReportColumn column = new MonoRDLReportColumn(item.ColumnAlias);
                        
                        column.ColumnCaption = item.ColumnCaption;
                        // Every column gets the same height of 11, whatever the source column
                        // holds.
                        column.ColumnHeight = 11;
                        // The alias becomes the column name, so the expression below reads the
                        // field by alias: an alias Amount yields =Fields!Amount.Value.
                        column.ColumnName = item.ColumnAlias;
                        // Kept in centimetres, the unit the builders write ColumnWidth in.
                        column.ColumnWidth = item.ColumnWidth;

                        #region DetailStyle
                        // The size is formatted with the invariant culture, so 10.5 becomes 10.5pt
                        // even where the current culture writes 10,5. When a flag is off, weight,
                        // style and decoration fall back to the Normal or None values.
                        column.DetailStyle = new Style(
                             item.ColumnDetailFontName,
                             String.Format(CultureInfo.InvariantCulture, "{0}pt", item.ColumnDetailFontSize),
                             item.ColumnDetailFontBold ? FontWeightEnum.Bold.ToString() : FontWeightEnum.Normal.ToString(),
                             item.ColumnDetailFontItalic ? FontStyleEnum.Italic.ToString() : FontStyleEnum.Normal.ToString(),
                             item.ColumnDetailFontUnderline ? TextDecorationEnum.Underline.ToString() : TextDecorationEnum.None.ToString(),
                             item.ColumnAlignment.ToString());
                        #endregion

                        #region HeaderStyle
                        // Header styling takes its font settings from the header fields but shares
                        // the detail alignment.
                        column.HeaderStyle = new Style(
                              item.ColumnHeaderFontName,
                              String.Format(CultureInfo.InvariantCulture, "{0}pt", item.ColumnHeaderFontSize),
                              item.ColumnHeaderFontBold ? FontWeightEnum.Bold.ToString() : FontWeightEnum.Normal.ToString(),
                              item.ColumnHeaderFontItalic ? FontStyleEnum.Italic.ToString() : FontStyleEnum.Normal.ToString(),
                              item.ColumnHeaderFontUnderline ? TextDecorationEnum.Underline.ToString() : TextDecorationEnum.None.ToString(),
                              item.ColumnAlignment.ToString());
                        #endregion

                        column.Expression = "=Fields!" + column.ColumnName + ".Value";

                        // The sort uses the same field expression as the column, with the
                        // direction from ColumnOrderBy. Columns without ordering carry null rather
                        // than an empty Sortings, so readers must check for null.
                        if (item.HasOrderBy)
                        {
                            Sorting sorting = new Sorting(column.Expression, item.ColumnOrderBy);
                            column.Sortings = new Sortings();
                            column.Sortings.Add(sorting);
                        }
                        else
                        {
                            column.Sortings = null;
                        }

                        value.MatrixComponent.AllColumns.Add(column);
                    }

                    value.MatrixComponent.ColumnFiels = new RDLReportColumnCollection();
                    value.MatrixComponent.RowFields = new RDLReportColumnCollection();
                    value.MatrixComponent.DataFields = new RDLReportColumnCollection();
#endregion
                }
            }

            return value;
        }

        public MatrixComponent MatrixComponent
        {
            get { return _matrixComponent; }
            set { _matrixComponent = value; }
        }
    }
}
