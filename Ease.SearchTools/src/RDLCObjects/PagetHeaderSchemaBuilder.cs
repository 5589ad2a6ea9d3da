/*
 * Builds the RDL page header. The header is 1 inch high, printed on the first and last pages, and
 * holds an optional logo, three text boxes and a horizontal rule. The text boxes show the company
 * name, the address, and one line joining web, email, phone and fax with commas. Text and logo
 * size come from SysInfo.GetSysInfo, widths from
 * CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth, and the image reference from the logo
 * builder passed in. The constructor builds the header only for a non-null report; otherwise
 * Header stays null and HeaderCreated false.
 */
using System;
using System.Globalization;
using System.Drawing;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.SearchTools.Objects;
namespace Ease.SearchTools.RDLCObjects
{
    internal class PagetHeaderSchemaBuilder
    {
        //Member Variables
        private RDLBaseReport _report;
        private EmbededImageTypeRDLSchemaBuilder _logoBuilder;
        private Rdl.PageHeaderFooterType _header = null;
        private bool _headerCreated = false;

        /*****************************************************************************************************/
        internal PagetHeaderSchemaBuilder(RDLBaseReport report, EmbededImageTypeRDLSchemaBuilder logoBuilder)
        {
            if (report != null)
            {
                _report = report;
                // The logo builder may be null; then no image is placed.
                _logoBuilder = logoBuilder;
                _header = CreatePageHeader();
                // Set only after CreatePageHeader returns, so an exception while building leaves
                // HeaderCreated false and propagates to the caller.
                _headerCreated = true;
            }
        }//Method End

        /*****************************************************************************************************/
        private Rdl.PageHeaderFooterType CreatePageHeader()
        {
            Rdl.PageHeaderFooterType pageHeader = new Rdl.PageHeaderFooterType();

            // Items and ItemsElementName are parallel: 1in height, print on first page, print on
            // last page, then the report items.
            pageHeader.Items = new object[4] {
                "1in",
                true,
                true,
                this.CreateReportItemsForHeader()};
            pageHeader.ItemsElementName = new Rdl.ItemsChoiceType34[4] {
                                                                           Rdl.ItemsChoiceType34.Height,
                                                                           Rdl.ItemsChoiceType34.PrintOnFirstPage,
                                                                           Rdl.ItemsChoiceType34.PrintOnLastPage,
                                                                           Rdl.ItemsChoiceType34.ReportItems};
            return pageHeader;
        }//Method End

        /*****************************************************************************************************/
        private Rdl.ReportItemsType CreateReportItemsForHeader()
        {
            
            // SysInfo supplies the company text, contact details and the logo's name and size as
            // strings.
            Ease.SearchTools.Objects.SysInfo sysinfo = Ease.SearchTools.Objects.SysInfo.GetSysInfo();
            // Starts as the logo's left offset (0.125in), so with no logo the text boxes begin at
            // 0.125in. When a logo is printed its width is added, so the text starts right after
            // the image; without a logo builder there is no image and no gap.
            double logoWidth = 0.125;
            Rdl.ImageType image = null;

            // The logo is placed only when the report asks for it, a builder exists, and image
            // name, height and width are all non-empty.
            if (_report.PrintLogo && _logoBuilder != null && !sysinfo.ImageName.Equals(string.Empty)
                            && !(sysinfo.ImageHeight.Equals(string.Empty)) && !(sysinfo.ImageWidth.Equals(string.Empty)))
            {
                // Width and height are parsed as inches with the invariant culture; text that is
                // not a number throws FormatException. Example: ImageWidth "1.5" makes logoWidth
                // 1.625.
                logoWidth += Convert.ToDouble(sysinfo.ImageWidth, CultureInfo.InvariantCulture);
                image = CreateImageType(Convert.ToDouble(sysinfo.ImageWidth, CultureInfo.InvariantCulture), Convert.ToDouble(sysinfo.ImageHeight, CultureInfo.InvariantCulture));
            }


            // The text width is the content width minus the left offset and a 0.5in margin.
            // Example: a 7.5in content width with logoWidth 1.625 gives 5.375in.
            double textBoxWidth = CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth - (logoWidth + 0.5);

            // All three boxes receive the same logoWidth and textBoxWidth values, formatted in
            // inches with the invariant culture, so 1.625 becomes "1.625in".
            Rdl.TextboxType companyNamecolumn = new TextBoxTypeRDLSchemaBuilder(sysinfo.CompanyName,
                new StyleTypeRDLSchemaBuilder(new Style("Tahoma", "13pt",
                    FontWeightEnum.Bold.ToString(),
                    FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString(),
                    ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(),
                    Color.White.Name, 1d, Color.White.Name, 0.02,
                    0.02, 0.02, 0.02)).StyleType, //Name text box style 13pt, Tahoma, Bold 
                "0.15in", string.Format(CultureInfo.InvariantCulture, "{0}in", logoWidth),
                "0.375in", string.Format(CultureInfo.InvariantCulture, "{0}in", textBoxWidth), Convert.ToUInt32(1)).TextBox;


            Rdl.TextboxType titleBox = new TextBoxTypeRDLSchemaBuilder(sysinfo.Address,
                 new StyleTypeRDLSchemaBuilder(new Style("Tahoma", "9pt",
                    FontWeightEnum.Normal.ToString(),
                    FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString(),
                    ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(),
                    Color.White.Name, 1d, Color.White.Name, 0.02,
                    0.02, 0.02, 0.02)).StyleType,
                "0.45in", string.Format(CultureInfo.InvariantCulture, "{0}in", logoWidth),
                "0.25in", string.Format(CultureInfo.InvariantCulture, "{0}in", textBoxWidth), Convert.ToUInt32(2)).TextBox;
           
            // The four contact fields are joined with bare commas, so an empty field leaves two
            // adjacent commas.
            string val = "{0},{1},{2},{3}";
            object[] formatArgs = new object[4] { sysinfo.Web, sysinfo.Email, sysinfo.Phone, sysinfo.Fax };
            Rdl.TextboxType webEmailBox = new TextBoxTypeRDLSchemaBuilder(string.Format(val, formatArgs),
                new StyleTypeRDLSchemaBuilder(new Style("Tahoma", "8pt",
                    FontWeightEnum.Normal.ToString(),
                    FontStyleEnum.Normal.ToString(), TextDecorationEnum.None.ToString(),
                    ColumnAlignmentEnum.Left.ToString(), BorderStyleEnum.None.ToString(),
                    Color.White.Name, 1d, Color.White.Name, 0.02,
                    0.02, 0.02, 0.02)).StyleType,
                "0.65in", string.Format(CultureInfo.InvariantCulture, "{0}in", logoWidth),
                "0.25in", string.Format(CultureInfo.InvariantCulture, "{0}in", textBoxWidth), Convert.ToUInt32(3)).TextBox;
            
               // The rule spans the content width less 0.15in.
               Rdl.LineType headerline = CreateLine(CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth - 0.15);
            Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();

            // The image is null at index 0 when no logo is placed; the array still has five
            // entries.
            reportItems.Items = new object[5] { image, companyNamecolumn,titleBox, webEmailBox,headerline};
            return reportItems;
        }//Method End

        /*****************************************************************************************************/
        private Rdl.ImageType CreateImageType(double width, double height)
        {
            Rdl.ImageType ImageBox = null;
            // Without a logo builder, null is returned and the header simply has no image.
            if (_logoBuilder != null)
            {
                ImageBox = new Rdl.ImageType();
                ImageBox.Name = "Logo";
                // The logo sits at 0.125in left and 0.25in top, the same left offset that
                // logoWidth starts from. Value is the builder's image name with Source Embedded,
                // and FitProportional keeps the image's aspect ratio inside the given box.
                ImageBox.Items = new object[8] {
                    "0.125in",
                    "0.25in",
                    string.Format(CultureInfo.InvariantCulture, "{0}in",height),
                    string.Format(CultureInfo.InvariantCulture, "{0}in",width),
                    _logoBuilder.ClrImageName,
                    Rdl.ImageTypeSource.Embedded,
                    Rdl.ImageTypeSizing.FitProportional,
                    _logoBuilder.MimeType};
                ImageBox.ItemsElementName = new Rdl.ItemsChoiceType15[8] {
                    Rdl.ItemsChoiceType15.Left,
                    Rdl.ItemsChoiceType15.Top,
                    Rdl.ItemsChoiceType15.Height,
                    Rdl.ItemsChoiceType15.Width,
                    Rdl.ItemsChoiceType15.Value,
                    Rdl.ItemsChoiceType15.Source,
                    Rdl.ItemsChoiceType15.Sizing,
                    Rdl.ItemsChoiceType15.MIMEType};
            }
            return ImageBox;
        }//Method End

        /*****************************************************************************************************/
        private Rdl.LineType CreateLine(double width)
        {
            Rdl.LineType line = null;
            line = new Rdl.LineType();
            line.Name = "Headerline";
            // Zero height makes a flat line: left 0, at 0.95in from the top, just inside the 1in
            // header, drawn with a solid border style.
            line.Items = new object[5] {
                "0in",
                "0.0in",
                "0.95in",
                string.Format(CultureInfo.InvariantCulture, "{0}in",width),
                new StyleTypeRDLSchemaBuilder(new Style(BorderStyleEnum.Solid)).StyleType};

                line.ItemsElementName = new Rdl.ItemsChoiceType11[5] {
                                                                   Rdl.ItemsChoiceType11.Height,
                                                                   Rdl.ItemsChoiceType11.Left,
                                                                   Rdl.ItemsChoiceType11.Top,
                                                                   Rdl.ItemsChoiceType11.Width,
                                                                   Rdl.ItemsChoiceType11.Style};
            return line;
        }//Method End

        //public Properties
        public Rdl.PageHeaderFooterType Header { get { return _header; } set { _header = value; } }
        public bool HeaderCreated { get { return _headerCreated; } set { _headerCreated = value; } }
    }//Class end
}
