/*
 * Defines a report column. Most properties map to database fields and mark the object modified
 * when set; Operator, Values, WhereClauses, SysDataType and IDForSerialize are runtime-only state
 * set by callers. Group and sub-group links are kept both as persisted integer IDs and as lazily
 * loaded objects, and setting either side keeps the other in step. Loading and saving go through a
 * service obtained from a factory, and Get results are held in a per-type cache. At search time,
 * GenSQL turns the current Operator and Values into a SQL condition for this column and
 * GenSearchString renders a readable version. GetPickerData builds the pickable values from a
 * table, a hand-written query or an inline "name=value" list.
 */
namespace Ease.SearchTools.Objects {
    
    using System;
    using System.Reflection;
    using System.Data;
    using Ease.Core;
    using Ease.Core.Framework;
    
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// This is a BusinessObject-derived class.
    /// </summary>
    /// -----------------------------------------------------------------------------
    
    [Serializable, DBTable("ReportColumnDefinition", new string[]{"ColumnID"})]
    public class ReportColumnDefinition : BusinessObject  {
        
        //
        // Note: all methods of BusinessObject can be used here as well
        //
        
        public ReportColumnDefinition() {
            
            // Strings start empty, Aggregate starts as "None", the column starts visible,
            // alignment starts Left and the data type starts as String. Fields not set here, such
            // as picker type, order-by, UsedAsSearch, IsThisPicker and the picker table and
            // value-column names, keep the language defaults: enum zero, false or null.
            _tbleName = string.Empty;
            _colName = string.Empty;
            _colCode = string.Empty;
            _colDataType = ColumnDataTypeEnum.String;
            _objGrpID = 0;
            _objSubGrpID = 0;
            _caption = string.Empty;
            _valFormat = string.Empty;
            _colWidth = 0;
            _operator = string.Empty;
            _colAlign = ColumnAlignmentEnum.Left;
            _colsName = string.Empty;
            _usrData = string.Empty;
            _values = string.Empty;
            _aggregate="None";
            _columnVisible =true;
            _assemblyName = string.Empty;
            _udControlName = string.Empty;
            _isUDControl = false;
        }
        
        #region Business properties
        
#region Property
  
        private string _tbleName;
        
        [DBField("TableName", true)]
        public string TableName {
            get {
                return _tbleName;
            }
            set {
                _tbleName = value; 
                this.SetObjectStateModified();
            }
        }
  
	private string _colName;
	
	[DBField("ColumnName", true)]
	public string ColumnName {
		get {
			return _colName;
		}
		set  {
			_colName = value; 
			this.SetObjectStateModified();
		}
	}
	
  
        private string _colCode;
        
        [DBField("ColumnCode", true)]
        public string ColumnCode {
            get {
                return _colCode;
            }
            set {
                _colCode = value; 
                this.SetObjectStateModified();
            }
        }
  
	private ColumnDataTypeEnum _colDataType;
	
	[DBField("DataType", true)]
	public ColumnDataTypeEnum DataType {
		get {
			return _colDataType;
		}
		set  {
			_colDataType = value; 
			this.SetObjectStateModified();
		}
	}
	
        private System.Type _sysdataType;
        
        // Has no setter and is not persisted; it changes only through SetSystemDatatype.
        public System.Type SysDataType {
            get {
                return _sysdataType;
            }
        }
  
	private string _aggregate;
	
	[DBField("Aggregate", true)]
	public string Aggregate {
		get {
			return _aggregate;
		}
		set  {
			_aggregate = value; 
			this.SetObjectStateModified();
		}
	}
	
  
	private OrderByEnum _columnOrderBy;
	
	[DBField("ColumnOrderBy", true)]
	public OrderByEnum ColumnOrderBy {
		get {
			return _columnOrderBy;
		}
		set  {
			_columnOrderBy = value; 
			this.SetObjectStateModified();
		}
	}
	
	public bool HasOrderBy {
		get {
			// True for any order-by other than None.
			return !(_columnOrderBy == OrderByEnum.None); 
		}
	}
	
	public int OrderByValue {
		get {
			// Gives the underlying integer value of the OrderByEnum member.
			return Convert.ToInt32(_columnOrderBy);
		}
	}
	
  
	private bool _columnVisible;
	
	[DBField("ColumnVisible", true)]
	public bool ColumnVisible {
		get {
			return _columnVisible;
		}
		set  {
			_columnVisible = value; 
			this.SetObjectStateModified();
		}
	}
	
  
        // The loaded Grouping is left out of serialization and only the integer ID travels. After
        // deserialization the field is null, so the getter reloads the group from the ID.
        [NonSerialized]
        private Grouping _objSubGrp;
        private int _objSubGrpID;
	
        public Grouping ObjectSUBGroup {
            get {
                // Loads only for a positive ID. An ID of 0 means no sub-group, and the getter then
                // returns null.
                if ((_objSubGrp == null) && _objSubGrpID > 0)  {
                    _objSubGrp = new Grouping();
                    _objSubGrp = _objSubGrp.Get(ID.FromInteger(_objSubGrpID));
                }
                return _objSubGrp;;
            }
            set {
                _objSubGrp = value;
                // Assigning null, or a Grouping whose ID is unassigned, stores 0. This setter does
                // not call SetObjectStateModified, whereas ObjectSUBGroupID does.
                _objSubGrpID = (_objSubGrp == null ? 0 : (!_objSubGrp.ID.IsUnassigned ? _objSubGrp.ID.Integer : 0));
            }
        }
        
        [DBField("SUBGroupID", true)]
        public int ObjectSUBGroupID {
            get {
                return _objSubGrpID;
            }
            set {
                _objSubGrpID = value;
                // Dropping the loaded object makes the next ObjectSUBGroup read fetch the group
                // for the new ID.
                _objSubGrp = null;
                this.SetObjectStateModified();
            }
        }
	
        // Same serialization rule as the sub-group: only the ID is serialized, and the object is
        // reloaded on demand.
        [NonSerialized]
        private ObjectGrouping _objGrp;
        private int _objGrpID;
	
        public ObjectGrouping ObjectGroup {
            get {
                // Loads only for a positive ID; an ID of 0 yields null.
                if ((_objGrp == null) && _objGrpID > 0)  {
                    _objGrp = new ObjectGrouping();
                    _objGrp = _objGrp.Get(ID.FromInteger(_objGrpID));
                }
                return _objGrp;;
            }
            set {
                _objGrp = value;
                // Null, or a group with an unassigned ID, maps to 0. The object is not marked
                // modified here.
                _objGrpID = (_objGrp == null ? 0 : (!_objGrp.ID.IsUnassigned ? _objGrp.ID.Integer : 0));
            }
        }
        
        [DBField("GroupID", true)]
        public int ObjectGroupID {
            get {
                return _objGrpID;
            }
            set {
                _objGrpID = value;
                // Clearing the loaded group keeps ObjectGroup consistent with the new ID.
                _objGrp = null;
                this.SetObjectStateModified();
            }
        }
  
        private string _caption;
        
        [DBField("Caption", true)]
        public string Caption {
            get {
                return _caption;
            }
            set {
                _caption = value; 
                this.SetObjectStateModified();
            }
        }
  
        private decimal _colWidth;
        
        [DBField("Width", true)]
        public decimal Width {
            get {
                return _colWidth;
            }
            set {
                _colWidth = value; 
                this.SetObjectStateModified();
            }
        }
  
        private ColumnAlignmentEnum _colAlign;
        
        [DBField("Alignment", true)]
        public ColumnAlignmentEnum Alignment {
            get {
                return _colAlign;
            }
            set {
                _colAlign = value; 
                this.SetObjectStateModified();
            }
        }
        
        public int AlignmentValue {
            get {
                // The alignment is read as a byte, so the result lies in 0 to 255.
                return (byte)_colAlign;
            }
        }
  
        private string _valFormat;
        
        [DBField("ValueFormat", true)]
        public string ValueFormat {
            get {
                return _valFormat;
            }
            set {
                _valFormat = value; 
                this.SetObjectStateModified();
            }
        }
  
        private bool _usedAsSearch;
        
        [DBField("UsedAsSearch", true)]
        public bool UsedAsSearch {
            get {
                return _usedAsSearch;
            }
            set {
                _usedAsSearch = value; 
                this.SetObjectStateModified();
            }
        }
  
        private bool _isThisPicker;
        
        [DBField("IsThisPicker", true)]
        public bool IsThisPicker {
            get {
                return _isThisPicker;
            }
            set {
                _isThisPicker = value; 
                this.SetObjectStateModified();
            }
        }
  
        private PickerTypeEnum _pickerType;
        
        [DBField("PickerType", true)]
        public PickerTypeEnum PickerType {
            get {
                return _pickerType;
            }
            set {
                _pickerType = value; 
                this.SetObjectStateModified();
            }
        }
  
        private string _pickTblsName;
        
        [DBField("PickerTablesName", true)]
        public string PickerTablesName {
            get {
                return _pickTblsName;
            }
            set {
                _pickTblsName = value; 
                this.SetObjectStateModified();
            }
        }
  
        private string _colsName;
        
        [DBField("PickerColumnsName", true)]
        public string PickerColumnsName {
            get {
                return _colsName;
            }
            set {
                _colsName = value; 
                this.SetObjectStateModified();
            }
        }
  
        private string _valMemColName;
        
        [DBField("ValueMemberColumnName", true)]
        public string ValueMemberColumnName {
            get {
                return _valMemColName;
            }
            set {
                _valMemColName = value; 
                this.SetObjectStateModified();
            }
        }
  
        private string _usrData;
        
        [DBField("UserData", true)]
        public string UserData {
            get {
                return _usrData;
            }
            set {
                _usrData = value; 
                this.SetObjectStateModified();
            }
        }
  
        private string _operator;
        
        // Runtime-only, not mapped to a field. GenSQL and GenSearchString match it
        // case-insensitively by substring ("in", "like", "between", "no filter") and put its text
        // into the generated condition.
        public string Operator {
            get {
                return _operator;
            }
            set {
                _operator = value; 
            }
        }
  
        private string _values;
        
        // Raw search input, not persisted: a comma list for IN operators, two bounds for BETWEEN,
        // otherwise a single value.
        public string Values {
            get {
                return _values;
            }
            set {
                _values = value; 
            }
        }
  
        private string _assemblyName;
        
        [DBField("AssemblyName", true)]
        public string AssemblyName {
            get {
                return _assemblyName;
            }
            set {
                // Like UDControlName and IsUDControl, this setter does not call
                // SetObjectStateModified, so changing only this value does not flag the object.
                _assemblyName = value; 
            }
        }
  
        private string _udControlName;
        
        [DBField("UDControlName", true)]
        public string UDControlName {
            get {
                return _udControlName;
            }
            set {
                _udControlName = value; 
            }
        }
  
        private bool _isUDControl;
        
        [DBField("IsUDControl", true)]
        public bool IsUDControl {
            get {
                return _isUDControl;
            }
            set {
                _isUDControl = value; 
            }
        }
  
        private int _idForSerialize = 0;
        // Runtime-only integer with no DBField mapping.
        public int IDForSerialize {
            get {
                return _idForSerialize;
            }
            set {
                _idForSerialize = value; 
            }
        }
  
        private PickerDependancys _pickerdependancies = null;
        public PickerDependancys Dependancys {
            get {
                // The getter never returns null: a missing collection, including one set to null,
                // is replaced by an empty one.
                if (_pickerdependancies == null)  {
                    _pickerdependancies = new PickerDependancys();
                }
                // Re-links the collection to this object on every read, so a collection created
                // here or assigned earlier always has this column as its parent.
                this.SetThisAsParentOf(_pickerdependancies);
                return _pickerdependancies;
            }
            set {
                _pickerdependancies = value;
                this.SetThisAsParentOf(_pickerdependancies);
                this.SetObjectStateModified();
            }
        }
  
        private string _sWhereClause = string.Empty;
        // Extra filter text used only by GetPickerData and put in verbatim. In the Table and
        // no-WHERE ManualSQL cases it is appended after the query, so it must carry its own
        // leading WHERE keyword.
        public string WhereClauses {
            get {
                return _sWhereClause;
            }
            set {
                _sWhereClause = value; 
            }
        }
#endregion
        
        #endregion

        #region Public methods
        
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Save this object to DB.
        /// </summary>  
        /// -----------------------------------------------------------------------------
        public void Save()  {
            try {
                // A ServiceException is rethrown as a new ServiceException with the same message
                // and the original as its inner exception. Delete, Get and the picker and
                // collection loaders follow the same pattern.
                Service.Save(this);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
        }
         
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Remove an instance identified by the given ID from DB.
        /// </summary>  
        /// -----------------------------------------------------------------------------
        public void Delete()  {
            try {
                // Deletes the row for this object's own ID. The overload below deletes any column
                // by the ID passed in, regardless of this instance.
                Service.Delete(this.ID);
            }
            catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
        }
        
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Remove an instance identified by the given ID from DB.
        /// </summary>  
        /// -----------------------------------------------------------------------------
        public void Delete(Ease.Core.Framework.ID columnID)  {
            try {
                Service.Delete(columnID);
            }
            catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
        }
            
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Find and instantiate an object identified by the given ID.  This method 
        /// use in-memory referencing cache technique (using weak-reference collection).
        /// </summary>
        /// <param name="columnID">An object identifier.</param>
        /// <returns>A value object or null if nothing matched.</returns>  
        /// -----------------------------------------------------------------------------
        public ReportColumnDefinition Get(Ease.Core.Framework.ID columnID)  {
            // The cache is keyed by the method name "Get" plus the ID. A hit returns the cached
            // instance without calling the service.
            ReportColumnDefinition aColumn = (ReportColumnDefinition) _cache["Get", columnID];
            if (aColumn != null) return aColumn;
            
            try {
                aColumn = Service.Get(columnID);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            
            // The service result is stored under the same key as the lookup above, so the next Get
            // for this ID is served from the cache.
            _cache.Add(aColumn, "Get", columnID);
            
            return aColumn;
        }
        
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Find and instantiate an object identified by this object's ID.  This method 
        /// use in-memory referencing cache technique (using weak-reference collection).
        /// </summary>
        /// <returns>A value object or null if nothing matched.</returns>  
        /// -----------------------------------------------------------------------------
        public ReportColumnDefinition Get()  {
            // Same as Get(ID) but keyed on this object's own ID, so both overloads share entries
            // for the same ID.
            ReportColumnDefinition aColumn = (ReportColumnDefinition) _cache["Get", this.ID];
            if (aColumn != null) return aColumn;
            
            try {
                aColumn = Service.Get(this.ID);
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
            
            
            _cache.Add(aColumn, "Get", this.ID);
            
            return aColumn;
        }
        
        public void SetSystemDatatype(System.Type type)  {
            _sysdataType = type;
        }
        
        public System.Data.DataTable GetPickerData()
        {
            try {
                // The None type is rejected with a ServiceException. The catch below catches it
                // and rethrows it wrapped.
                if (PickerType == PickerTypeEnum.None) throw new ServiceException("Invalid user of picker data.");
                string a_sql;
                // Table case, for example value column Id, columns Name, table Region and an empty
                // where clause: the query becomes "SELECT Distinct Id, Name FROM [Region] ". The
                // brackets let table names contain spaces.
                if (PickerType == PickerTypeEnum.Table) {
                    //Table/View
                    a_sql = string.Format("SELECT Distinct {0}, {1} FROM {2} {3}", ValueMemberColumnName, PickerColumnsName, "[" + PickerTablesName + "]", _sWhereClause);
                    return ColumnDefinition.Service.Get(a_sql);
                }
                else if (PickerType == PickerTypeEnum.ManualSQL)
                {
                    //User definition
                    a_sql = this.UserData;
                    // Example: UserData "SELECT a FROM t WHERE x=1" with clause "WHERE y=2"
                    // becomes "SELECT a FROM t WHERE y=2 and x=1". The five characters of the
                    // query's own WHERE are replaced by the clause plus " and".
                    int iWhere = IndexOfOwnWhere(a_sql);
                    // Splicing happens only when the query has a top-level WHERE and an extra
                    // clause is set. Calling ToString on the string returns the same text.
                    if (iWhere >= 0 && this.WhereClauses.ToString()!=string.Empty)
                    {
                        // The query's own WHERE takes the extra clause; the rest of the query keeps its case.
                        a_sql = a_sql.Substring(0, iWhere) + _sWhereClause + " and" + a_sql.Substring(iWhere + 5);
                    }
                    else
                    {
                        // With no top-level WHERE the clause is appended directly, so it must
                        // bring its own leading space and WHERE. An empty clause leaves the query
                        // unchanged.
                        a_sql += _sWhereClause;
                    }
                    return ColumnDefinition.Service.Get(a_sql);
                }
                else
                {
                    //Special like: "ALL=0;SALE=1;REP=2"
                    System.Data.DataTable dtResult = new DataTable("Picker");
                    // The inline list produces three columns: Show (bool), Value (int) and Name
                    // (string).
                    DataColumn col_show = new DataColumn("Show", typeof(bool));
                    dtResult.Columns.Add(col_show);
                    DataColumn col_value = new DataColumn("Value", typeof(int));
                    dtResult.Columns.Add(col_value);
                    DataColumn col_name = new DataColumn("Name", typeof(string));
                    dtResult.Columns.Add(col_name);
                    // Example: "ALL=0;SALE=1" gives two rows, with Value 0 and Name "ALL", then
                    // Value 1 and Name "SALE". Each row gets 0 for Show.
                    string[] asEachValue = this.UserData.Split(';');

                    foreach (string sEachValue in asEachValue)
                    {
                        string[] asMemValue = sEachValue.Split('=');
                        // Pieces without exactly one '=' are skipped, such as the empty piece
                        // after a trailing ';' or "A=1=2".
                        if (asMemValue == null || asMemValue.Length != 2) continue;
                        // A non-numeric value after '=' makes Convert.ToInt32 throw
                        // FormatException. That is not a ServiceException, so it passes through
                        // the catch unwrapped.
                        int value = Convert.ToInt32(asMemValue[1]);
                        dtResult.Rows.Add(new object[] { 0, value, asMemValue[0] });
                    }
                    return dtResult;
                }
            } catch (ServiceException ex) {
                throw new ServiceException(ex.Message, ex);
            }
        }

        // The first whole word WHERE outside literals, quoted names and parentheses, or -1.
        private static int IndexOfOwnWhere(string sql)  {
            // Scans left to right, keeping at most one open quote or bracket in closing; while one
            // is open, only its closer matters. Parentheses are counted only outside quotes, so a
            // WHERE inside a subquery (depth above 0) is passed over. Example: "SELECT * FROM t
            // WHERE id IN (SELECT id FROM u WHERE x=1)" returns the index of the first WHERE, and
            // "SomeWhereCol" does not match because a letter comes before it.
            int depth = 0;
            char closing = '\0';
            for (int i = 0; i < sql.Length; i++)  {
                char c = sql[i];
                if (closing != '\0')  {
                    // A doubled quote such as 'it''s' closes the literal and reopens it on the
                    // next character, so the escaped quote stays inside the literal.
                    if (c == closing) closing = '\0';
                }
                else if (c == '\'' || c == '"') closing = c;
                else if (c == '[') closing = ']';
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.Compare(sql, i, "where", 0, 5, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !IsWordChar(sql[i - 1])) && (i + 5 == sql.Length || !IsWordChar(sql[i + 5])))
                    return i;
            }
            // Also returned for an empty string.
            return -1;
        }

        private static bool IsWordChar(char c)  {
            // Word characters for the WHERE boundary test are letters, digits and underscore.
            return char.IsLetterOrDigit(c) || c == '_';
        }
		
        public IUDControl GetUDControl()  {
            IUDControl uDControl = null;
            if (this.IsUDControl)  {
                // The assembly path is resolved against the process's current working directory.
                // Nothing is loaded unless IsUDControl is true.
                Assembly aAssem = Assembly.LoadFrom(System.IO.Path.Combine(Environment.CurrentDirectory, this._assemblyName));
                Type aType = aAssem.GetType(_udControlName);
                // The control is created through its public parameterless constructor and must
                // implement IUDControl for the cast to succeed.
                ConstructorInfo constructorInfoObj = aType.GetConstructor(new Type[]{});
                uDControl = (IUDControl) constructorInfoObj.Invoke(null);
            }
            // Null when the column is not a user-defined control.
            return uDControl;
        }
		
        internal string GenSQL()  {
            string returnStr, sLikeResult;
            string[] asArray;
            
            // Columns not marked as search columns give no condition (an empty string).
            if (!this.UsedAsSearch) return string.Empty;
            
            // A user-defined control always yields an IN list, whatever the Operator. Example:
            // table Orders, column Status, string type and Values "A,B" give "[Orders].Status IN
            // ('A', 'B')"; empty Values give an empty string.
            if (this.IsUDControl==true)
            {
                returnStr = string.Empty;
                string sValues = this.Values;
                if (sValues!=string.Empty) returnStr = string.Format("{0}.{1} IN ({2})", "["+this.TableName+"]", this.ColumnName, ToInList(sValues));
                return returnStr;
            }
            else
            {
                // A "no filter" operator or empty Values gives no condition. Operator and Values
                // must be non-null because ToLower and Length are called on them.
                if (this.Operator.ToLower().IndexOf("no filter")!=-1 || this.Values.Length==0) return string.Empty;
                switch (DataType)  {
                    case ColumnDataTypeEnum.String:
                        // Any operator containing "in", such as "not in", is treated as a list and
                        // is checked before "like". Example: "not in" with "a,b" gives "[T].C not
                        // in ('a', 'b')", or uses ValueMemberColumnName for a picker column.
                        if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                            return GetForInSQL(ToInList(Values));
                        } else if (this.Operator.ToLower().IndexOf("like")!=-1) {
                            // Example: "like" with O'Neil gives "[T].C like '%O''Neil%'". Quotes
                            // are doubled before the text is wrapped.
                            return GetForLikeSQL(Values.Replace("'", "''"));
                        } else {
                            // Example: "=" with abc gives "[T].C = 'abc'".
                            sLikeResult = string.Format("'{0}'", Values.Replace("'", "''"));
                            return GetForOthersSQL(sLikeResult);
                        }
                        
                    case ColumnDataTypeEnum.Numeric:
                        if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                            return GetForInSQL(ToInList(Values));
                        } else if (this.Operator.ToLower().IndexOf("between")!=-1) {
                            // Both bounds from SplitBetween go through
                            // ColumnDefinition.ToNumericLiteral and are joined with AND, so
                            // asArray must hold at least two entries.
                            asArray = ColumnDefinition.SplitBetween(Values);
                            sLikeResult = string.Format("{0} AND {1}", ColumnDefinition.ToNumericLiteral(asArray[0]), ColumnDefinition.ToNumericLiteral(asArray[1]));
                            return GetForOthersSQL(sLikeResult);
                        } else {
                            return GetForOthersSQL(ColumnDefinition.ToNumericLiteral(Values));
                        }
                        
                    case ColumnDataTypeEnum.DateTime:
                        if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                            sLikeResult = string.Empty;
                            // Each date piece is quoted as it stands, without the trimming
                            // ToInList applies, so a space after a comma stays inside the quotes.
                            foreach (string stmpstr in Values.Split(','))  {
                                sLikeResult += sLikeResult.Length>0 ? ", " : "";
                                sLikeResult += string.Format("'{0}'", stmpstr.Replace("'", "''"));
                            }
                            return GetForInSQL(sLikeResult);
                        } else if (this.Operator.ToLower().IndexOf("between")!=-1) {
                            asArray = ColumnDefinition.SplitBetween(Values);
                            // Date bounds are trimmed, have their quotes doubled, and are each
                            // quoted before being joined with AND.
                            sLikeResult = string.Format("'{0}' AND '{1}'", asArray[0].Trim().Replace("'", "''"), asArray[1].Trim().Replace("'", "''"));
                            return GetForOthersSQL(sLikeResult);
                        } else {
                            sLikeResult = string.Format("'{0}'", Values.Replace("'", "''"));
                            return GetForOthersSQL(sLikeResult);
                        }
                    // Data types other than String, Numeric and DateTime give no condition.
                    default:
                        return string.Empty;
                }
            }
        }
        
        // Builds readable text for the search summary. It applies the same gates as GenSQL but has
        // no user-defined-control branch and doubles no quotes. For strings, "like" and plain
        // operators reuse the SQL builders, so "=" with x gives "[T].C = 'x'". IN and the other
        // types give "Column:values". The plain Numeric case has a space after the colon ("Qty:
        // 5"), while the other branches do not.
        internal string GenSearchString()  {
            string returnStr;
            string[] asArray;
            
            if (!this.UsedAsSearch) return string.Empty;
            if (this.Operator.ToLower().IndexOf("no filter")!=-1 || this.Values.Length==0) return string.Empty;
            
            switch (DataType)  {
                case ColumnDataTypeEnum.String:
                    if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                        returnStr = this.ColumnName+":"+this.Values;
                        return returnStr;
                    } else if (this.Operator.ToLower().IndexOf("like")!=-1) {
                        return GetForLikeSQL(Values);
                    } else {
                        returnStr = string.Format("'{0}'", Values);
                        return GetForOthersSQL(returnStr);
                    }
                    
                case ColumnDataTypeEnum.Numeric:
                    if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                        returnStr = this.ColumnName +":"+Values;
                    } else if (this.Operator.ToLower().IndexOf("between")!=-1) {
                        asArray = ColumnDefinition.SplitBetween(Values);
                        returnStr = this.ColumnName + ":" + string.Format("{0} AND {1}", asArray[0].Trim(), asArray[1].Trim());
                    } else {
                        returnStr = this.ColumnName + ": " + Values;
                    }
                    return returnStr;
                    
                case ColumnDataTypeEnum.DateTime:
                    if (this.Operator.ToLower().IndexOf("in")!=-1)  {
                        returnStr = string.Empty;
                        returnStr = this.ColumnName +":"+Values;
                    } else if (this.Operator.ToLower().IndexOf("between")!=-1) {
                        asArray = ColumnDefinition.SplitBetween(Values);
                        returnStr = this.ColumnName + ":" + string.Format("'{0}' AND '{1}'", asArray[0].Trim(), asArray[1].Trim());
                    } else {
                        returnStr = this.ColumnName + ":" + Values;
                    }
                    return returnStr;
                    
                default:
                    return string.Empty;
            }
        }
        
        /// <summary>
        /// Each comma-separated value as a literal of the column's type: a checked number, or
        /// quoted text.
        /// </summary>
        private string ToInList(string values)  {
            // Example: string type with " a,b'c" gives "'a', 'b''c'". An empty piece still adds an
            // entry, so "a," gives "'a', ''". Numeric pieces go to
            // ColumnDefinition.ToNumericLiteral untrimmed.
            string list = string.Empty;
            foreach (string value in values.Split(','))  {
                list += list.Length>0 ? ", " : "";
                list += DataType == ColumnDataTypeEnum.Numeric ? ColumnDefinition.ToNumericLiteral(value) : string.Format("'{0}'", value.Trim().Replace("'", "''"));
            }
            return list;
        }
        
        private string GetForInSQL(string values)  {
            // A picker column, unless its type is UserDefined, compares the IN list against
            // ValueMemberColumnName instead of ColumnName.
            if (this.IsThisPicker && this.PickerType != PickerTypeEnum.UserDefined)
            {
                return string.Format("{0}.{1} {2} ({3})", "["+this.TableName+"]", this.ValueMemberColumnName, this.Operator, values);
            }
            else
            {
                return string.Format("{0}.{1} {2} ({3})", "["+this.TableName+"]", this.ColumnName, this.Operator, values);
            }
        }
        
        private string GetForLikeSQL(string values)  {
            // Wraps the value in % on both sides; callers must double quotes beforehand.
            return string.Format("{0}.{1} {2} '%{3}%'", "["+this.TableName+"]", this.ColumnName, this.Operator, values);
        }
        
        private string GetForOthersSQL(string values)  {
            // The value is inserted as given, so callers pass an already quoted string or a
            // numeric literal.
            return string.Format("{0}.{1} {2} {3}", "["+this.TableName+"]", this.ColumnName, this.Operator, values);
        }
        #endregion
        
        #region Private methods
        // Static per-type cache shared by all instances, keyed by method name and ID in the Get
        // methods.
        private static Cache _cache = new Cache(typeof(ReportColumnDefinition));
        #endregion
        
        #region Factory method
        internal static IReportColumnDefinitionService Service  {
            get {
                // A service is requested from LocalFactory.Facory on every access of Service. This
                // class and the collection's static loaders both use it.
                IServiceFactory factory = LocalFactory.Facory;
                return (IReportColumnDefinitionService) factory.CreateService(typeof(IReportColumnDefinitionService));
            }
        }
        #endregion
    }
}
