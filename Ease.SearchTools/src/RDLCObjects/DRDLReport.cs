/*
 * Builds an RDL report object tree from an RDLColumnBasedReport. The constructor first sets up the
 * shared CurrentReporContext page setup. CreateColumnBasedReport then assembles data sources,
 * datasets, a page header and footer, an optional embedded logo and page sizes into parallel Items
 * and ItemsElementName arrays. The body holds a title table bound to the header table, a chart,
 * matrix or table chosen by the report's runtime type, and a footer table bound to the footer
 * table. CreateImages must run before CreateHeader, because the header looks up its logo among the
 * image builders that CreateImages stores.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;

using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// The report class contain the RDL complient report schema
    /// </summary>
    public class DRDLReport
    {
        #region instance propeties
        /// <summary>
        /// Source report; set only in the constructor and read by every builder method.
        /// </summary>
        private RDLColumnBasedReport _report = null;
        /// <summary>
        /// The built RDL tree; replaced by ResetPageSetup, and null if construction produced none.
        /// </summary>
        private Rdl.Report rdlReport = null;
        /// <summary>
        /// Captured in CreateColumnBasedReportItems. The title rows read column names and the first
        /// row of this table, so it must hold at least one row and three columns.
        /// </summary>
        private DataTable _headerTable = null;
        private DataTable _ftTable = null;
        private string _searchString = string.Empty;

        /// <summary>
        /// Builders of the embedded images that were kept. This stays null until CreateImages runs,
        /// which only happens when a logo is printed, so GetImages returns null otherwise.
        /// </summary>
        private List<EmbededImageTypeRDLSchemaBuilder> _imageBuilders = null;

        /// <summary>
        /// Set to true once CreateColumnBasedReport returns a non-null report; nothing resets it
        /// afterwards.
        /// </summary>
        private bool _rdlReportCreated = false;
        #endregion

        #region instance constructors
        public DRDLReport(RDLColumnBasedReport report, double reportWidth, string startUpPath)
        {
            // Any failure, including the null-report check below, is rethrown as a plain Exception
            // carrying only the original message.
            try
            {
                if (report != null)
                {
                    _report = report;
                    // The context must be initialized before building, since column widths and
                    // page sizes are read from CurrentReporContext.PageSetupInfo. Paper height and
                    // width are divided by 100 and passed with the unit "in", so a height of 1100
                    // becomes 11.
                    CurrentReporContext.Initialize(startUpPath, reportWidth,
                        report.PaperOrientation,report.ReportPaper.Height/100.0,report.ReportPaper.Width/100.0,
                        report.LeftMargin, report.TopMargin, report.RightMargin, report.BottomMargin, "in");
                    rdlReport = CreateColumnBasedReport(reportWidth);
                    if (rdlReport != null)
                    {
                        _rdlReportCreated = true;
                    }
                }
                else
                {
                    throw new Exception("Error!!!!!Invalid Report");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion

        /// <summary>
        /// A Rdl report created flag
        /// </summary>
        public bool RdlReportCreated
        {
            get { return _rdlReportCreated; }
        }

        /// <summary>
        /// Get The Rdl report object
        /// </summary>
        public Rdl.Report RdlReport
        {
            get { return rdlReport; }
        }

        #region private methods
        /// <summary>
        /// Create a full tabular report
        /// </summary>
        /// <param name="reportWidth">The width of the report</param>
        /// <returns>the report which contain full tabular data</returns>
        private Rdl.Report CreateColumnBasedReport(double reportWidth)
        {
            SysInfo sysInfo = SysInfo.GetSysInfo();

            Rdl.EmbeddedImagesType embededImages = null;
            // The logo is embedded only when the report asks for it and the system info supplies
            // an image name, height and width, none of them empty.
            if (_report.PrintLogo && !sysInfo.ImageName.Equals(string.Empty)
                && !sysInfo.ImageHeight.Equals(string.Empty) && !sysInfo.ImageWidth.Equals(string.Empty))
            {
                // Each pair holds the name first, then the name joined to the startup path;
                // CreateImages reads index 0 as the name and index 1 as the path.
                string[] img = new string[] { sysInfo.ImageName , System.IO.Path.Combine(CurrentReporContext.StartupPath , sysInfo.ImageName)};//the second index is the relative path
                // This fills _imageBuilders, which CreateHeader reads in the Items initializer
                // below. When no image is built, the result is null and the EmbeddedImages entry
                // is null.
                embededImages = this.CreateImages(new string[][] { img });
            }

            Rdl.Report report = null;
            // Only one data source, named DummyDataSource, is emitted whatever tables are passed;
            // the tables matter only for the datasets.
            Rdl.DataSourcesType dataSources = new DataSourceShcemaBuilder(new DataTable[] { _report.GetHeaderTable(), _report.DataTable, _report.GetFooterTable() }).CreateDataSources();
            Rdl.BodyType body = this.CreateColumnBasedBody();
            // Creates one dataset per table, named after the table, in the order data, header,
            // footer. The body items pass these same table names as their dataset names.
            Rdl.DataSetsType dataSets = new DataSourceShcemaBuilder(new DataTable[] { _report.DataTable, _report.GetHeaderTable(), _report.GetFooterTable() }).CreateDataSets();

            // The report is built only when all three parts exist; otherwise null is returned.
            if (dataSources != null && body != null && dataSets != null)
            {
                report = new Rdl.Report();

                // Entry i of Items is named by entry i of ItemsElementName, so both arrays hold 15
                // entries in the same order. ResetPageSetup reuses entries 0, 2, 3 and 5 by
                // position, so reordering here breaks it. Margins come from the source report,
                // sizes from the page setup context.
                report.Items = new object[]{
					dataSources,
					this.CreateHeader(),
					body,
					dataSets,
                    this.CreateFooter(),
                    embededImages,
                    //if page width is different than the table width, there will be space at the end of rdl table in IE5
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.PrintLayoutModeWidth),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.PrintLayoutModeHeight),
					string.Format(CultureInfo.InvariantCulture, "{0}in", _report.TopMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", _report.LeftMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", _report.RightMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", _report.BottomMargin),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.PrintLayoutModeHeight)
				};

                // The last two names give the interactive size the same width as Width and the
                // same height as PageHeight.
                report.ItemsElementName = new Rdl.ItemsChoiceType37[]{
                    Rdl.ItemsChoiceType37.DataSources,
                    Rdl.ItemsChoiceType37.PageHeader,
                    Rdl.ItemsChoiceType37.Body,
                    Rdl.ItemsChoiceType37.DataSets,
                    Rdl.ItemsChoiceType37.PageFooter,
                    Rdl.ItemsChoiceType37.EmbeddedImages,
                    Rdl.ItemsChoiceType37.Width,
                    Rdl.ItemsChoiceType37.PageWidth,
                    Rdl.ItemsChoiceType37.PageHeight,
					Rdl.ItemsChoiceType37.TopMargin,
					Rdl.ItemsChoiceType37.LeftMargin,
					Rdl.ItemsChoiceType37.RightMargin,
					Rdl.ItemsChoiceType37.BottomMargin,
                    Rdl.ItemsChoiceType37.InteractiveWidth,
                    Rdl.ItemsChoiceType37.InteractiveHeight
				};
            }

            return report;
        }

        /// <summary>
        /// Create the report header
        /// </summary>
        /// <returns>The header containing the required data</returns>
        private Rdl.PageHeaderFooterType CreateHeader()
        {
            // The header gets the builder whose image name equals the system logo name, or null
            // when no logo was embedded or none matches.
            PagetHeaderSchemaBuilder headerBuilder = new PagetHeaderSchemaBuilder(_report, this.GetImages(SysInfo.GetSysInfo().ImageName));
            // Returns null when the header builder reports failure.
            return (headerBuilder.HeaderCreated ? headerBuilder.Header : null);
        }

        /// <summary>
        /// Create the report body
        /// </summary>
        /// <returns>The body containing the required data</returns>
        private Rdl.BodyType CreateColumnBasedBody()
        {
            Rdl.BodyType body = null;

            Rdl.ReportItemsType items = this.CreateColumnBasedReportItems();

            if (items != null)
            {
                body = new Rdl.BodyType();

                // The body height is fixed at 1in; each item is placed by its own Top value.
                body.Items = new object[]{
					items,
					"1in"
				};

                body.ItemsElementName = new Rdl.ItemsChoiceType30[]{
					Rdl.ItemsChoiceType30.ReportItems,
					Rdl.ItemsChoiceType30.Height
				};
            }
            else
            {
                // Throws instead of returning null, so the null check in CreateColumnBasedReport
                // never sees a null body.
                throw new Exception("Error!!!!!Invalid ReportItem");
            }

            return body;
        }

        #region Create Report Items
        /// <summary>
        /// Create the title table, the format specific data item and the footer table of the report
        /// </summary>
        /// <returns>The report items of the body</returns>
        private Rdl.ReportItemsType CreateColumnBasedReportItems()
        {
            // Default top, in centimetres, of the footer table. A graph report replaces it below
            // with the graph's height plus 4.
            double chartHeight = 7;

            // Grows by 0.25 for each of the first three header columns whose first-row value is
            // not empty, so it ranges from 0 to 0.75. For example, a set title and subtitle with
            // an empty third value give 0.5. Only the plain table report receives it.
            double selectionDescriptionHeight = 0;
            
            Rdl.ReportItemsType items = new Rdl.ReportItemsType();

            _headerTable = _report.GetHeaderTable();
            _ftTable = _report.GetFooterTable();
            // Slot 0 holds the title table, slot 1 the report-specific item, and slot 2 the footer
            // table.
            items.Items = new object[3];
            items.Items[0] = this.CreateRptTitleTable(_headerTable.TableName, 0);
            if (!_headerTable.Rows[0][0].ToString().Equals(string.Empty))
                selectionDescriptionHeight += 0.25;
            if (!_headerTable.Rows[0][1].ToString().Equals(string.Empty))
                selectionDescriptionHeight += 0.25;
            if (!_headerTable.Rows[0][2].ToString().Equals(string.Empty))
                selectionDescriptionHeight += 0.25;

            // The first matching type test wins. If a builder reports failure, or the report is
            // none of these types, slot 1 stays null.
            if (_report is RDLCrossTabReport)
            {
                // The matrix is built from the cross-tab report's matrix component and bound to
                // the data table's dataset name.
                MatrixRDLSchemaBuilder matrix = new MatrixRDLSchemaBuilder(((RDLCrossTabReport)_report).MatrixComponent, _report.DataTable.TableName, 1);
                if (matrix.MatrixCreated)
                {
                    items.Items[1] = matrix.Matrix;
                }
            }
            else if (_report is RDLTableReport)
            {
                TableTypeSchemaBuilder table = new TableTypeSchemaBuilder(((RDLTableReport)_report).Table, _report.DataTable.TableName, selectionDescriptionHeight, 1);
                if (table.TableCreated)
                {
                    items.Items[1] = table.Table;
                }
            }
            else if (_report is RDLComplexTableReport)
            {
                // The complex table passes its own TableHeader instead of the selection
                // description height.
                TableTypeSchemaBuilder table = new TableTypeSchemaBuilder(((RDLComplexTableReport)_report).Table, _report.DataTable.TableName, ((RDLComplexTableReport)_report).TableHeader, 1);
                if (table.TableCreated)
                {
                    items.Items[1] = table.Table;
                }
            }
            else if (_report is RDLGraphReport)
            {
                ChartSchemaBuilder chart = new ChartSchemaBuilder(((RDLGraphReport)_report).GraphComponent, _report.DataTable.TableName);
                // Height plus 4 becomes the footer table's top in centimetres; for example, a
                // graph height of 10 puts the footer at 14cm.
                chartHeight = ((RDLGraphReport)_report).GraphComponent.Height + 4;
                // Unlike the matrix and table branches, the chart is stored without checking a
                // created flag.
                items.Items[1] = chart.Chart;
            }

            // The footer table gets z-index 3, above the title table's 0.
            items.Items[2] = this.CreateRptFooterTable(_ftTable.TableName, 3, chartHeight);
            return items;
        }
        #endregion Create Report Items

        /// <summary>
        /// The title table sits at top 0in and left 0.125in, with one full-width column, bound to
        /// the dataset named datasetName.
        /// </summary>
        private Rdl.TableType CreateRptTitleTable(string datasetName, int zindex)
        {
            Rdl.TableType myTable = new Rdl.TableType();
            myTable.Name = "TitleTable";
            // Entries line up by index with the names below; the z-index is converted to an
            // unsigned int.
            myTable.Items = new object[] { "0in", "0.125in" ,this.CreateTableColumns(), this.CreateRptTitleDetails(), datasetName, Convert.ToUInt32(zindex) };
            myTable.ItemsElementName = new Rdl.ItemsChoiceType21[]{
													Rdl.ItemsChoiceType21.Top,
													Rdl.ItemsChoiceType21.Left,
													Rdl.ItemsChoiceType21.TableColumns,
													Rdl.ItemsChoiceType21.Details,
													Rdl.ItemsChoiceType21.DataSetName,
													Rdl.ItemsChoiceType21.ZIndex
													};
            return myTable;
        }

        private Rdl.DetailsType CreateRptTitleDetails()
        {
            Rdl.DetailsType details = new Rdl.DetailsType();
            details.Items = new object[] {this.CreateRptTitleTableRows() };
            return details;
        }

        private Rdl.TableRowsType CreateRptTitleTableRows()
        {
            Rdl.TableRowsType tableRows = new Rdl.TableRowsType();
            tableRows.TableRow = new Rdl.TableRowType[3];
            // Each row shows one header column through an expression, such as
            // "=Fields!Title.value" for a column named Title. Row 0 is 12pt bold underlined and
            // row 1 is 9pt bold.
            tableRows.TableRow[0] = new AdhocTableRowBuilder('=' + 
                "Fields!" + _headerTable.Columns[0].ColumnName + 
                ".value", new Style("Tahoma", "12pt", FontWeightEnum.Bold.ToString(), FontStyleEnum.Normal.ToString(), TextDecorationEnum.Underline.ToString() 
                , ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(), System.Drawing.Color.White.Name, 1, System.Drawing.Color.White.Name, 
                0.02, 0.02, 0.02, 0.02)).Row;
            tableRows.TableRow[1] = new AdhocTableRowBuilder('=' + 
                "Fields!" + _headerTable.Columns[1].ColumnName+ 
                ".value", new Style("Tahoma", "9pt", FontWeightEnum.Bold.ToString(),FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString()  
                , ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(), System.Drawing.Color.White.Name, 1, System.Drawing.Color.White.Name, 
                0.02, 0.02, 0.02, 0.02)).Row;

            // The third row is built only when the first row's third-column value is non-null and
            // not empty. DBNull converts to an empty string, so it is skipped too, which leaves
            // TableRow[2] null.
            if (!(_headerTable.Rows[0][_headerTable.Columns[2].ColumnName] == null ||
                _headerTable.Rows[0][_headerTable.Columns[2].ColumnName].ToString() == string.Empty))
                tableRows.TableRow[2] = new AdhocTableRowBuilder('='+
                    "Fields!" + _headerTable.Columns[2].ColumnName + 
                    ".value", new Style("Tahoma", "8pt", FontWeightEnum.Normal.ToString(),FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString()  
                    , ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(), System.Drawing.Color.White.Name, 1, System.Drawing.Color.White.Name, 
                    0.02, 0.02, 0.02, 0.02)).Row;

            return tableRows;
        }
        private Rdl.TableType CreateRptFooterTable(string dataSetName, int zindex, double afterHeight)
        {
            Rdl.TableType myTable = new Rdl.TableType();
            myTable.Name = "RptFooterTable";
            // Top uses centimetres while Left and Height use inches. The table is 1.875in tall and
            // starts at afterHeight, so a value of 7 gives "7cm".
            myTable.Items = new object[] { string.Format(CultureInfo.InvariantCulture, "{0}cm", afterHeight), "0.125in", "1.875in", 
                                        this.CreateTableColumns(), this.CreateRptFooterDetails(),
                                        dataSetName, Convert.ToUInt32(zindex) };
            myTable.ItemsElementName = new Rdl.ItemsChoiceType21[]{
													Rdl.ItemsChoiceType21.Top,
													Rdl.ItemsChoiceType21.Left,
                                                    Rdl.ItemsChoiceType21.Height,
													Rdl.ItemsChoiceType21.TableColumns,
													Rdl.ItemsChoiceType21.Details,
													Rdl.ItemsChoiceType21.DataSetName,
													Rdl.ItemsChoiceType21.ZIndex
													};
            return myTable;
        }

        private Rdl.DetailsType CreateRptFooterDetails()
        {
            Rdl.DetailsType details = new Rdl.DetailsType();
            details.Items = new object[] { this.CreateRptFooterTableRows() };
            return details;
        }

        private Rdl.TableRowsType CreateRptFooterTableRows()
        {
            Rdl.TableRowsType tableRows = new Rdl.TableRowsType();
            tableRows.TableRow = new Rdl.TableRowType[1];
            // The footer text is passed as it is, without the "=Fields!" expression used by the
            // title rows, and is drawn in 8pt bold.
            tableRows.TableRow[0] = new AdhocTableRowBuilder(_report.Footer, new Style("Tahoma", "8pt", FontWeightEnum.Bold.ToString(), FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString()
                , ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(), System.Drawing.Color.White.Name, 1, System.Drawing.Color.White.Name,
                0.02, 0.02, 0.02, 0.02)).Row;
            
            return tableRows;
        }

        private Rdl.TableColumnsType CreateTableColumns()
        {
            Rdl.TableColumnsType columns = new Rdl.TableColumnsType();
            columns.TableColumn = new Rdl.TableColumnType[1];
            columns.TableColumn[0] = this.CreateTableColumn();
            return columns;
        }

        private Rdl.TableColumnType CreateTableColumn()
        {
            Rdl.TableColumnType column = new Rdl.TableColumnType();
            // The single column is as wide as the printable content less 0.15in, so 7.5 gives
            // 7.35in. When the result is zero or negative, for example 0.1 giving -0.05, 5in is
            // used instead.
            double maxallowedWidth = CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth - 0.15;
            double width = maxallowedWidth > 0 ? maxallowedWidth : 5;
            column.Items = new object[]{
										string.Format(CultureInfo.InvariantCulture, "{0}in", width)
										};
            return column;
        }
        private Rdl.PageHeaderFooterType CreateFooter()
        {
            PagetFooterSchemaBuilder footerBuilder = new PagetFooterSchemaBuilder(_report);

            // Null when the footer builder reports failure.
            return (footerBuilder.FooterCreated ? footerBuilder.Footer : null);
        }
        #region images
        /// <summary>
        /// Create the element that contains the embedded Images
        /// </summary>
        /// <param name="imageNameAndPath">the name and path of each image to be embedded in the report</param>
        /// <returns>the object encasulating the embedded images</returns>
        private Rdl.EmbeddedImagesType CreateImages(string[][] imageNameAndPath)
        {
            // Only images whose builder produced a string are kept, so the returned array may be
            // shorter than the input; with none kept there are no embedded images at all.
            List<Rdl.EmbeddedImageType> images = new List<Rdl.EmbeddedImageType>();

            // Replaced on every call, so GetImages can only find images from the latest call.
            _imageBuilders = new List<EmbededImageTypeRDLSchemaBuilder>();

            for (int i = 0; i < imageNameAndPath.Length; i++)
            {
                // The builder takes the path first and the name second, the reverse of the input
                // pair order.
                EmbededImageTypeRDLSchemaBuilder imageBuilder = new EmbededImageTypeRDLSchemaBuilder(imageNameAndPath[i][1], imageNameAndPath[i][0]);
                if (imageBuilder.ImageStringCreated)
                {
                    _imageBuilders.Add(imageBuilder);
                    images.Add(imageBuilder.EmbeddedImage);
                }
            }

            Rdl.EmbeddedImagesType embedddedImages = new Rdl.EmbeddedImagesType();
            // Copies the kept images into an array sized to the number kept.
            embedddedImages.EmbeddedImage = new Rdl.EmbeddedImageType[images.Count];

            for (int i = 0; i < embedddedImages.EmbeddedImage.Length; i++)
            {
                embedddedImages.EmbeddedImage[i] = images[i];
            }
            // Returns null when no image was kept, so no empty EmbeddedImages element is built.
            return images.Count > 0 ? embedddedImages : null;
        }

        private EmbededImageTypeRDLSchemaBuilder GetImages(string name)
        {
            if (_imageBuilders != null)
            {
                foreach (EmbededImageTypeRDLSchemaBuilder imageBuilder in _imageBuilders)
                {
                    // Exact, case-sensitive match; the first builder with the name wins.
                    if (imageBuilder.ImageName.Equals(name))
                    {
                        return imageBuilder;
                    }
                }
            }
            return null;
        }
        #endregion
        public void ResetPageSetup(PaperOrientationEnum orientation, double pageHeight, double pageWidth, double leftMargin, double topMargin, double rightMargin, double bottomMargin, string unitPostFix)
        {
            // Does nothing when no report was built.
            if (this.RdlReport != null)
            {
                // The context changes first, so the header and footer built below see the new
                // setup.
                CurrentReporContext.ChangePageSetup(orientation, pageHeight, pageWidth, leftMargin, topMargin, rightMargin, bottomMargin, unitPostFix);

                Rdl.Report rdlReport = new Rdl.Report();

                // Data sources, body, datasets and embedded images are taken from positions 0, 2,
                // 3 and 5 of the current report. The body tables therefore keep the column widths
                // computed from the earlier setup, and only the header and footer are rebuilt.
                // Margins now come from the context rather than the source report.
                rdlReport.Items = new object[]{
					this.RdlReport.Items[0],
					this.CreateHeader(),
					this.RdlReport.Items[2],
					this.RdlReport.Items[3],
                    this.CreateFooter(),
                    this.RdlReport.Items[5],
                    //if page width is different than the table width, there will be space at the end of rdl table in IE5
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.PrintLayoutModeWidth),
                    string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.PrintLayoutModeHeight),
					string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.TopMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.LeftMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.RightMargin),
					string.Format(CultureInfo.InvariantCulture, "{0}in", CurrentReporContext.PageSetupInfo.BottomMargin)
				};

                // This array has 13 entries, matching the Items above, with no interactive width
                // or height names.
                rdlReport.ItemsElementName = new Rdl.ItemsChoiceType37[]{
                    Rdl.ItemsChoiceType37.DataSources,
                    Rdl.ItemsChoiceType37.PageHeader,
                    Rdl.ItemsChoiceType37.Body,
                    Rdl.ItemsChoiceType37.DataSets,
                    Rdl.ItemsChoiceType37.PageFooter,
                    Rdl.ItemsChoiceType37.EmbeddedImages,
                    Rdl.ItemsChoiceType37.Width,
                    Rdl.ItemsChoiceType37.PageWidth,
                    Rdl.ItemsChoiceType37.PageHeight,
					Rdl.ItemsChoiceType37.TopMargin,
					Rdl.ItemsChoiceType37.LeftMargin,
					Rdl.ItemsChoiceType37.RightMargin,
					Rdl.ItemsChoiceType37.BottomMargin};

                // Assigns the field, which the local of the same name hides inside this block.
                this.rdlReport = rdlReport;
            }
        }
        #endregion
    }
}
