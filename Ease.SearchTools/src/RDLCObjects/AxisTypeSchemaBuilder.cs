/*
 * Converts one chart axis description into an RDL AxisType. A non-null axis makes the constructor
 * fill the output at once, and callers then read AxisType and IsCreated. Items and
 * ItemsElementName are parallel arrays: the value at index i is labelled by the element name at
 * the same index, so any change to one list needs the matching change in the other. The title,
 * grid-line and style parts come from the helper methods below and from StyleTypeRDLSchemaBuilder.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Globalization;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ease.SearchTools.RDLCObjects
{
	internal class AxisTypeSchemaBuilder
	{
		/// <summary>
		/// Source axis. It stays null when the constructor gets null, and then _rdlAxis also stays
		/// null and IsCreated stays false.
		/// </summary>
		private AxisOfEvil _axis = null;
		#region private class variables for output
		private Rdl.AxisType _rdlAxis = null;  
		#endregion

		#region class varibles for validatins
		private bool _isCreated = false;
		#endregion

		#region Constructors
		/// <summary>
		/// A null axis leaves the builder empty instead of throwing, unlike the chart, legend and
		/// marker builders, so callers must check IsCreated or AxisType.
		/// </summary>
		internal AxisTypeSchemaBuilder(AxisOfEvil axis)
		{
			if(axis != null)
			{
				_axis = axis;
				PrepareAxisType();
				_isCreated = true;
			}
		}
	
		#endregion

		#region Prepare Axis Schema
		private void PrepareAxisType()
		{
			if(_axis != null)
			{
				_rdlAxis = new Rdl.AxisType();
			 
				// The array holds fifteen entries in the same order as the names below. Numbers
				// are written with the invariant culture, so 2.5 becomes "2.5" and never "2,5" on
				// any machine locale. Enum.Parse maps tick marks by member name from the source
				// enum to the RDL enum and throws ArgumentException if the RDL enum lacks that
				// name. A grid-line entry is null when its flag is off.
				_rdlAxis.Items = new object[]{	_axis.InterlacedStrips,						//___Interlaces
												  _axis.LogarithmicScale,						//___Log
												  _axis.Reversed,								//__Reverse
												  _axis.SideMargins,							//__side margins

												  _axis.MajorInterval.ToString(CultureInfo.InvariantCulture),				//___Major Interval
												  _axis.MinorIntreval.ToString(CultureInfo.InvariantCulture),				//___ Minor Interval
												
												  Enum.Parse(typeof(Rdl.AxisTypeMinorTickMarks) ,_axis.MinorTickMarks.ToString()),	//_______Minor Tick Marks
												  Enum.Parse(typeof(Rdl.AxisTypeMajorTickMarks) ,_axis.MajorTickMarks.ToString()),		//_______Major Tick Marks
												
												  _axis.ScaleMax.ToString(CultureInfo.InvariantCulture),						//_Max
												  _axis.ScaleMin.ToString(CultureInfo.InvariantCulture),						//__Min
												
												  CreateTitleType(),					//___Title
												 
												  _axis.ShowMajorGridLines ? CreateMajorGridLines() : null,	//____Major grid Lines
												  _axis.ShowMionorInterval ? CreateMinorGridLines() : null,	//___Minor grid	lines
												  new StyleTypeRDLSchemaBuilder(_axis.Style).StyleType,	//___Style
												  _axis.ShowLabel						//_visibility
											  };

			//ItemsElementName have the same oredr as items
			_rdlAxis.ItemsElementName = new Rdl.ItemsChoiceType25[]{
																		Rdl.ItemsChoiceType25.Interlaced,			//___Interlaces
																		Rdl.ItemsChoiceType25.LogScale,				//___Log
																		Rdl.ItemsChoiceType25.Reverse,				//__Reverse
																		Rdl.ItemsChoiceType25.Margin,				//__side margins
																		Rdl.ItemsChoiceType25.MajorInterval,		//___Major Interval
																		Rdl.ItemsChoiceType25.MinorInterval,		//___ Minor Interval
																		Rdl.ItemsChoiceType25.MinorTickMarks,		//_______Minor Tick Marks
																		Rdl.ItemsChoiceType25.MajorTickMarks,		//_______Major Tick Marks
																		Rdl.ItemsChoiceType25.Max,					//_Max
																		Rdl.ItemsChoiceType25.Min,					//__Min
																		Rdl.ItemsChoiceType25.Title,				//___Title
																		Rdl.ItemsChoiceType25.MajorGridLines,		//___Major grid Lines
																		Rdl.ItemsChoiceType25.MinorGridLines,		//___Minor grid	lines
																		Rdl.ItemsChoiceType25.Style,				//___Style
																		Rdl.ItemsChoiceType25.Visible				//_visibility
																	 };
			}
	}

		#endregion

		#region Create sub-types

		/// <summary>
		/// The title holds text, the position mapped by name, and the style. Unlike the axis
		/// itself, it gets no element-name array.
		/// </summary>
		private Rdl.TitleType CreateTitleType()
		{
			Rdl.TitleType titleType = new Rdl.TitleType();
			titleType.Items = new object []{_axis.Title,Enum.Parse(typeof(Rdl.TitleTypePosition),_axis.TitlePosition.ToString()),new StyleTypeRDLSchemaBuilder(_axis.TitleStyle).StyleType};
			return titleType;
		}


		/// <summary>
		/// This is called only when ShowMajorGridLines is true, so on that path the visibility item
		/// it writes is true.
		/// </summary>
		private Rdl.MajorGridLinesType CreateMajorGridLines()
		{
			//VisibilityAndStyle
			Rdl.MajorGridLinesType type = new Rdl.MajorGridLinesType();
			type.Items = new object [] {_axis.ShowMajorGridLines, new StyleTypeRDLSchemaBuilder(_axis.MajorGridLineStyle).StyleType};
			return type;
		}
		private Rdl.MinorGridLinesType CreateMinorGridLines()
		{
			//VisibilityAndStyle
			Rdl.MinorGridLinesType type = new Rdl.MinorGridLinesType();
			// Visibility is taken from the minor-line flag, as for the major lines.
			type.Items = new object [] {_axis.ShowMionorInterval, new StyleTypeRDLSchemaBuilder(_axis.MinorGridLineStyle).StyleType};
			return type;
		}
		#endregion



		#region Property implementation
		/// <summary>
		/// True only when the constructor got a non-null axis.
		/// </summary>
		internal bool IsCreated
		{
			get { return _isCreated;}
		}


		internal Rdl.AxisType AxisType
		{
			get { return _rdlAxis;}
		}

		#endregion
	}
}
