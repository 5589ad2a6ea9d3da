/*
 * RDLReportColumn describes one report column: its name, caption, size, styles, sort settings and
 * value format. FormatExpression turns the column's Expression, which starts with '=', into a
 * report expression. It wraps it in a conversion, padding, case or trim call chosen by ValFormat,
 * and for numeric and standard formats also writes the format code into DetailStyle.
 * FromReportColumnDefinition builds a column from a stored definition and gives date and numeric
 * columns a default format that FormatExpression later uses.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using Ease.Core ;
using Ease.Core.Framework;
using Ease.SearchTools.Objects ;

namespace Ease.SearchTools.RDLCObjects
{
	/// <summary>
	/// Summary description for RDLReportColumn.
	/// </summary>
	public class RDLReportColumn:BusinessObject
	{
		//Fields________
		private string _columnName;
		private string _columnCaption ;
		private string _expression ;
		private string _formatExpression ;
		private double _columnWidth; 
		private double _columnHeight;
		private Style _headerStyle;
		private Style _detailStyle;
		private ValueFormat _valFormat;
		private string _aggregate ;
		protected ColumnDataTypeEnum _colDataType;
		private Sortings _sortings = null;
		private OrderByEnum _sortOrder = OrderByEnum.None;
		private bool _isUserDefined;
		private bool _isTableFooter;
		private string _tableFooterExpression;
		private int _idForSerialize = 0;
		private string _hideDuplicate = string.Empty ;
		//___________________
		
		public RDLReportColumn()
		{
			// Only this constructor sets the height to 1.5 and the footer expression to empty; the
			// two below leave the height at 0 and the footer expression null.
			_columnWidth = 0.0;
			_columnName = string.Empty ;
			_columnCaption =string.Empty ;
			_columnHeight = 1.5;
			_sortings = null;
			_valFormat = null;
			_isUserDefined = false;
			_isTableFooter = false;
			_tableFooterExpression = string.Empty;
		}

		public RDLReportColumn(string  name)
		{
			_columnWidth = 0.0;
			_columnName = name ;
			_columnCaption = string.Empty ;
		}

		public RDLReportColumn(DataColumn column,string caption)
		{
			_columnWidth = 0.0;
			this._columnName = column.ColumnName  ;
			this._columnCaption = caption ;
		}

		public string ColumnName
		{
			get{return _columnName ;}
			set 
			{
				_columnName = value ;
				SetObjectStateModified();
			}
		}

		public string ColumnCaption
		{
			get{return _columnCaption ;}
			set 
			{
				_columnCaption = value ;
				SetObjectStateModified();
			}
		}

		public virtual string Expression
		{
			get
			{
				return _expression;
			}
			set
			{
				_expression = value ;
			}
		}

		public string FormatExpression
		{
			get
			{
				// With no format set the raw Expression is returned; the field is tested, so the
				// lazy ValFormat getter is not triggered.
				_formatExpression = Expression;

				try
				{
					if(_valFormat != null)
					{
						// The format must carry the column's data type, otherwise a type-mismatch
						// exception is thrown and rewrapped below.
						if(_valFormat.DataType == this.DataType)
						{
							if(_valFormat.FormatCodeType == FormatCodeType.EaseDefined)
							{
								// EaseDefined codes other than PL, PR, UC, LC, TSE, TS and TE
								// leave the expression unchanged.
								if(_valFormat.FormatCode.Trim().Equals("PL") || _valFormat.FormatCode.Trim().Equals("PR") )
								{
									// Here and below, Substring(1) drops the leading '='; an empty
									// Expression makes it throw.
									_formatExpression = CreatePadString(ValFormat,Expression.Substring(1)); // striping out the first '='
								}
								else if(_valFormat.FormatCode.Trim().Equals("UC"))
								{	
									_formatExpression = string.Format("=System.Convert.ToString({0}).ToUpper()" ,Expression.Substring(1)); // striping out the first '='
								}
								else if(_valFormat.FormatCode.Trim().Equals("LC"))
								{
									_formatExpression = string.Format("=System.Convert.ToString({0}).ToLower()" ,Expression.Substring(1)); // striping out the first '='
								}
								else if(_valFormat.FormatCode.Trim().Equals("TSE") || _valFormat.FormatCode.Trim().Equals("TS") || _valFormat.FormatCode.Trim().Equals("TE"))
								{
									_formatExpression = CreateTrimExpression(ValFormat,Expression.Substring(1)); // striping out the first '='
								}
							}
							else if(_valFormat.FormatCodeType == FormatCodeType.Custom)
							{
								if(_valFormat.DataType == ColumnDataTypeEnum.DateTime)
								{
									_formatExpression = string.Format("=System.Convert.ToDateTime({0}).ToString(\"{1}\")",Expression.Substring(1) ,_valFormat.FormatCode); // striping out the first '='
								}
								else if(_valFormat.DataType == ColumnDataTypeEnum.Numeric)
								{
									// The cell stays a double and the detail style shows it in the
									// code, so "0.00", "0.0%" or "$#,##0" all keep the cell numeric.
									DetailStyle.FormatString = _valFormat.FormatCode;
									_formatExpression = string.Format("=(System.Convert.ToDouble({0}))",Expression.Substring(1)); // striping out the first '='
								}
							}
							else if(_valFormat.FormatCodeType == FormatCodeType.Standard)
							{
								// Reading FormatExpression writes Standard codes into DetailStyle
								// for every type; only numeric columns also get the double
								// conversion.
								DetailStyle.FormatString = _valFormat.FormatCode;
								if(_valFormat.DataType == ColumnDataTypeEnum.Numeric)
								{
									_formatExpression = string.Format("=(System.Convert.ToDouble({0}))",Expression.Substring(1)); // striping out the first '='
								}
							}						
							
						}
						else
						{
							throw new System.Exception("Type Mismacth");
						}
					}
				}
				catch(Exception ex)
				{
					// Every failure, including the mismatch above, becomes a plain Exception
					// carrying only the message, without the original as inner exception.
					throw new Exception("Error in Formated Expression Creation:: " + ex.Message);
				}

				return _formatExpression ;
			}
		}

		private string CreatePadString(ValueFormat format,string expression)
		{
			if(format != null)
			{
				/*tblAccount.strAcTran2.PadLeft(5, CChar("0"))*/

				string strPad = string.Empty;
				string strPadChar = string.Empty;
				string strPadLength = string.Empty;
				// The code and sample come from the column's own format; the parameter is only
				// checked for null. The pad character is the sample's first character and the
				// width is its length, so sample "00000" with PL gives PadLeft(5, CChar("0")). An
				// empty sample makes Substring throw.
				if(_valFormat.FormatCode.Trim().Equals("PL"))
				{
					strPad = "PadLeft";
				}
				else if(_valFormat.FormatCode.Trim().Equals("PR"))
				{
					strPad = "PadRight";
				}
				strPadChar = _valFormat.SampleText.Substring(0,1);
				strPadLength = _valFormat.SampleText.Length.ToString();
				return  string.Format("=System.Convert.ToString({0}).{1}({2}, CChar(\"{3}\"))",expression  , strPad ,strPadLength ,strPadChar);
			}
			return string.Empty;
		}

		private string CreateTrimExpression(ValueFormat format , string expression)
		{
			string returnValue = string.Empty;
            if(format != null)
			{
				/*Trim().Trim("char1","char2")".*/

				string strTrim = string.Empty;
				string[] strTrimChar= null;

				if(_valFormat.FormatCode.Trim().Equals("TSE"))
				{
					strTrim = "Trim";
				}
				else if(_valFormat.FormatCode.Trim().Equals("TS"))
				{
					strTrim = "TrimStart";
				}
				else if(_valFormat.FormatCode.Trim().Equals("TE"))
				{
					strTrim = "TrimEnd";
				}

				// A blank sample gives a call with no arguments, such as ".Trim()".
				if(_valFormat.SampleText.Trim().Equals(string.Empty))
				{
					returnValue = string.Format("=System.Convert.ToString({0}).{1}()" ,expression , strTrim);
				}
				else
				{
					//Dim char1 AS Char =CCHAR("'")  : Char2 as Char = Cchar(",")
					strTrimChar = _valFormat.SampleText.Split(',');
					// Each comma-separated piece becomes one CChar argument: sample "0,#" with TS
					// gives ".TrimStart(CChar("0"),CChar("#"))".
					for(int i = 0;i<strTrimChar.Length ; i++)
					{
						strTrimChar[i] = string.Format("CChar(\"{0}\")",strTrimChar[i]);
					}

					returnValue = string.Format(@"=System.Convert.ToString({0}).{1}({2}" ,expression , strTrim,strTrimChar[0]  );
					for(int i = 1 ;i < strTrimChar.Length ; i++)
					{
						returnValue = string.Format("{0},{1}" , returnValue , strTrimChar[i]);
					}
					returnValue = string.Format("{0})" , returnValue );

				}
			}

			return returnValue;
		}


		public double ColumnWidth
		{
			get{return _columnWidth ;}
			set 
			{
				// The name, caption, width, height, aggregate and data type setters mark the
				// object modified; the other setters do not.
				_columnWidth = value ;
				SetObjectStateModified();
			}
		}
		
		public double ColumnHeight
		{
			get{return _columnHeight ;}
			set 
			{
				_columnHeight = value ;
				SetObjectStateModified();
			}
		}

		public Sortings Sortings
		{
			get{return _sortings;}
			set{_sortings = value ; }
		}

		public OrderByEnum SortOrder
		{
			get{return _sortOrder;}
			set{_sortOrder = value ; }
		}

		public Style HeaderStyle 
		{
			get
			{
				// Both styles are created on first read, so reading a style gives null only after
				// null was assigned.
				if(_headerStyle == null)
				{
					_headerStyle = new Style();
				}
				return _headerStyle ;
			}
			set
			{
				_headerStyle = value ;
			}

		}

		public Style DetailStyle 
		{
			get
			{
				if(_detailStyle == null)
				{
					_detailStyle = new Style();
				}
				return _detailStyle ;
			}
			set
			{
				_detailStyle = value ;
			}
		}


		public  int IDForSerialize 
		{
			get
			{
				// Serializes the ID as an integer, 0 when unassigned. The setter assigns an ID
				// only when none is set and the value is positive: 7 on a new column gives ID 7, 7
				// on a column with ID 3 leaves 3, and 0 leaves it unassigned.
				return (base.ID.IsUnassigned? 0: base.ID.Integer);
			}
			set
			{
				_idForSerialize = value;
				if( base.ID.IsUnassigned && _idForSerialize > 0)
				{
					base.SetID(ID.FromInteger(_idForSerialize));
				}
			}
		}

		public string HideDuplicate
		{
			get
			{
				return _hideDuplicate  ;
			}
			set{_hideDuplicate = value ; }
		}

		public ValueFormat ValFormat
		{
			get 
			{
				if(this._valFormat == null)
				{
					// Created with the data type current at first read; a later DataType change
					// does not update it.
					_valFormat = new ValueFormat();
					_valFormat.DataType = DataType ;
				}
				return _valFormat ;
			}
			set {_valFormat = value; }
		}

		public  string Aggregate
		{
			get{return _aggregate;}
			set
			{
				_aggregate = value;
				SetObjectStateModified();
			}
		}

		public ColumnDataTypeEnum DataType
		{
			get{return _colDataType;}
			set 
			{
				_colDataType = value;
				SetObjectStateModified();
			}
		}

		public bool IsUserDefined
		{
			get{return _isUserDefined;}
			set{_isUserDefined = value;}
		}

		public bool IsTableFooter
		{
			get{return _isTableFooter;}
			set{_isTableFooter = value;}
		}

		public virtual string TableFooterExpression
		{
			get{return _tableFooterExpression;}
			set{_tableFooterExpression = value;}
		}

		//Class methods________
		internal static IReportColumnDefinitionService Service
		{
			// The factory is asked for the service on every access.
			get { return (IReportColumnDefinitionService)LocalFactory.Facory.CreateService(typeof(IReportColumnDefinitionService)); }
		}

		public static RDLReportColumn FromReportColumnDefinition(ReportColumnDefinition rcd)
		{
			RDLReportColumn rc = new RDLReportColumn() ;
			rc.ColumnName = rcd.ColumnCode ;
			rc.Aggregate = "None";
			rc.ColumnCaption = rcd.Caption;
			rc.ColumnWidth = (double)rcd.Width ;
			rc.DataType = rcd.DataType ;
			// Reading rc.ValFormat creates a format with the column's type. If its code type is
			// None it is replaced by a Custom format holding the definition's value format, so
			// FormatExpression later takes the date conversion branch.
			if(rc.DataType == ColumnDataTypeEnum.DateTime)
			{
				if(rc.ValFormat.FormatCodeType == FormatCodeType.None)
				{
					rc.ValFormat = new ValueFormat();
					rc.ValFormat.DataType = rc.DataType ;
					rc.ValFormat.FormatCodeType = FormatCodeType.Custom ;
					rc.ValFormat.FormatCode = rcd.ValueFormat;
					rc.ValFormat.SampleText = "";
				}
			}
			// Numeric columns get a Standard format instead, which FormatExpression copies into
			// DetailStyle.FormatString and pairs with a double conversion.
			if(rc.DataType == ColumnDataTypeEnum.Numeric)
			{
				if(rc.ValFormat.FormatCodeType == FormatCodeType.None)
				{
					rc.ValFormat = new ValueFormat();
					rc.ValFormat.DataType = rc.DataType ;
					rc.ValFormat.FormatCodeType = FormatCodeType.Standard ;
					rc.ValFormat.FormatCode = rcd.ValueFormat;
					rc.ValFormat.SampleText = "";
				}
			}

			// The alignment's ToString text becomes the detail style's TextAlign.
			rc.DetailStyle.TextAlign = rcd.Alignment.ToString();

			return rc ;
		}
	}
}
