/*
 * Builds the page footer for a report: a band 0.35in high, printed on the first and last pages,
 * holding one right-aligned text box. The box's expression shows the print date, the page x of y,
 * both, or nothing, depending on the report flags. A non-null report makes the constructor build
 * the footer at once, and a null one leaves Footer null and FooterCreated false. The widths come
 * from CurrentReporContext.PageSetupInfo.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Globalization;
using System.Windows.Forms;

using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
	internal class PagetFooterSchemaBuilder
	{
		private RDLBaseReport _report;
		private Rdl.PageHeaderFooterType _footer = null;
		private	bool _footerCreated = false;
	
		internal PagetFooterSchemaBuilder(RDLBaseReport report)
		{
			if(report != null)
			{
				_report = report;
				_footer = CreatePageFooter();
				_footerCreated = true;
			}
		}

	
		private Rdl.PageHeaderFooterType CreatePageFooter()
		{
			Rdl.PageHeaderFooterType footer = new Rdl.PageHeaderFooterType();
			footer.Items = new object[] {"0.35in",true,true,CreateReportItemsForFooter()};
			footer.ItemsElementName = new Rdl.ItemsChoiceType34[] {Rdl.ItemsChoiceType34.Height,
																	  Rdl.ItemsChoiceType34.PrintOnFirstPage,
																	  Rdl.ItemsChoiceType34.PrintOnLastPage,
																	  Rdl.ItemsChoiceType34.ReportItems
																  };

			return footer;
		}

		private Rdl.ReportItemsType CreateReportItemsForFooter()
		{
			Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();
			
			// This value becomes the box's Left, two inches in from the content width, so 8.5
			// gives "6.5in".
			double txtWidth = CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth -2;
			string expression = "=";
			// The date is fixed as literal text when the footer is built, while the page numbers
			// use Globals and are evaluated at render time.
			string PrintReportDateTimeExpression = _report.PrintReportDate ? "\"Print Date : " + DateTime.Today.ToString("dd MMM yyyy") + "\"" : "";
			string PageNoExpression = _report.PrintPageNo? "\"Page \" + Globals!PageNumber.ToString() + \" of \" + Globals!TotalPages.ToString()" : "";
			// When both parts are present, they are joined by a line break in the expression. When
			// only one is present, it stands alone. When neither is present, the expression stays
			// "=" and is replaced by an empty string below.
			if(!(PrintReportDateTimeExpression.Trim().Equals(string.Empty)||PageNoExpression.Trim().Equals(string.Empty)))
			{
				expression +=  PrintReportDateTimeExpression + " + Environment.NewLine + " + PageNoExpression;
			}
			else 
			{
				expression += PrintReportDateTimeExpression + PageNoExpression;
			}
			//1. use specified order of elements
			reportItems.Items = new object []{CreateTextBoxTypeForFooter("PageNo",txtWidth.ToString(CultureInfo.InvariantCulture)+ "in","0.0in",expression.Trim().Equals("=") ? "" : expression,"Tahoma","Normal","8.25pt","Normal","None")};

		
		
			return reportItems;
		}
		// This is the footer part

		
		private Rdl.TextboxType CreateTextBoxTypeForFooter(string name,string left,string top,string expression 
															,string FontFamily  ,string   FontStyle  ,  string   FontSize 
																				,string   FontWeight , string   TextDecoration)
		{		
			// The seven items must match the seven names set below, index by index. The name goes
			// on the Name property, not in the items.
			Rdl.TextboxType txtBox = new Rdl.TextboxType();

			txtBox.Name =  name;
			// The box is the content width minus 0.125in, e.g. 8.5 gives 8.375in, with zero height,
			// at the given top and left. It grows to fit two lines.
			txtBox.Items = new object[]{string.Format(CultureInfo.InvariantCulture, "{0}in",CurrentReporContext.PageSetupInfo.MaxPossibleContentWidth - 0.125),"0.0in",top,left,expression,StyleTypeRDLSchemaBuilder.CreateStyle(
															FontFamily	//Font Family
														   ,FontSize	//Size
														   ,FontWeight 	//Weight
														   ,FontStyle 	//Style
														   ,TextDecoration //Decoration
														   ,ColumnAlignmentEnum.Right.ToString()) ,true};

			//At lease element of txtboxes
			txtBox.ItemsElementName = new Rdl.ItemsChoiceType14[]{Rdl.ItemsChoiceType14.Width,Rdl.ItemsChoiceType14.Height,Rdl.ItemsChoiceType14.Top,Rdl.ItemsChoiceType14.Left,Rdl.ItemsChoiceType14.Value
																	 ,Rdl.ItemsChoiceType14.Style,Rdl.ItemsChoiceType14.CanGrow};
			//0. name
			//1. width	- using "in" as unit. unit is defined in page setup
			//2. height
			//3. top
			//4. left
			//5. value - with expression
			//6. style
			//7. Cangrow - boolean
	
			return txtBox;
		}
		#region Properties
		/// <summary>
		/// The setters let callers replace the footer or the flag after construction.
		/// </summary>
		public Rdl.PageHeaderFooterType Footer
		{
			get {return _footer;}
			set {_footer = value;}
		}

		public bool FooterCreated
		{
			get {return _footerCreated;}
			set {_footerCreated = value;}

		}
		#endregion
	}
}
