/*
 * MonoRDLReportColumn is a report column created with the String data type that adds a flag for
 * total columns; ConvertParent builds one from an existing RDLReportColumn.
 */
using System;
using System.Data ;
using System.Xml.Serialization;
using Ease.Core ;
using Ease.Core.Framework;
using Ease.SearchTools.Objects ;

namespace Ease.SearchTools.RDLCObjects
{
	/// <summary>
	/// Summary description for MonoRDLReportColumn.
	/// </summary>
	public class MonoRDLReportColumn:RDLReportColumn
	{
		//Defaults Constructors_______
		//All fieleds are String datatype________________
		private bool _IsToTalColumn = false;

		/// <summary>
		/// Sets the protected field directly, so creating the column does not mark it modified.
		/// </summary>
		public MonoRDLReportColumn(string name):base(name)
		{		
			_colDataType = ColumnDataTypeEnum.String;
			
			
		}

		public MonoRDLReportColumn()
		{		
			_colDataType = ColumnDataTypeEnum.String;
		}

		public MonoRDLReportColumn(DataColumn column ,string name ):base(column,name)
		{
			_colDataType = ColumnDataTypeEnum.String;
		}

		public bool IsToTalColumn
		{
			get{return _IsToTalColumn ;}
			set{_IsToTalColumn = value;}
		}


		public static MonoRDLReportColumn ConvertParent(RDLReportColumn column)
		{
			// DataType copied below replaces the String type set here. Styles, format and sortings
			// end up shared with the source, and reading its styles or ValFormat creates them on
			// the source if absent. Aggregate, footer settings, HideDuplicate and ID are not
			// copied.
			MonoRDLReportColumn rpt = new MonoRDLReportColumn(column.ColumnName);
			rpt.ColumnCaption = column.ColumnCaption ;
			rpt.ColumnHeight  = column.ColumnHeight ;
			rpt.ColumnWidth = column.ColumnWidth ; 
			rpt.DataType = column.DataType;
			rpt.DetailStyle = column.DetailStyle;
			rpt.HeaderStyle = column.HeaderStyle ;
			rpt.Sortings = column.Sortings ;
			rpt.SortOrder = column.SortOrder;
			rpt.Expression  = column.Expression;
			rpt.ValFormat = column.ValFormat ;
            return rpt;
		}
	}
}
