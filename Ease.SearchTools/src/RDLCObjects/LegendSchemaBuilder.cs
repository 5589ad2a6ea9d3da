/*
 * Converts Legend settings into an RDL LegendType. Visibility comes from the caller's flag, not
 * from the legend. A null legend throws, and otherwise the output is built at once and
 * IsLegendSchamCreated is set.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Windows.Forms;


namespace Ease.SearchTools.RDLCObjects
{
	internal class LegendSchemaBuilder 
	{

		private Legend _legend ;
		private bool _visible;
		private bool _isLegendSchamCreated = false;
		/// <summary>
		/// The output. After a normal construction it is never null, because a null legend throws
		/// before this is reached.
		/// </summary>
		private Rdl.LegendType _rdlLegend = null;

		internal LegendSchemaBuilder(Legend	 legend, bool visible)
		{
			if(legend != null)
			{
				_legend = legend;
				_visible = visible;
				PrepareLegend();
			}
			else
			{
				throw new Exception("Inavalid Parameter Of 'Legend' Type");
			}
		}


		/// <summary>
		/// Layout and position are mapped by member name from the source enums to the RDL enums
		/// with Enum.Parse, which throws ArgumentException for a name the RDL enum lacks.
		/// </summary>
		private void PrepareLegend()
		{
			if(_legend != null)
			{
				_rdlLegend = new Rdl.LegendType();
				// The legend is visible as the chart's ShowLegend says. The five items pair by
				// index with the element names below.
				_rdlLegend.Items = new object[]{_visible ,
												  _legend.DisplayInside,
												  Enum.Parse(typeof(Rdl.LegendTypeLayout),_legend.Layout.ToString()),
												  Enum.Parse(typeof(Rdl.LegendTypePosition),_legend.Position.ToString()),
												  new StyleTypeRDLSchemaBuilder(_legend.Style).StyleType
											  };

				_rdlLegend.ItemsElementName = new Rdl.ItemsChoiceType24[]{Rdl.ItemsChoiceType24.Visible,
																			 Rdl.ItemsChoiceType24.InsidePlotArea,
																			 Rdl.ItemsChoiceType24.Layout,
																			 Rdl.ItemsChoiceType24.Position,
																			 Rdl.ItemsChoiceType24.Style
																		 
																		 };

				_isLegendSchamCreated = true;
			}
		}
		
	
		#region Validations
		internal bool IsLegendSchamCreated
		{
			get { return _isLegendSchamCreated;}
		}
		#endregion

		#region Properties

		internal	Rdl.LegendType Legend
		{
			get { return _rdlLegend;} 
		}
		#endregion

	}
}
