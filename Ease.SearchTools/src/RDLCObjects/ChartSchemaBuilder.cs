/*
 * Builds the RDL ChartType for one RDLChart bound to a named data set. The constructor first turns
 * the chart's filters into the _filters field, then assembles 29 chart items that pair by index
 * with the ItemsChoiceType27 names. The helpers build the category and value axes through
 * AxisTypeSchemaBuilder, the category and series groupings, and one data series per data value.
 * The legend, title, style and data points come from their own builders. Any optional part that is
 * absent stays null in the items array.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;


namespace Ease.SearchTools.RDLCObjects
{
	internal class ChartSchemaBuilder
	{
		private bool _chartCreated = false;
		private RDLChart _chart = null;		
		private Rdl.ChartType _rdlChart = null;
		private string _dataSetName = string.Empty;
		private Rdl.FiltersType _filters = null;

		/// <summary>
		/// A null chart throws. Otherwise CreateFilters must run before PreapreRdlChart, because
		/// that method reads _filters into the items array.
		/// </summary>
		internal ChartSchemaBuilder(RDLChart chart, string dataSetName)
		{
			if(chart != null)
			{
				_chart = chart;
				_dataSetName = dataSetName;
				CreateFilters(_chart.Filters);
				PreapreRdlChart();
				_chartCreated = true;
			}
			else
			{
				throw new Exception("Invalid Chart Component");
			}
		}
	
		private void PreapreRdlChart()
		{     
			_rdlChart = new Rdl.ChartType();
			// The name suffix is the next number from CurrentReporContext, for example "Chart_3",
			// so each chart built takes a new number from that counter.
			_rdlChart.Name = "Chart_" + CurrentReporContext.GetNextNo().ToString();
			// Height is in cm and falls back to "8cm" when it is zero or less, so Height 10 gives
			// "10cm". Left and Top are in pt, and Width is in cm with no fallback. Palette,
			// subtype and chart type are mapped by member name with Enum.Parse.
			// LegendSchemaBuilder throws when _chart.Legend is null.
			_rdlChart.Items = new object []{
											   null,											//___ Action
											   null,											//___ Bookmark
											   CreateCategoryAxis(),					//___ AxisType
											   CreateCategoryGroupings(_chart.CategoryGroups),		//___ CategoryGroupings 
											   CreateDataType(),								//___ ChartData
											   Rdl.ChartTypeChartElementOutput.Output,			//___ ChartElementOutput
											   null,											//___ DataElementName
											   Rdl.ChartTypeDataElementOutput.Auto,				//___ DataElementOutput
											   _dataSetName,									//___ DataSet Name
											   _filters,										//___ FilterAndActionsType
											   _chart.Height > 0 ? string.Format(CultureInfo.InvariantCulture, "{0}cm",_chart.Height) : "8cm",//___ height
											   false,											//___ keepTogether
											   null,											//___ Label
											   string.Format(CultureInfo.InvariantCulture, "{0}pt",_chart.Left),				//___ left
											   new LegendSchemaBuilder(_chart.Legend, _chart.ShowLegend).Legend,	//___ Legend
											   Enum.Parse(typeof(Rdl.ChartTypePalette),_chart.Pellete.ToString()),	//___<Palette >ChartTypePalette</Palette>
											   false,											//___ PageBreakAtEnd
											   false,											//___ PageBreak At Start
											   null,											//___ Plot Area
											   CreateSeriesGroupings(),							//___ Series Groupings
											   new StyleTypeRDLSchemaBuilder(_chart.Style).StyleType,	//___ Style
											   Enum.Parse(typeof(Rdl.ChartTypeSubtype),_chart.ChartSubType.ToString()),		//___<Subtype> type of chart 
											   null,											//___ 3d properties
											   new TitleSchemaBuilder(_chart.Title,_chart.TitlePosition,_chart.TitleStyle).Title,// Title ,Position ,Style
											   string.Format(CultureInfo.InvariantCulture, "{0}pt",_chart.Top),	//_____top
											   Enum.Parse(typeof(Rdl.ChartTypeType),_chart.ChartType.ToString()),		//___ Type(___Chart type Line,Bar ,Pie ,Line ,Bar,Point)
											   CreateValueAxis(),			//__ Value Axis
											   null,						//__ Visibility
											   string.Format(CultureInfo.InvariantCulture, "{0}cm",_chart.Width)			//__ Width
										   };

			// Must keep the same length and order as the 29 items above, since each name labels
			// the item at its index.
			_rdlChart.ItemsElementName = new Rdl.ItemsChoiceType27 [] {	Rdl.ItemsChoiceType27.Action, 
																			Rdl.ItemsChoiceType27.Bookmark, 
																			Rdl.ItemsChoiceType27.CategoryAxis,
																			Rdl.ItemsChoiceType27.CategoryGroupings, 
																			Rdl.ItemsChoiceType27.ChartData, 
																			Rdl.ItemsChoiceType27.ChartElementOutput, 
																			Rdl.ItemsChoiceType27.DataElementName, 
																			Rdl.ItemsChoiceType27.DataElementOutput, 
																			Rdl.ItemsChoiceType27.DataSetName,
																			Rdl.ItemsChoiceType27.Filters, 
																			Rdl.ItemsChoiceType27.Height, 
																			Rdl.ItemsChoiceType27.KeepTogether,
																			Rdl.ItemsChoiceType27.Label, 
																			Rdl.ItemsChoiceType27.Left, 
																			Rdl.ItemsChoiceType27.Legend,
																			Rdl.ItemsChoiceType27.Palette, 
																			Rdl.ItemsChoiceType27.PageBreakAtEnd,
																			Rdl.ItemsChoiceType27.PageBreakAtStart, 
																			Rdl.ItemsChoiceType27.PlotArea, 
																			Rdl.ItemsChoiceType27.SeriesGroupings, 
																			Rdl.ItemsChoiceType27.Style, 
																			Rdl.ItemsChoiceType27.Subtype,
																			Rdl.ItemsChoiceType27.ThreeDProperties, 
																			Rdl.ItemsChoiceType27.Title, 
																			Rdl.ItemsChoiceType27.Top,
																			Rdl.ItemsChoiceType27.Type, 
																			Rdl.ItemsChoiceType27.ValueAxis, 
																			Rdl.ItemsChoiceType27.Visibility, 
																			Rdl.ItemsChoiceType27.Width						
																		};
		}

		/// <summary>
		/// Makes one ChartSeries for each DataValues entry, and a null entry gives a null series.
		/// The result is null when DataValues is null.
		/// </summary>
		private Rdl.ChartDataType CreateDataType()
		{
			Rdl.ChartDataType chartDataType = null;

			if(_chart.DataValues != null)
			{
				chartDataType = new Rdl.ChartDataType();
				chartDataType.ChartSeries = new Rdl.ChartSeriesType[_chart.DataValues.Length];

				for(int i=0;i < _chart.DataValues.Length; i++ )
					chartDataType.ChartSeries[i] =CreateChartSeries(_chart.DataValues[i]);
			}
			return chartDataType;
		}

		/// <summary>
		/// A null or empty collection leaves _filters null. A filter whose builder reports not
		/// created leaves a null slot, so the array length always equals filters.Count.
		/// </summary>
		private void CreateFilters(Filters filters)
		{
			_filters = null;
			if (filters != null && filters.Count > 0)
			{
				_filters = new Rdl.FiltersType();
				_filters.Filter = new Rdl.FilterType[filters.Count];

				for(int i=0;i<filters.Count;i++)
				{
					FilterTypeRDLSchemaBuilder filterBuilder = new FilterTypeRDLSchemaBuilder(filters[i]);
					if(filterBuilder.FilterTypeCreated)
					{
						_filters.Filter[i] = filterBuilder.FilterType;
					}
				}
			}
		}

		/// <summary>
		/// The array length is groups.Length, and a null group gives a null slot. The result is
		/// null when groups is null.
		/// </summary>
		private Rdl.CategoryGroupingsType CreateCategoryGroupings(ChartGroup[] groups)
		{
			Rdl.CategoryGroupingsType catGroupingsType = null;
			if(groups != null)
			{
				if(catGroupingsType == null)
				{
					catGroupingsType = new Rdl.CategoryGroupingsType();
					catGroupingsType.CategoryGrouping = new Rdl.CategoryGroupingType[groups.Length];
				}
				for(int i = 0; i < groups.Length; i++)
					catGroupingsType.CategoryGrouping[i] = CreateCategoryGroupingType(groups[i]);
			}
			return catGroupingsType;
		}

		private Rdl.CategoryGroupingType CreateCategoryGroupingType(ChartGroup group)
		{
			Rdl.CategoryGroupingType catGroupingType = null;
			if(group != null)
			{
				catGroupingType = new Rdl.CategoryGroupingType();
				catGroupingType.Items = new object [] { CreateDynamicCategory(group)};
			}
			return catGroupingType;
		}

		/// <summary>
		/// Holds the grouping, the label and the sorting. The sorting is null when the group has no
		/// sortings.
		/// </summary>
		private Rdl.DynamicCategoriesType CreateDynamicCategory(ChartGroup group)
		{
			Rdl.DynamicCategoriesType dynCatType = null;
			if(group != null)
			{
				dynCatType = new Rdl.DynamicCategoriesType();
				dynCatType.Items = new object [] {	new GroupingTypeRDLSchemaBuilder(group).GroupingType,
													 group.Label, 
													 CreateSortingType(group.Sortings)
												 };
		}
			return dynCatType;
		}

		/// <summary>
		/// Returns null for null or empty sortings. A sort whose direction builder reports not
		/// created leaves a null slot at its index.
		/// </summary>
		private Rdl.SortingType CreateSortingType(Sortings sortByColumns)
		{
			Rdl.SortingType SortByTypes = null;
			if(sortByColumns != null && sortByColumns.Count > 0)
			{
				SortByTypes = new Rdl.SortingType();
				SortByTypes.SortBy = new Rdl.SortByType[sortByColumns.Count];

				for(int i = 0; i < sortByColumns.Count; i++)
				{
					SortByTypeRDLSchemaBuilder sortByType = new SortByTypeRDLSchemaBuilder(sortByColumns[i]);
					if(sortByType.SortByTypeDirectionCreated)
					{
						SortByTypes.SortBy[i] = sortByType.SortType;
					}
				}
			}
			return SortByTypes;
		}


		/// <summary>
		/// Each series gets exactly one data point, taken from the first DataPoint of the ChartData
		/// by DataPointSchemaBuilder.
		/// </summary>
		private Rdl.ChartSeriesType CreateChartSeries(ChartData data)
		{
			Rdl.ChartSeriesType chartSerType = null;
			if(data != null)
			{
				chartSerType = new Rdl.ChartSeriesType();
				Rdl.DataPointsType dpType = new Rdl.DataPointsType();
				dpType.DataPoint = new Rdl.DataPointType[]{new DataPointSchemaBuilder(data).DataPoint};
				chartSerType.Items = new object []{dpType};
			}
			return chartSerType;
		}

		/// <summary>
		/// The array is one longer than SeriesGroups: dynamic groupings come first and the static
		/// series goes last. With 2 groups, indices 0 and 1 are dynamic and index 2 is static. When
		/// SeriesGroups is null, no series groupings are written at all, even if DataValues exist.
		/// </summary>
		private Rdl.SeriesGroupingsType CreateSeriesGroupings()
		{
			Rdl.SeriesGroupingsType seriesGroupingsType = null;

			if(_chart.SeriesGroups != null)
			{
				seriesGroupingsType = new Rdl.SeriesGroupingsType();
				seriesGroupingsType.SeriesGrouping = new Rdl.SeriesGroupingType[_chart.SeriesGroups.Length + 1];

				for(int i = 0; i < _chart.SeriesGroups.Length; i++)
					seriesGroupingsType.SeriesGrouping[i] = CreateSeriesGrouping(_chart.SeriesGroups[i]);
			
				seriesGroupingsType.SeriesGrouping[_chart.SeriesGroups.Length] = CreateStaticSeries();
			}

			return seriesGroupingsType;
		}

		/// <summary>
		/// Adds one static member per DataValues entry, labelled with the name of the first data
		/// value of its first data point. Each entry therefore needs at least one of each, or the
		/// indexing throws.
		/// </summary>
		private Rdl.SeriesGroupingType CreateStaticSeries()
		{
			Rdl.SeriesGroupingType serGroupingType = null;

			if(_chart.DataValues != null)
			{
				serGroupingType = new Rdl.SeriesGroupingType();
				Rdl.StaticSeriesType staticSeriesType = new Rdl.StaticSeriesType() ;
				staticSeriesType.StaticMember = new Rdl.StaticMemberType[_chart.DataValues.Length];
				for(int i=0;i < _chart.DataValues.Length ; i++)				
				{
					Rdl.StaticMemberType staticMemberType = new Rdl.StaticMemberType();
					staticMemberType.Items = new object [] {_chart.DataValues[i].DataPoint[0].Datavalues[0].Name};
					staticSeriesType.StaticMember[i]= staticMemberType;
				}
				serGroupingType.Items = new object []{staticSeriesType};
			}
			return serGroupingType;
		}
		
		private Rdl.SeriesGroupingType CreateSeriesGrouping(ChartGroup group)
		{
			Rdl.SeriesGroupingType serGroupingType = null;
			if(group != null)
			{
				serGroupingType = new Rdl.SeriesGroupingType();
				serGroupingType.Items = new object []{CreateDynamicSeriesType(group)};
			}
			return serGroupingType;
		}

		
		private Rdl.DynamicSeriesType CreateDynamicSeriesType(ChartGroup group)
		{
			Rdl.DynamicSeriesType seriesGrouping = null;
			if(group!= null)
			{	
				seriesGrouping = new Rdl.DynamicSeriesType();
				seriesGrouping.Items = new object [] {	new GroupingTypeRDLSchemaBuilder(group).GroupingType, 
														group.Label, 
														CreateSortingType(group.Sortings)
												 };
			}	
			return seriesGrouping;
		}

	
		/// <summary>
		/// The X axis becomes the category axis, and the result is null when X is null.
		/// </summary>
		private Rdl.CategoryAxisType CreateCategoryAxis()
		{
			Rdl.CategoryAxisType categoryAxisType = null;
			
			if(_chart.X != null)
			{
				categoryAxisType = new Rdl.CategoryAxisType();
				categoryAxisType.Items = new object [] { new AxisTypeSchemaBuilder(_chart.X).AxisType};
			}
			return categoryAxisType;
		}

		/// <summary>
		/// The Y axis becomes the value axis, and the result is null when Y is null.
		/// </summary>
		private Rdl.ValueAxisType CreateValueAxis()
		{
			Rdl.ValueAxisType valueAxisType = null;
			if(_chart.Y != null)
			{	
				valueAxisType = new Rdl.ValueAxisType();
				valueAxisType.Items = new object [] { new AxisTypeSchemaBuilder(_chart.Y).AxisType };
			}
			return valueAxisType;
		}
		
		
		/// <summary>
		/// The constructor throws on a null chart, so once it returns this is always set.
		/// </summary>
		public Rdl.ChartType Chart
		{
			get { return _rdlChart;} 
		}
	}
}
