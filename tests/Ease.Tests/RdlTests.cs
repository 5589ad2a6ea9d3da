/*
 * Builds each kind of RDL report (table, cross-tab, complex table and chart) from in-memory sample
 * data and has DRDLReport turn it into an Rdl.Report. That report is serialized with XmlSerializer
 * and loaded back while being validated against the RDL 2005 schema. The assertions walk the XML
 * through the R namespace, using Only, which demands exactly one match, and Values, which collects
 * element text in document order. SalesTable and Column are also used by ObjectsSlipsTests. A few
 * tests work on the report objects directly instead: their data tables, format expressions, header
 * normalisation, and saving and reloading a layout in the database.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;
using Xunit;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;

namespace Ease.Tests
{
    /// <summary>
    /// The RDL that DRDLReport builds for each kind of report, read as the serialized XML a
    /// report viewer would load, and checked against the RDL 2005 schema.
    /// </summary>
    [Collection("Database")]
    public class RdlTests
    {
        /// <summary>
        /// Report elements are in this namespace, so element names are built as R + name.
        /// </summary>
        internal static readonly XNamespace R = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";

        internal static DataTable SalesTable()
        {
            // Two rows, North and South, that the report tests draw from. Row 1 is South, with
            // Amount 300.
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Year", typeof(int));
            table.Columns.Add("Amount", typeof(double));
            table.Rows.Add("North", 2025, 120.0);
            table.Rows.Add("South", 2026, 300.0);
            return table;
        }

        internal static MonoRDLReportColumn Column(string name, double width)
        {
            // Caption and name match, and the expression reads the field with the same name, so
            // the column shows the raw value.
            MonoRDLReportColumn column = new MonoRDLReportColumn(name);
            column.ColumnCaption = name;
            // Width is in centimetres, so 3 is written as 3cm.
            column.ColumnWidth = width;
            column.Expression = "=Fields!" + name + ".Value";
            return column;
        }

        /// <summary>
        /// The report as XML, after it has been checked against the RDL 2005 schema.
        /// </summary>
        internal static XDocument Build(RDLColumnBasedReport report)
        {
            // The folder argument is where DRDLReport looks for the logo file. RdlReportCreated
            // must be true before the report is serialized.
            DRDLReport rdl = new DRDLReport(report, 7.5, AppDomain.CurrentDomain.BaseDirectory);
            Assert.True(rdl.RdlReportCreated);
            return Serialize(rdl.RdlReport);
        }

        /// <summary>
        /// Serialize validates as well as converting, so tests that construct a DRDLReport
        /// themselves still get the schema check.
        /// </summary>
        internal static XDocument Serialize(Rdl.Report report)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(Rdl.Report)).Serialize(writer, report);
            // With schema validation on and no event handler attached, an invalid document throws
            // while it loads, so every Build also checks the RDL against the schema.
            XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            // The schema file is found by a path relative to the folder of the test binaries.
            settings.Schemas.Add(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../../shared/reference/rdl2005.xsd"));
            using (XmlReader reader = XmlReader.Create(new StringReader(writer.ToString()), settings))
                return XDocument.Load(reader);
        }

        private static XElement Only(XContainer xml, string name)
        {
            // Single throws unless exactly one element matches, so Only also asserts that the
            // element is unique.
            return xml.Descendants(R + name).Single();
        }

        private static string[] Values(XContainer xml, string name)
        {
            // Collects the text of every matching element below xml, in document order, for
            // comparison with an expected array.
            return xml.Descendants(R + name).Select(e => e.Value).ToArray();
        }

        internal static RDLTableReport TableReport()
        {
            // A two-column table report over SalesTable with a title and a footer. Tests change it
            // further before building.
            RDLTableReport report = new RDLTableReport();
            report.Title = "Sales";
            report.Footer = "Confidential";
            report.DataTable = SalesTable();
            report.Table.SelectedColumns = new RDLReportColumnCollection();
            report.Table.SelectedColumns.Add(Column("Region", 3));
            report.Table.SelectedColumns.Add(Column("Amount", 2));
            return report;
        }

        [Fact]
        public void TableReportHasItsColumnsGroupsAndSorts()
        {
            RDLTableReport report = TableReport();
            report.Table.Sortings = new Sortings();
            // Sorting by Amount, highest first, must show up as a SortBy element inside the
            // table's Details.
            report.Table.Sortings.Add(new Sorting("=Fields!Amount.Value", OrderByEnum.Descending));
            TableGroupTypeColumn group = new TableGroupTypeColumn("Region");
            group.Expression = "=Fields!Region.Value";
            group.ShowGroupHeader = true;
            group.Filters = new Filters();
            // The filter compares Year with the string 2026. It is written under the group's
            // Grouping with the Equal operator.
            group.Filters.Add(new Filter("=Fields!Year.Value", FilterOperator.Equal, "2026"));
            report.Table.TableGroupColumns = new RDLReportColumnCollection();
            report.Table.TableGroupColumns.Add(group);

            XDocument xml = Build(report);
            Assert.Equal(R + "Report", xml.Root.Name);
            // The main data set takes the DataTable's name, Sales.
            Assert.Contains(xml.Descendants(R + "DataSet"), d => (string)d.Attribute("Name") == "Sales");
            // The header and footer tables are also written as tables, so the main one is picked
            // out by its data set name.
            XElement table = xml.Descendants(R + "Table").Single(t => (string)t.Element(R + "DataSetName") == "Sales");
            // Column widths follow the selected columns in order, so 3 and 2 become 3cm and 2cm.
            Assert.Equal(new[] { "3cm", "2cm" }, Values(table.Element(R + "TableColumns"), "Width"));
            XElement tableGroup = Only(table, "TableGroup");
            Assert.Equal("=Fields!Region.Value", Only(tableGroup, "GroupExpression").Value);
            Assert.Equal("Equal", Only(Only(tableGroup, "Grouping"), "Filter").Element(R + "Operator").Value);
            Assert.NotNull(tableGroup.Element(R + "Header"));
            XElement sortBy = table.Element(R + "Details").Descendants(R + "SortBy").Single();
            Assert.Equal("Descending", sortBy.Element(R + "Direction").Value);
        }

        [Fact]
        public void PageSizeAndMarginsAreInInches()
        {
            RDLTableReport report = TableReport();
            report.TopMargin = 0.75;
            XDocument xml = Build(report);

            // The page height written is ReportPaper.Height divided by 100, in inches.
            Assert.Equal(string.Format("{0}in", report.ReportPaper.Height / 100.0), xml.Root.Element(R + "PageHeight").Value);
            Assert.Equal("0.75in", xml.Root.Element(R + "TopMargin").Value);
            // The logo that the settings name is embedded from the start-up folder as it stands,
            // and the company name starts after it.
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.png"))), Only(xml, "EmbeddedImage").Element(R + "ImageData").Value);
            // With the logo present, the first header text box starts at 1.125in, compared with
            // 0.125in when there is no logo.
            Assert.Equal("1.125in", xml.Root.Element(R + "PageHeader").Descendants(R + "Textbox").First().Element(R + "Left").Value);
            // Without the logo file there is no image, and no gap before the company name.
            XDocument noLogo = Serialize(new DRDLReport(TableReport(), 7.5, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")).RdlReport);
            Assert.Empty(noLogo.Descendants(R + "Image"));
            Assert.Equal("0.125in", noLogo.Root.Element(R + "PageHeader").Descendants(R + "Textbox").First().Element(R + "Left").Value);
            // The first child element of a Field is in the report designer namespace, not in R.
            Assert.Equal("http://schemas.microsoft.com/SQLServer/reporting/reportdesigner", xml.Descendants(R + "Field").First().Elements().First().Name.NamespaceName);
        }

        [Fact]
        public void CommaCulturesStillWriteDotDecimals()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator. Every size and number in the
            // RDL must still be written with a dot.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                RDLTableReport table = TableReport();
                table.TopMargin = 0.75;
                XDocument xml = Build(table);
                Assert.Equal("0.75in", xml.Root.Element(R + "TopMargin").Value);
                // The logo height and the cell padding must be written with a dot as well.
                Assert.Equal("0.5in", Only(xml, "Image").Element(R + "Height").Value);
                Assert.Contains("0.02cm", Values(xml, "PaddingLeft"));

                RDLGraphReport chart = ChartReport();
                chart.GraphComponent.Y.MajorInterval = 2.5;
                // A MajorInterval of 2.5 reaches the value axis as 2.5, not 2,5.
                Assert.Equal("2.5", Only(Only(Build(chart), "ValueAxis"), "MajorInterval").Value);
            }
            finally
            {
                // Restoring the culture in finally keeps German formatting from leaking into other
                // tests on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ColumnBasedReportsKeepTheirSelection()
        {
            RDLTableReport report = new RDLTableReport();
            report.DataSetColumns.Add(SearchToolsDbTests.Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None"));
            DataTable output = new DataTable();
            // With only DataSetColumns set and nothing selected, rebuilding the data source adds
            // no columns to the output table.
            report.DataSourceReBuild(output);
            Assert.Empty(output.Columns);

            ReportColumnDefinitionCollection all = new ReportColumnDefinitionCollection();
            all.Add(SearchToolsDbTests.Define("TCustomers", "Region", "Region", ColumnDataTypeEnum.String, "None"));
            all.Add(SearchToolsDbTests.Define("TCustomers", "Name", "Name", ColumnDataTypeEnum.String, "None"));
            report.DataSetColumns = all;
            RDLReportColumnCollection chosen = new RDLReportColumnCollection();
            chosen.Add(Column("Name", 3));
            // PrepareSelectedItem keeps both definitions as BasicColumns and marks only Name, the
            // chosen column, as selected.
            report.PrepareSelectedItem(chosen);
            Assert.Equal(2, report.BasicColumns.Count);
            Assert.Equal("Name", Assert.Single(report.SelectedColumns.Cast<ReportColumnDefinition>()).ColumnCode);
        }

        [Fact]
        public void LandscapeContentIsAsWideAsThePageLessTheSideMargins()
        {
            RDLTableReport report = TableReport();
            // Legal paper is 8.5 by 14 inches, and landscape makes it 14 inches wide.
            report.PaperSize = System.Drawing.Printing.PaperKind.Legal;
            report.PaperOrientation = PaperOrientationEnum.Landscape;
            report.LeftMargin = 0.5;
            report.RightMargin = 1.25;
            report.TopMargin = 0.75;
            report.BottomMargin = 0.6;
            XDocument xml = Build(report);

            Assert.Equal("14in", xml.Root.Element(R + "PageWidth").Value);
            // Content width is the page width minus both side margins: 14 - 0.5 - 1.25 = 12.25.
            // The top and bottom margins do not affect it.
            Assert.Equal("12.25in", xml.Root.Element(R + "Width").Value);
        }

        [Fact]
        public void HeaderAndFooterTablesCarryTheReportTexts()
        {
            RDLTableReport report = TableReport();
            report.SubTitle = "By region";
            report.SearchString = "Region = North";
            DataTable header = report.GetHeaderTable();
            DataTable footer = report.GetFooterTable();

            Assert.Equal("HeaderTable", header.TableName);
            // The header table has one row with the title, the subtitle and the search string, in
            // that order.
            Assert.Equal(new object[] { "Sales", "By region", "Region = North" }, header.Rows[0].ItemArray);
            // The footer table carries the report's Footer text in a column named footer.
            Assert.Equal("Confidential", footer.Rows[0]["footer"]);
            // A configuration without the company section reads as an empty one.
            Assert.IsType<InformationForReportToolConfig>(SysInfo.GetConfig("NoSuchSection"));
            XDocument xml = Build(report);
            // Build adds the header and footer tables as data sets after the main one, in this
            // order.
            Assert.Equal(new[] { "Sales", "HeaderTable", "FooterTable" }, xml.Descendants(R + "DataSet").Select(d => (string)d.Attribute("Name")));
        }

        [Fact]
        public void CrossTabHasRowAndColumnGroupingsAndDataCells()
        {
            RDLCrossTabReport report = new RDLCrossTabReport();
            report.DataTable = SalesTable();
            MatrixComponent matrix = report.MatrixComponent;
            // Static fields are placed at column level. The data field's expression replaces the
            // default from Column with a Sum.
            matrix.ShowstaticField = ShowStaticField.AtColumnLevel;
            MatrixGroupTypeRowColumn row = new MatrixGroupTypeRowColumn("Region");
            row.Expression = "=Fields!Region.Value";
            matrix.RowFields.Add(row);
            MatrixGroupTypeRowColumn column = new MatrixGroupTypeRowColumn("Year");
            column.Expression = "=Fields!Year.Value";
            // ColumnFiels holds the column groupings, which here group by Year.
            matrix.ColumnFiels.Add(column);
            MonoRDLReportColumn amount = Column("Amount", 2);
            amount.Expression = "=Sum(Fields!Amount.Value)";
            matrix.DataFields.Add(amount);
            // Top is in points, so 30 is written as 30pt.
            matrix.Top = 30;

            XElement matrixXml = Only(Build(report), "Matrix");
            Assert.Equal("30pt", matrixXml.Element(R + "Top").Value);
            Assert.Equal("=Fields!Region.Value", Only(Only(matrixXml, "RowGroupings"), "GroupExpression").Value);
            Assert.Equal("=Fields!Year.Value", Only(Only(matrixXml, "ColumnGroupings"), "GroupExpression").Value);
            // The aggregate expression reaches a matrix cell unchanged.
            Assert.Contains("=Sum(Fields!Amount.Value)", Values(Only(matrixXml, "MatrixCells"), "Value"));
        }

        [Fact]
        public void ComplexTableHasAHeaderRowPerGroupLevel()
        {
            RDLComplexTableReport report = new RDLComplexTableReport();
            report.DataTable = SalesTable();
            MonoRDLReportColumn region = Column("Region", 3);
            MonoRDLReportColumn year = Column("Year", 2);
            MonoRDLReportColumn amount = Column("Amount", 2);
            report.Table.SelectedColumns = new RDLReportColumnCollection();
            report.Table.SelectedColumns.Add(region);
            report.Table.SelectedColumns.Add(year);
            report.Table.SelectedColumns.Add(amount);
            // Where spans one column and What spans two, adding a row of group captions above the
            // column captions.
            ColumHeaderGroup where = new ColumHeaderGroup();
            where.Caption = "Where";
            where.DataColumns = new RDLReportColumnCollection();
            where.DataColumns.Add(region);
            ColumHeaderGroup what = new ColumHeaderGroup();
            what.Caption = "What";
            what.DataColumns = new RDLReportColumnCollection();
            what.DataColumns.Add(year);
            what.DataColumns.Add(amount);
            report.TableHeader.Groups = new ColumHeaderGroups();
            report.TableHeader.Groups.Add(where);
            report.TableHeader.Groups.Add(what);

            XDocument xml = Build(report);
            XElement header = xml.Descendants(R + "Table").Single(t => (string)t.Element(R + "DataSetName") == "Sales").Element(R + "Header");
            XElement[] rows = header.Descendants(R + "TableRow").ToArray();
            Assert.Equal(2, rows.Length);
            Assert.Equal(new[] { "Where", "What" }, Values(rows[0], "Value"));
            // Each group's ColSpan equals its number of data columns: 1 for Where and 2 for What.
            Assert.Equal(new[] { "1", "2" }, Values(rows[0], "ColSpan"));

            // With no header groups the header is the caption row alone.
            report.TableHeader.Groups = null;
            // With the groups removed, only the caption row is left in the header.
            Assert.Single(Build(report).Descendants(R + "Table").Single(t => (string)t.Element(R + "DataSetName") == "Sales").Element(R + "Header").Descendants(R + "TableRow"));
        }

        internal static RDLGraphReport ChartReport()
        {
            // A chart over SalesTable with a legend, one Amount data value and categories grouped
            // by Region. Tests change it further before building.
            RDLGraphReport report = new RDLGraphReport();
            report.DataTable = SalesTable();
            RDLChart chart = report.GraphComponent;
            chart.Legend = new Legend();
            chart.ShowLegend = true;
            chart.Height = 8;
            chart.Width = 12;
            chart.Top = 30;
            chart.X = new AxisOfEvil(AxisEnum.X);
            // AxisOfEvil is built for one axis, and the Y settings appear under ValueAxis in the
            // RDL.
            chart.Y = new AxisOfEvil(AxisEnum.Y);
            DataPoint point = new DataPoint();
            point.Datalabel = new DataLabel();
            point.Marker = new Marker(6, MarkerTypeType.Auto);
            // A single data value that sums Amount. It becomes the series' DataValue.
            point.Datavalues = new[] { new DataValue("Amount", "=Sum(Fields!Amount.Value)") };
            ChartData data = new ChartData();
            data.DataPoint = new[] { point };
            chart.DataValues = new[] { data };
            // Categories are grouped by Region.
            ChartGroup category = new ChartGroup("=Fields!Region.Value", "Region");
            category.ParentGroup = "";
            chart.CategoryGroups = new[] { category };
            chart.SeriesGroups = new ChartGroup[0];
            return report;
        }

        [Fact]
        public void ChartHasItsTypeDataSetSeriesAndLegend()
        {
            XElement chart = Only(Build(ChartReport()), "Chart");
            // No chart type is set in ChartReport, yet the written type is Column.
            Assert.Equal("Column", chart.Element(R + "Type").Value);
            Assert.Equal("Sales", chart.Element(R + "DataSetName").Value);
            Assert.Equal("30pt", chart.Element(R + "Top").Value);
            Assert.Equal("=Sum(Fields!Amount.Value)", Only(Only(chart, "ChartSeries"), "DataValue").Element(R + "Value").Value);
            Assert.Equal("=Fields!Region.Value", Only(Only(chart, "CategoryGroupings"), "GroupExpression").Value);
            // ShowLegend set to true is written as Visible true on the legend.
            Assert.Equal("true", Only(chart, "Legend").Element(R + "Visible").Value);
        }

        [Fact]
        public void ChartFlagsAndLegendStyleReachTheChart()
        {
            RDLGraphReport report = ChartReport();
            // Each setting changed below must reach its own element: legend visibility, legend
            // style, point labels, minor and major grid lines, and data element output.
            report.GraphComponent.ShowLegend = false;
            report.GraphComponent.Legend.Style = new Style();
            report.GraphComponent.DataValues[0].ShowPointLabel = true;
            // ShowMionorInterval turns on the minor grid lines.
            report.GraphComponent.Y.ShowMionorInterval = true;
            // With major grid lines off, the MajorGridLines element is left out entirely.
            report.GraphComponent.Y.ShowMajorGridLines = false;
            report.GraphComponent.DataValues[0].DataPoint[0].DpElementOutput = DataPointTypeDataElementOutput.NoOutput;

            XElement chart = Only(Build(report), "Chart");
            XElement legend = Only(chart, "Legend");
            Assert.Equal("false", legend.Element(R + "Visible").Value);
            Assert.NotNull(legend.Element(R + "Style"));
            Assert.Equal("true", Only(chart, "DataLabel").Element(R + "Visible").Value);
            Assert.Equal("NoOutput", Only(chart, "DataPoint").Element(R + "DataElementOutput").Value);
            XElement valueAxis = Only(chart, "ValueAxis");
            Assert.Equal("true", Only(valueAxis, "MinorGridLines").Element(R + "ShowGridLines").Value);
            Assert.Empty(valueAxis.Descendants(R + "MajorGridLines"));
        }

        [Fact]
        public void ResetPageSetupLaysTheReportOutAnew()
        {
            DRDLReport rdl = new DRDLReport(TableReport(), 7.5, AppDomain.CurrentDomain.BaseDirectory);
            // The paper is given upright; landscape turns it.
            rdl.ResetPageSetup(PaperOrientationEnum.Landscape, 11, 8.5, 0.5, 0.5, 0.5, 0.5, "in");
            XDocument xml = Serialize(rdl.RdlReport);
            Assert.Equal("11in", xml.Root.Element(R + "PageWidth").Value);
            Assert.Equal("8.5in", xml.Root.Element(R + "PageHeight").Value);
            // Resetting the page setup lays the report out again, and it still has exactly one
            // DataSource, not a duplicate.
            Assert.Single(xml.Descendants(R + "DataSource"));
        }
   
        [Fact]
        public void ItalicHeadersAndTheFooterPlaceReachTheRdl()
        {
            RDLTableReport report = TableReport();
            // PrintPageNo puts a single text box into the page footer.
            report.PrintPageNo = true;
            // The detail style of the first column carries Italic, which must reach a FontStyle
            // element.
            report.Table.SelectedColumns[0].DetailStyle = new Style("Tahoma", "8pt", "Normal", "Italic", "None", "Left");
            XDocument xml = Build(report);

            Assert.Contains("Italic", Values(xml, "FontStyle"));
            XElement pageNo = xml.Root.Element(R + "PageFooter").Descendants(R + "Textbox").Single();
            // Two inches short of the content width.
            double contentWidth = double.Parse(xml.Root.Element(R + "Width").Value.Replace("in", ""));
            Assert.Equal(string.Format("{0}in", contentWidth - 2), pageNo.Element(R + "Left").Value);
            // The page number sits at the top of the footer, written as 0.0in.
            Assert.Equal("0.0in", pageNo.Element(R + "Top").Value);
        }

        [Fact]
        public void ColumnExpressionsFollowTheirFormats()
        {
            MonoRDLReportColumn upper = Column("Region", 3);
            // The Ease-defined UC format turns into an upper-case conversion in FormatExpression.
            upper.ValFormat = new ValueFormat(ColumnDataTypeEnum.String);
            upper.ValFormat.FormatCodeType = FormatCodeType.EaseDefined;
            upper.ValFormat.FormatCode = "UC";
            JoinedRDLReportColumn joined = new JoinedRDLReportColumn("Place");
            joined.MonoColumns.Add(Column("Region", 3));
            joined.MonoColumns.Add(Column("Year", 2));
            // Each <!!Name!!> placeholder is replaced with the field reference of the column with
            // that name.
            joined.JoinedColumnStatement = "<!!Region!!> & \" \" & <!!Year!!>";
            // A complex column with no tokens set formats its own field with n2.
            ComplexRDLReportColumn total = new ComplexRDLReportColumn("Total");

            Assert.Equal("=System.Convert.ToString(Fields!Region.Value).ToUpper()", upper.FormatExpression);
            Assert.Contains("Fields!Region.Value", joined.Expression);
            Assert.Contains("Fields!Year.Value", joined.Expression);
            Assert.Equal("=Format(Fields!Total.Value,\"n2\")", total.Expression);
            MonoRDLReportColumn share = Column("Amount", 2);
            share.DataType = ColumnDataTypeEnum.Numeric;
            share.ValFormat = new ValueFormat(ColumnDataTypeEnum.Numeric);
            share.ValFormat.FormatCodeType = FormatCodeType.Custom;
            // A custom numeric format leaves FormatExpression as a plain conversion to double and
            // moves the format code into the detail style.
            share.ValFormat.FormatCode = "0.0%";
            Assert.Equal("=(System.Convert.ToDouble(Fields!Amount.Value))", share.FormatExpression);
            Assert.Equal("0.0%", share.DetailStyle.FormatString);
        }

        [Fact]
        public void DataSetAddsComputedColumns()
        {
            ComplexRDLReportColumn doubled = new ComplexRDLReportColumn("Doubled");
            // The tokens Amount, *, 2 make a column worth twice Amount, so South's 300 gives 600.
            doubled.Tokens = new System.Collections.Generic.List<string> { "Amount", "*", "2" };
            RDLReportColumnCollection columns = new RDLReportColumnCollection();
            columns.Add(Column("Region", 3));
            columns.Add(Column("Amount", 2));
            columns.Add(doubled);

            DataTable table = new RDLCDataSet("Shaped", SalesTable(), columns).RDLCDataTable;
            // The data table takes the name passed to RDLCDataSet.
            Assert.Equal("Shaped", table.TableName);
            Assert.Equal(new object[] { "South", 300.0, 600.0 }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void LayoutIsSavedAndReadBackWithItsFormulaColumns()
        {
            RDLTableReport report = TableReport();
            report.Name = "Saved sales";
            ComplexRDLReportColumn doubled = new ComplexRDLReportColumn("Doubled");
            doubled.Tokens = new System.Collections.Generic.List<string> { "Amount", "*", "2" };
            report.FormulaColumns = new RDLReportColumnCollection();
            report.FormulaColumns.Add(doubled);
            // SetIDOfAllItem gives the formula column an ID, and that ID must survive the save.
            report.FormulaColumns.SetIDOfAllItem();
            // Random.Next excludes its upper bound, so the layout ID falls between 100000 and
            // 999999.
            int id = new Random().Next(100000, 1000000);
            report.Save(id);

            RDLBaseReport read = RDLBaseReport.GetRDlReport(Ease.Core.Framework.ID.FromInteger(id));
            Assert.IsType<RDLTableReport>(read);
            Assert.Equal("Saved sales", read.Name);
            ComplexRDLReportColumn column = Assert.IsType<ComplexRDLReportColumn>(read.FormulaColumns[0]);
            // The tokens come back joined without spaces, as Amount*2.
            Assert.Equal("Amount*2", column.TokenExpression);
            Assert.Equal(doubled.ID, column.ID);
            // Looking up the headers by name finds the saved layout.
            Assert.Contains(RDLBaseReport.GetRDlReportHeaders("Saved sales").Cast<RDLBaseReport>(), r => r.ID == read.ID);
            RDLBaseReport.Delete(id);
            // After Delete, reading the layout by its ID returns null.
            Assert.Null(RDLBaseReport.GetRDlReport(Ease.Core.Framework.ID.FromInteger(id)));
        }

        [Fact]
        public void IdsComeBackFromXmlAndRemoveColumns()
        {
            // XmlSerializer gives the ID back through IDForSerialize when it reads a layout.
            TableComponent component = new TableComponent();
            // Setting IDForSerialize fills in ID, so ID.Integer reads back the same number.
            component.IDForSerialize = 7;
            RDLTableReport report = new RDLTableReport();
            report.IDForSerialize = 8;
            Assert.Equal(7, component.ID.Integer);
            Assert.Equal(8, report.ID.Integer);

            RDLReportColumnCollection columns = new RDLReportColumnCollection();
            columns.Add(Column("Region", 3));
            columns.Add(Column("Amount", 2));
            columns.SetIDOfAllItem();
            // Removing by ID drops Region and leaves only Amount.
            columns.Remove(columns[0].ID);
            Assert.Equal("Amount", Assert.Single(columns.Cast<RDLReportColumn>()).ColumnName);
        }

        [Fact]
        public void HeaderGroupsAreEvenedOutToOneDepth()
        {
            ComplexTableHeaderComponent header = new ComplexTableHeaderComponent();
            ColumHeaderGroup flat = new ColumHeaderGroup();
            flat.DataColumns = new RDLReportColumnCollection();
            flat.DataColumns.Add(Column("Region", 3));
            ColumHeaderGroup nested = new ColumHeaderGroup();
            ColumHeaderGroup inner = new ColumHeaderGroup();
            inner.DataColumns = new RDLReportColumnCollection();
            inner.DataColumns.Add(Column("Amount", 2));
            nested.ChildGroups = new ColumHeaderGroups();
            nested.ChildGroups.Add(inner);
            header.Groups = new ColumHeaderGroups();
            header.Groups.Add(flat);
            header.Groups.Add(nested);

            // NormalizeMe brings all the top groups to the same depth. The flat group is placed
            // under a new group at the nested group's depth and becomes its first child.
            ColumHeaderGroups even = header.NormalizeMe();
            Assert.Equal(new[] { nested.Depth, nested.Depth }, even.Cast<ColumHeaderGroup>().Select(g => g.Depth));
            Assert.Same(flat, even[0].ChildGroups[0]);
        }

        [Fact]
        public void SavedReportBecomesACrossTabOfItsColumns()
        {
            Report saved = new Report();
            saved.Name = "Amounts";
            ReportColumn amount = new ReportColumn("Amount");
            amount.ColumnWidth = 3;
            saved.Columns.Add(amount);
            saved.Save();

            // The saved Report is read back by its ID and converted, and it is deleted before the
            // assertions run.
            RDLCrossTabReport crossTab = RDLCrossTabReport.ConvertToRDLMatrix(new Report().Get(saved.ID));
            saved.Delete();
            // The converted matrix has exactly one column, and it keeps the saved width of 3.
            Assert.Equal(3, Assert.Single(crossTab.MatrixComponent.AllColumns.Cast<RDLReportColumn>()).ColumnWidth);
        }
    }
}
