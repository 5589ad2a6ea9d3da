/*
 * Holds the settings for one search column: a master table and column where the value lives, a
 * chain of up to three link tables that lead from it to whatever table a search runs on, and
 * display and picker settings. Persisted properties map to database fields, and each of their
 * setters marks the object modified. Operator and Values carry the user's current filter. GenSQL
 * turns that filter into a condition fragment, choosing the value format by data type and the
 * subquery shape by which configured table matches the base table. Loading, saving, deleting and
 * picker queries go through a factory-supplied service, and Get memoises loaded objects in a
 * static cache shared by all instances.
 */
using System;
using System.Data;
using System.Globalization;

using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
	/// <summary>
	/// The DBTable attribute maps the class to the ColumnDefinition table, with ColumnID as its key
	/// column.
	/// </summary>
	[Serializable]
	[DBTable("ColumnDefinition", new string[] { "ColumnID" })]
	public class ColumnDefinition : BusinessObject
	{

		#region Private variables

		// Master table and column: the table and column where the filtered value is stored, plus
		// the master column that joins to link table 1.
		ID _mstTblID;
		string _mstTbleName, _mstTblAlias;
		ID _mstColID;
		string _mstColName;
		string _mstColAlias;
		ID _mstColLnkTbl1ID;
		string _mstColLnkTbl1Name;
		ColumnDataTypeEnum _mstColDataType;

		// Each link table N has an ID and a name, plus the column names used to join it to its
		// neighbours in the chain master → table 1 → table 2 → table 3 → base table. Only the
		// names are used when building SQL.
		ID _lnkTbl1ID;
		string _lnkTbl1Name;

		ID _tbl1ColLnkMstColID;
		string _tbl1ColLnkMstColName;
		ID _tbl1ColLnkTbl2ColID;
		string _tbl1ColLnkTbl2ColName;

		ID _lnkTbl2ID;
		string _lnkTbl2Name;

		ID _tbl2ColLnkTbl1ColID;
		string _tbl2ColLnkTbl1ColName;
		ID _tbl2ColLnkTbl3ColID;
		string _tbl2ColLnkTbl3ColName;

		ID _lnkTbl3ID;
		string _lnkTbl3Name;

		ID _tbl3ColLnkTbl2ColID;
		string _tbl3ColLnkTbl2ColName;
		ID _tbl3ColLnkBaseColID;
		string _tbl3ColLnkBaseColName;

		// OutputOnly is the default, and GenSQL produces no condition for it.
		ColumnTypeEnum _colType;

		// Only the group IDs are serialized. After deserialization the Grouping fields are null,
		// and ObjectGroup and SearchGroup reload them from the IDs when first read.
		[NonSerialized]		Grouping _objGrp;		ID _objGrpID;
		[NonSerialized]		Grouping _srchGrp;		ID _srchGrpID;
		string _srchCaption;
		string _caption, _valFormat;
		decimal _colWidth;
		ColumnAlignmentEnum _colAlign;
		bool _isThisPicker;
		PickerTypeEnum _pickerType;
		// These picker settings feed GetPickerData: table and column names for Table pickers, and
		// UserData for ManualSQL and list pickers.
		string _pickTblsName, _colsName, _valMemColName;
		string _usrData;

		// The filter entered for the current search. These fields carry no DBField attribute and
		// are not stored with the definition.
		string _operator, _values;

		#endregion

		#region Constructors

		// Defaults give an output-only string column with no picker, left alignment and zero
		// width, so GenSQL returns an empty condition until the type and filter are set.
		public ColumnDefinition()
		{
			_mstTblID = ID.FromInteger(0);
			_mstTbleName = string.Empty;
			_mstTblAlias = string.Empty;
			_mstColID = ID.FromString(string.Empty);
			_mstColName = string.Empty;
			_mstColAlias = string.Empty;
			_mstColLnkTbl1ID = ID.FromString(string.Empty);
			_mstColLnkTbl1Name = string.Empty;
			_mstColDataType = ColumnDataTypeEnum.String;

			_lnkTbl1ID = ID.FromInteger(0);
			_lnkTbl1Name = string.Empty;

			_tbl1ColLnkMstColID = ID.FromString(string.Empty);
			_tbl1ColLnkMstColName = string.Empty;
			_tbl1ColLnkTbl2ColID = ID.FromString(string.Empty);
			_tbl1ColLnkTbl2ColName = string.Empty;

			_lnkTbl2ID = ID.FromInteger(0);
			_lnkTbl2Name = string.Empty;
			
			_tbl2ColLnkTbl1ColID = ID.FromString(string.Empty);
			_tbl2ColLnkTbl1ColName = string.Empty;
			_tbl2ColLnkTbl3ColID = ID.FromString(string.Empty);
			_tbl2ColLnkTbl3ColName = string.Empty;
			
			_lnkTbl3ID = ID.FromInteger(0);
			_lnkTbl3Name = string.Empty;

			_tbl3ColLnkTbl2ColID = ID.FromString(string.Empty);
			_tbl3ColLnkTbl2ColName = string.Empty;

			_colType = ColumnTypeEnum.OutputOnly;

			_objGrpID = ID.FromInteger(0);
			_srchGrpID = ID.FromInteger(0);

			_caption = string.Empty;
			_valFormat = string.Empty;
			_colWidth = 0;
			_colAlign = ColumnAlignmentEnum.Left;
			_isThisPicker = false;
			_pickerType = PickerTypeEnum.None;
			_pickTblsName = string.Empty;
			_colsName = string.Empty;
			_valMemColName = string.Empty;
			_usrData = string.Empty;

			_values =  string.Empty;
			_operator = string.Empty;
		}

		#endregion

		#region Properties
		// Every DBField property below follows one pattern: the setter stores the value and calls
		// SetObjectStateModified, so the change is picked up by the next Save.
		[DBField("MasterTableID", true)]
		public ID MasterTableID
		{
			get { return _mstTblID; }
			set { _mstTblID = value; SetObjectStateModified();}
		}

		[DBField("MasterTableName", true)]
		public string MasterTableName
		{
			get { return _mstTbleName; }
			set { _mstTbleName = value; SetObjectStateModified();}
		}

		[DBField("MasterTableAlias", true)]
		public string MasterTableAlias
		{
			get { return _mstTblAlias; }
			set { _mstTblAlias = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnID", true)]
		public ID MasterColumnID
		{
			get { return _mstColID; }
			set { _mstColID = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnName", true)]
		public string MasterColumnName
		{
			get { return _mstColName; }
			set { _mstColName = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnAlias", true)]
		public string MasterColumnAlias
		{
			get { return _mstColAlias; }
			set { _mstColAlias = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnLinkTable1ID", true)]
		public ID MasterColumnLinkTable1ID
		{
			get { return _mstColLnkTbl1ID; }
			set { _mstColLnkTbl1ID = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnLinkTable1Name", true)]
		public string MasterColumnLinkTable1Name
		{
			get { return _mstColLnkTbl1Name; }
			set { _mstColLnkTbl1Name = value; SetObjectStateModified();}
		}

		[DBField("MasterColumnDataType", true)]
		public ColumnDataTypeEnum MasterColumnDataType
		{
			get { return _mstColDataType; }
			set { _mstColDataType = value; SetObjectStateModified(); }
		}


		[DBField("LinkTable1ID", true)]
		public ID LinkTable1ID
		{
			get { return _lnkTbl1ID; }
			set { _lnkTbl1ID = value; SetObjectStateModified(); }
		}

		[DBField("LinkTable1Name", true)]
		public string LinkTable1Name
		{
			get { return _lnkTbl1Name; }
			set { _lnkTbl1Name = value; SetObjectStateModified();}
		}

		[DBField("Table1ColumnLinkMasterColumnID", true)]
		public ID Table1ColumnLinkMasterColumnID
		{
			get { return _tbl1ColLnkMstColID; }
			set { _tbl1ColLnkMstColID = value; SetObjectStateModified();}
		}

		[DBField("Table1ColumnLinkMasterColumnName", true)]
		public string Table1ColumnLinkMasterColumnName
		{
			get { return _tbl1ColLnkMstColName; }
			set { _tbl1ColLnkMstColName = value; SetObjectStateModified();}
		}

		[DBField("Table1ColumnLinkTable2ColumnID", true)]
		public ID Table1ColumnLinkTable2ColumnID
		{
			get { return _tbl1ColLnkTbl2ColID; }
			set { _tbl1ColLnkTbl2ColID = value; SetObjectStateModified();}
		}

		[DBField("Table1ColumnLinkTable2ColumnName", true)]
		public string Table1ColumnLinkTable2ColumnName
		{
			get { return _tbl1ColLnkTbl2ColName; }
			set { _tbl1ColLnkTbl2ColName = value; SetObjectStateModified();}
		}


		[DBField("LinkTable2ID", true)]
		public ID LinkTable2ID
		{
			get { return _lnkTbl2ID; }
			set { _lnkTbl2ID = value; SetObjectStateModified();}
		}

		[DBField("LinkTable2Name", true)]
		public string LinkTable2Name
		{
			get { return _lnkTbl2Name; }
			set { _lnkTbl2Name = value; SetObjectStateModified();}
		}

		[DBField("Table2ColumnLinkTable1ColumnID", true)]
		public ID Table2ColumnLinkTable1ColumnID
		{
			get { return _tbl2ColLnkTbl1ColID; }
			set { _tbl2ColLnkTbl1ColID = value; SetObjectStateModified();}
		}

		[DBField("Table2ColumnLinkTable1ColumnName", true)]
		public string Table2ColumnLinkTable1ColumnName
		{
			get { return _tbl2ColLnkTbl1ColName; }
			set { _tbl2ColLnkTbl1ColName = value; SetObjectStateModified();}
		}

		[DBField("Table2ColumnLinkTable3ColumnID", true)]
		public ID Table2ColumnLinkTable3ColumnID
		{
			get { return _tbl2ColLnkTbl3ColID; }
			set { _tbl2ColLnkTbl3ColID = value; SetObjectStateModified();}
		}

		[DBField("Table2ColumnLinkTable3ColumnName", true)]
		public string Table2ColumnLinkTable3ColumnName
		{
			get { return _tbl2ColLnkTbl3ColName; }
			set { _tbl2ColLnkTbl3ColName = value; SetObjectStateModified();}
		}

		[DBField("LinkTable3ID", true)]
		public ID LinkTable3ID
		{
			get { return _lnkTbl3ID; }
			set { _lnkTbl3ID = value; SetObjectStateModified();}
		}

		[DBField("LinkTable3Name", true)]
		public string LinkTable3Name
		{
			get { return _lnkTbl3Name; }
			set { _lnkTbl3Name = value; SetObjectStateModified();}
		}

		[DBField("Table3ColumnLinkTable2ColumnID", true)]
		public ID Table3ColumnLinkTable2ColumnID
		{
			get { return _tbl3ColLnkTbl2ColID; }
			set { _tbl3ColLnkTbl2ColID = value; SetObjectStateModified();}
		}

		[DBField("Table3ColumnLinkTable2ColumnName", true)]
		public string Table3ColumnLinkTable2ColumnName
		{
			get { return _tbl3ColLnkTbl2ColName; }
			set { _tbl3ColLnkTbl2ColName = value; SetObjectStateModified();}
		}

		[DBField("Table3ColumnLinkBaseColumnID", true)]
		public ID Table3ColumnLinkBaseColumnID
		{
			get { return _tbl3ColLnkBaseColID; }
			set { _tbl3ColLnkBaseColID = value; SetObjectStateModified();}
		}

		[DBField("Table3ColumnLinkBaseColumnName", true)]
		public string Table3ColumnLinkBaseColumnName
		{
			get { return _tbl3ColLnkBaseColName; }
			set { _tbl3ColLnkBaseColName = value; SetObjectStateModified();}
		}

		[DBField("ColumnType", true)]
		public ColumnTypeEnum ColumnType
		{
			get { return _colType; }
			set { _colType = value; SetObjectStateModified(); }
		}

		// Loaded lazily. The Grouping is fetched only when none is cached and the ID is positive,
		// so an ID of 0 or null yields null.
		public Grouping ObjectGroup
		{
			get
			{
				if(_objGrp == null && _objGrpID!=null && _objGrpID.Integer>0)
				{
					_objGrp = new Grouping();
					_objGrp = _objGrp.Get(_objGrpID);
				}

				return _objGrp;
			}
			set
			{
				// Assigning a Grouping keeps the ID in step with it, and assigning null clears the
				// ID as well.
				_objGrp = value;
				_objGrpID = _objGrp==null ? null : _objGrp.ID;
			}
		}

		[DBField("ObjectGroupID", true)]
		public ID ObjectGroupID
		{
			get { return _objGrpID; }
			// Clearing the cached Grouping forces the next ObjectGroup read to load the group for
			// the new ID.
			set { _objGrpID = value; _objGrp = null; SetObjectStateModified(); }
		}

		// Same lazy-load and sync rules as ObjectGroup, applied to the search group.
		public Grouping SearchGroup
		{
			get
			{
				if (_srchGrp == null && _srchGrpID != null && _srchGrpID.Integer > 0)
				{
					_srchGrp = new Grouping();
					_srchGrp = _srchGrp.Get(_srchGrpID);
				}

				return _srchGrp;
			}
			set
			{
				_srchGrp = value;
				_srchGrpID = _srchGrp == null ? null : _srchGrp.ID;
			}
		}

		[DBField("SearchGroupID", true)]
		public ID SearchGroupID
		{
			get { return _srchGrpID; }
			// Dropping the cached search group makes the next SearchGroup read fetch the group
			// matching this ID.
			set { _srchGrpID = value; _srchGrp = null; SetObjectStateModified(); }
		}

		[DBField("SearchCaption", true)]
		public string SearchCaption
		{
			get { return _srchCaption; }
			set { _srchCaption = value; SetObjectStateModified(); }
		}

		[DBField("Caption", true)]
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; SetObjectStateModified(); }
		}

		[DBField("ValueFormat", true)]
		public string ValueFormat
		{
			get { return _valFormat; }
			set { _valFormat = value; SetObjectStateModified();}
		}

		[DBField("ColumnWidth", true)]
		public decimal ColumnWidth
		{
			get { return _colWidth; }
			set { _colWidth = value; SetObjectStateModified(); }
		}

		[DBField("ColumnAlignment", true)]
		public ColumnAlignmentEnum ColumnAlignment
		{
			get { return _colAlign; }
			set { _colAlign = value; SetObjectStateModified(); }
		}

		[DBField("IsThisPicker", true)]
		public bool IsThisPicker
		{
			get { return _isThisPicker; }
			set { _isThisPicker = value; SetObjectStateModified();}
		}

		[DBField("PickerType", true)]
		public PickerTypeEnum PickerType
		{
			get { return _pickerType; }
			set { _pickerType = value; SetObjectStateModified();}
		}

		[DBField("PickerTablesName", true)]
		public string PickerTablesName
		{
			get { return _pickTblsName; }
			set { _pickTblsName = value; SetObjectStateModified();}
		}

		[DBField("ColumnsName", true)]
		public string ColumnsName
		{
			get { return _colsName; }
			set { _colsName = value; SetObjectStateModified(); }
		}

		[DBField("ValueMemberColumnName", true)]
		public string ValueMemberColumnName
		{
			get { return _valMemColName; }
			set { _valMemColName = value; SetObjectStateModified(); }
		}

		[DBField("UserData", true)]
		public string UserData
		{
			get { return _usrData; }
			set { _usrData = value; SetObjectStateModified(); }
		}

		// Free-form operator text inserted verbatim into generated SQL. GenSQL picks its branch by
		// case-insensitive substring tests on this value, such as "no filter", "in", "like" and
		// "between".
		public string Operator
		{
			get { return _operator; }
			set { _operator = value;}
		}

		// Raw filter text. Depending on the operator it holds a comma-separated list for "in", or
		// "low;high" for "between".
		public string Values
		{
			get { return _values; }
			set { _values = value; }
		}

		#endregion

		#region Read-Only Properties

		public string ColumnAlias
		{
			get
			{
				// The alias is built from this object's own ID, so ID 7 gives "Column7".
				string alias = string.Format("Column{0}", base.ID.Integer);
				return alias;
			}
		}

		#endregion

		#region Public methods

		// Each service call below rewraps a ServiceException in a new one with the same message
		// and the original as inner exception. Other exception types pass through unchanged.
		public void Save()
		{
			try
			{
				Service.Save(this);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}
		}

		public void Delete()
		{
			try
			{
				Service.Delete(ID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}
		}

		public void Delete(ID columnID)
		{
			try
			{
				Service.Delete(columnID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}
		}

		// Returns the definition for columnID, not this instance. The static cache is keyed by
		// "Get" plus the ID, so repeated calls for one ID return the same cached object without
		// reaching the service.
		public ColumnDefinition Get(ID columnID)
		{
			ColumnDefinition objColDef = (ColumnDefinition)_cache["Get", columnID];

			if (objColDef != null)
				return objColDef;

			try
			{
				objColDef = Service.Get(columnID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}

			//	add this output to cache so future outputs will use the cached copy instead of db copy
			_cache.Add(objColDef, "Get", columnID);

			return objColDef;
		}

		// Same as Get(ID) but keyed on this object's own ID. The caller receives a separately
		// loaded object; this instance's fields are not updated.
		public ColumnDefinition Get()
		{
			ColumnDefinition objColDef = (ColumnDefinition)_cache["Get", base.ID];

			if (objColDef != null)
				return objColDef;

			try
			{
				objColDef = Service.Get(base.ID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}

			//	add this output to cache so future outputs will use the cached copy instead of db copy
			_cache.Add(objColDef, "Get", base.ID);

			return objColDef;
		}

		// Produces the rows a picker shows. For None it throws; for Table it builds a two-column
		// SELECT from the picker settings; for ManualSQL it runs UserData as the whole query; for
		// any other type it parses UserData as a literal list.
		public DataTable GetPickerData()
		{
			DataTable dt;

			try
			{
				if (this.PickerType == PickerTypeEnum.None)
					throw new ServiceException("Invalid user of picker data.");

				if (this.PickerType == PickerTypeEnum.Table)
				{
					string sql = string.Format("SELECT {0}, {1} FROM {2}",
													this.ValueMemberColumnName,
													this.ColumnsName,
													this.PickerTablesName);

					dt = Service.Get(sql);
				}
				else if (this.PickerType == PickerTypeEnum.ManualSQL)
				{
					dt = Service.Get(this.UserData);
				}
				else
				{
					// List pickers encode their entries in UserData as "value=name" pairs
					// separated by ';'. For example, "1=Red;2=Blue" yields rows (false, 1, "Red")
					// and (false, 2, "Blue").
					dt = new DataTable("Picker");

					dt.Columns.Add(new DataColumn("Show", typeof(bool)));
					dt.Columns.Add(new DataColumn("Value", typeof(int)));
					dt.Columns.Add(new DataColumn("Name", typeof(string)));

					string[] vals = this.UserData.Split(';'), str2;
					int intVal;

					foreach (string val in vals)
					{
						str2 = val.Split('=');
						// A pair without exactly one '=' is skipped, as is an empty segment from a
						// trailing ';'.
						if (str2 == null || str2.Length != 2)
							continue;

						// A non-numeric value raises FormatException from Convert. It is not a
						// ServiceException, so the catch below does not rewrap it.
						intVal = Convert.ToInt32(str2[0]);
						dt.Rows.Add(new object[] { false, intVal, str2[1] });
					}
				}
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message, ex);
			}

			return dt;
		}

		// Returns one condition for a WHERE clause, or an empty string when this column is
		// output-only, the operator contains "no filter", or Values is empty. Callers should test
		// for the empty result before joining conditions.
		internal string GenSQL(string baseTableName)
		{
			if (this.ColumnType == ColumnTypeEnum.OutputOnly)
				return string.Empty;

			if (this.Operator.ToLower().IndexOf("no filter") != -1 || this.Values.Length == 0)
				return string.Empty;

			string vals;
			string[] valArr;

			switch (MasterColumnDataType)
			{
				// String values are quoted with embedded quotes doubled. Because the "in" test is
				// a substring match, an operator such as "not in" also takes the list branch.
				case ColumnDataTypeEnum.String:
					if (Operator.ToLower().IndexOf("in") != -1)
					{
						vals = string.Empty;

						// The list is split on commas without trimming, so "a, b" yields 'a', '
						// b'. With operator "IN" on the master table, Values "x,o'k" gives "Col IN
						// ('x', 'o''k')".
						valArr = Values.Split(',');
						foreach (string val in valArr)
						{
							vals += vals.Length > 0 ? ", " : "";
							vals += string.Format("'{0}'", EscapeQuotes(val));
						}

						return GetForInSQL(baseTableName, vals);
					}
					else
						if (Operator.ToLower().IndexOf("like") != -1)
							return GetForLikeSQL(baseTableName, EscapeQuotes(Values));
						else
						{
							vals = string.Format("'{0}'", EscapeQuotes(Values));
							return GetForOthersSQL(baseTableName, vals);
						}
				// Numeric values are reparsed and written in invariant form without quotes, so a
				// value that fails to parse throws FormatException from ToNumericLiteral.
				case ColumnDataTypeEnum.Numeric:
					if (Operator.ToLower().IndexOf("in") != -1)
					{
						vals = string.Empty;

						valArr = Values.Split(',');
						foreach (string val in valArr)
						{
							vals += vals.Length > 0 ? ", " : "";
							vals += ToNumericLiteral(val);
						}

						return GetForInSQL(baseTableName, vals);
					}
					else
						if (Operator.ToLower().IndexOf("between") != -1)
						{
							// Example: Values "10;20" with operator "BETWEEN" gives "Col BETWEEN
							// 10 AND 20". Parts after the second ';' are ignored.
							valArr = SplitBetween(Values);
							vals = string.Format("{0} AND {1}", ToNumericLiteral(valArr[0]), ToNumericLiteral(valArr[1]));
							return GetForOthersSQL(baseTableName, vals);
						}
						else
							return GetForOthersSQL(baseTableName, ToNumericLiteral(Values));
				// Dates are quoted and escaped but not parsed, so the database interprets the text
				// as given.
				case ColumnDataTypeEnum.DateTime:
					if (Operator.ToLower().IndexOf("in") != -1)
					{
						vals = string.Empty;
						valArr = Values.Split(',');

						foreach (string val in valArr)
						{
							vals += vals.Length > 0 ? ", " : "";
							vals += string.Format("'{0}'", EscapeQuotes(val));
						}

						return GetForInSQL(baseTableName, vals);
					}
					else
						if (Operator.ToLower().IndexOf("between") != -1)
						{
							valArr = SplitBetween(Values);
							vals = string.Format("'{0}' AND '{1}'", EscapeQuotes(valArr[0]), EscapeQuotes(valArr[1]));
							return GetForOthersSQL(baseTableName, vals);
						}
						else
						{
							vals = string.Format("'{0}'", EscapeQuotes(Values));
							return GetForOthersSQL(baseTableName, vals);
						}
			}

			// Reached only for a data type none of the cases handles, which yields no condition.
			return string.Empty;
		}

		private static string EscapeQuotes(string value)
		{
			// Doubling each single quote keeps a value inside its SQL string literal, so "O'Neil"
			// becomes "O''Neil". Null is returned as null.
			return value == null ? value : value.Replace("'", "''");
		}

		// Parses with NumberStyles.Float in the invariant culture, so a decimal point and exponent
		// are accepted but group separators are not. "1e3" becomes "1000", "12.50" stays "12.50",
		// and "1,000" throws FormatException.
		internal static string ToNumericLiteral(string value)
		{
			return decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture)
				.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The two bounds of a between search, entered as "low;high".
		/// </summary>
		internal static string[] SplitBetween(string values)
		{
			// Requires at least two parts. A single value with no ';' raises a ServiceException
			// that tells the user how to enter both bounds.
			string[] bounds = values.Split(';');
			if (bounds.Length < 2)
				throw new ServiceException("Please enter both values of a between search, separated by ';'.");
			return bounds;
		}

		// Builds the IN-list condition. Table names are compared case-insensitively, and the first
		// match decides the shape. If the base table is the master, the condition applies
		// directly; otherwise a subquery walks the link chain back to the master and applies the
		// condition there.
		private string GetForInSQL(string baseTableName, string values)
		{
			if (baseTableName.ToLower().Equals(MasterTableName.ToLower()))
				return string.Format("{0} {1} ({2})", MasterColumnName, Operator, values);
			// Base table is link table 1. Its column linking the master is matched against the
			// master's linking column for the master rows that pass the condition.
			if (baseTableName.ToLower().Equals(LinkTable1Name.ToLower()))
				return string.Format(" {0} IN(SELECT {1} FROM {2} WHERE {3} {4} ({5}))",
										Table1ColumnLinkMasterColumnName,
										MasterColumnLinkTable1Name,
										MasterTableName,
										MasterColumnName,
										Operator,
										values);
			// Base table is link table 2. The subquery joins master to table 1 and returns table
			// 1's table-2 link column, which is compared with table 2's column linking table 1.
			if (baseTableName.ToLower().Equals(LinkTable2Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM {3}, {4} " +
											"WHERE {5}.{6}={7}.{8} AND " +
											"{9}.{10} {11} ({12}))",
											Table2ColumnLinkTable1ColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			// Base table is link table 3. The join is extended through table 2, and table 2's
			// table-3 link column is returned for comparison with table 3's column linking table
			// 2.
			if (baseTableName.ToLower().Equals(LinkTable3Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5} " +
											"WHERE {6}.{7}={8}.{9} AND " +
											"{10}.{11}={12}.{13} AND " +
											"{14}.{15} {16} ({17}))",
											Table3ColumnLinkTable2ColumnName, LinkTable2Name,
											Table2ColumnLinkTable3ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			// Any other base table is treated as the end of the chain. The subquery joins master,
			// table 1, table 2 and table 3, and the base table's link column is compared with
			// table 3's table-2 link column.
			return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5}, {6} " +
											"WHERE {7}.{8}={9}.{10} AND " +
											"{11}.{12}={13}.{14} AND " +
											"{15}.{16}={17}.{18} AND " +
											"{19}.{20} {21} ({22}))",
											Table3ColumnLinkBaseColumnName, LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name, LinkTable3Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											LinkTable2Name, Table2ColumnLinkTable3ColumnName,
											LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, MasterColumnName, Operator, values);
		}

		// Same five-way table choice and join chain as GetForInSQL, but the value goes inside
		// '%…%' quotes for a pattern match. values must already be quote-escaped, as GenSQL does.
		private string GetForLikeSQL(string baseTableName, string values)
		{
			if (baseTableName.ToLower().Equals(MasterTableName.ToLower()))
				return string.Format("{0} {1} '%{2}%'", MasterColumnName, Operator, values);
			if (baseTableName.ToLower().Equals(LinkTable1Name.ToLower()))
				return string.Format(" {0} IN(SELECT {1} FROM {2} WHERE {3} {4} '%{5}%')",
										Table1ColumnLinkMasterColumnName,
										MasterColumnLinkTable1Name,
										MasterTableName,
										MasterColumnName,
										Operator,
										values);
			if (baseTableName.ToLower().Equals(LinkTable2Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM {3}, {4} " +
											"WHERE {5}.{6}={7}.{8} AND " +
											"{9}.{10} {11} '%{12}%')",
											Table2ColumnLinkTable1ColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			if (baseTableName.ToLower().Equals(LinkTable3Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5} " +
											"WHERE {6}.{7}={8}.{9} AND " +
											"{10}.{11}={12}.{13} AND " +
											"{14}.{15} {16} '%{17}%')",
											Table3ColumnLinkTable2ColumnName, LinkTable2Name,
											Table2ColumnLinkTable3ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5}, {6} " +
											"WHERE {7}.{8}={9}.{10} AND " +
											"{11}.{12}={13}.{14} AND " +
											"{15}.{16}={17}.{18} AND " +
											"{19}.{20} {21} '%{22}%')",
											Table3ColumnLinkBaseColumnName, LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name, LinkTable3Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											LinkTable2Name, Table2ColumnLinkTable3ColumnName,
											LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, MasterColumnName, Operator, values);
		}

		// Same table choice and join chain again, with values inserted as given. GenSQL passes a
		// quoted string or date, a numeric literal, or a "low AND high" pair for between.
		private string GetForOthersSQL(string baseTableName, string values)
		{
			if (baseTableName.ToLower().Equals(MasterTableName.ToLower()))
				return string.Format("{0} {1} {2}", MasterColumnName, Operator, values);
			if (baseTableName.ToLower().Equals(LinkTable1Name.ToLower()))
				return string.Format(" {0} IN(SELECT {1} FROM {2} WHERE {3} {4} {5})",
										Table1ColumnLinkMasterColumnName,
										MasterColumnLinkTable1Name,
										MasterTableName,
										MasterColumnName,
										Operator,
										values);
			if (baseTableName.ToLower().Equals(LinkTable2Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM {3}, {4} " +
											"WHERE {5}.{6}={7}.{8} AND " +
											"{9}.{10} {11} {12})",
											Table2ColumnLinkTable1ColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			if (baseTableName.ToLower().Equals(LinkTable3Name.ToLower()))
				return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5} " +
											"WHERE {6}.{7}={8}.{9} AND " +
											"{10}.{11}={12}.{13} AND " +
											"{14}.{15} {16} {17})",
											Table3ColumnLinkTable2ColumnName, LinkTable2Name,
											Table2ColumnLinkTable3ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											MasterTableName, MasterColumnName, Operator, values);

			return string.Format("{0} IN(SELECT {1}.{2} FROM " +
											"{3}, {4}, {5}, {6} " +
											"WHERE {7}.{8}={9}.{10} AND " +
											"{11}.{12}={13}.{14} AND " +
											"{15}.{16}={17}.{18} AND " +
											"{19}.{20} {21} {22})",
											Table3ColumnLinkBaseColumnName, LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, LinkTable1Name, LinkTable2Name, LinkTable3Name,
											MasterTableName, MasterColumnLinkTable1Name,
											LinkTable1Name, Table1ColumnLinkMasterColumnName,
											LinkTable1Name, Table1ColumnLinkTable2ColumnName,
											LinkTable2Name, Table2ColumnLinkTable1ColumnName,
											LinkTable2Name, Table2ColumnLinkTable3ColumnName,
											LinkTable3Name, Table3ColumnLinkTable2ColumnName,
											MasterTableName, MasterColumnName, Operator, values);
		}

		#endregion

		#region Static members

		// One cache per type, shared by every instance. It backs both Get overloads, so entries
		// outlive any single ColumnDefinition object.
		private static Cache _cache = new Cache(typeof(ColumnDefinition));

		// The factory is asked for the service on every access. Each Save, Delete, Get and picker
		// query goes through whatever CreateService returns at that moment.
		internal static IColumnDefinitionService Service
		{
			get
			{
				return (IColumnDefinitionService)LocalFactory.Facory.CreateService(typeof(IColumnDefinitionService));
			}
		}

		#endregion
	}
}
