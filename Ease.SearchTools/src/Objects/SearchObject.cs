/*
 * Builds report and search SQL text for a configured database, runs it through a search service,
 * and loads report types with caching. ReportType and ReportTypeCollection call the report type
 * service. Their reads go through a static per-type Cache keyed by a method name and an argument
 * array. Search turns column definitions into SQL: visible report columns give the SELECT list,
 * GROUP BY and ORDER BY, and search columns give WHERE conditions. Every table involved is joined
 * using relations from RelationCollection. The text is either returned to the caller or passed to
 * ISearchService, which returns a DataTable.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Configuration;

using Ease.Core;
using Ease.Core.Framework;
using Ease.Core.DataAccess;
using Ease.Core.DataAccess.SQL;

namespace Ease.SearchTools.Objects
{
    #region ReportType

    /// <summary>
    /// The DBTable attribute maps this to the ReportType table with ReportTypeID as key; each
    /// setter marks the object modified before a later Save.
    /// </summary>
    [Serializable, DBTable("ReportType", new string[] { "ReportTypeID" })]
    public class ReportType : Ease.Core.Framework.BusinessObject
    {
        #region Properties

        // Shared by all instances; both Get overloads store results here under the string "Get"
        // plus the ID argument.
        private static Cache _cache = new Cache(typeof(ReportType));

        string _name;
        int _groupID = 0;

        public ReportType()
        {
            // A new object's Name is empty rather than null.
            _name = string.Empty;
        }

        // Setting GroupID also sets the object's ID from the same integer, so GroupID = 5 leaves
        // ID equal to ID.FromInteger(5) as well.
        [DBField("GroupID", true)]
        public int GroupID { get { return _groupID; } set { _groupID = value; base.SetID(ID.FromInteger(_groupID)); base.SetObjectStateModified(); } }

        [DBField("Name", true)]
        public string Name { get { return _name; } set { _name = value; base.SetObjectStateModified(); } }

        public void Save()
        {
            try
            {
                Service.Save(this);
            }
            catch (ServiceException e)
            {
                // Only ServiceException is caught; it is rethrown as a new ServiceException with
                // the same message and the original as inner exception, and any other exception
                // passes through unchanged. The other catch blocks here work the same way.
                throw new ServiceException(e.Message, e);
            }
        }
        
        public void Delete()
        {
            try
            {
                // Deletes the row for this object's own ID; the overload below deletes whatever ID
                // it is given and ignores this instance's fields.
                Service.Delete(this.ID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        public void Delete(Ease.Core.Framework.ID reportTypeID)
        {
            try
            {
                Service.Delete(reportTypeID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        public ReportType Get(Ease.Core.Framework.ID reportTypeID)
        {
            // A cache hit returns the stored object without calling the service; since the key is
            // "Get" plus the ID, this overload and Get() share entries for the same ID.
            ReportType reportType = (ReportType)_cache["Get", new object[] { reportTypeID }];

            if (reportType != null)
                return reportType;

            try
            {
                reportType = Service.Get(reportTypeID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            // The service result is stored so that the next Get with the same ID is answered from
            // the cache; Save and Delete above do not touch this cache.
            _cache.Add(reportType, "Get", new object[] { reportTypeID });

            return reportType;
        }

        public ReportType Get()
        {
            // Looks up this instance's ID, so the result is the cached or service copy for that
            // ID, not this instance itself.
            ReportType reportType = (ReportType)_cache["Get", new object[] { this.ID }];

            if (reportType != null)
                return reportType;

            try
            {
                reportType = Service.Get(this.ID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(reportType, "Get", new object[] { this.ID });

            return reportType;
        }
         
        #endregion

        #region Service

        // Each read asks LocalFactory.Facory for an IReportTypeService; ReportTypeCollection.Get
        // uses the same property to load the whole list.
        internal static IReportTypeService Service
        {
            get { return (IReportTypeService)LocalFactory.Facory.CreateService(typeof(IReportTypeService)); }
        }

        #endregion
    }

    #endregion

    #region ReportTypeCollection

    /// <summary>
    /// Typed wrapper over IndexedBusinessObjects: items are added, removed and read as ReportType,
    /// and positions are looked up by ID through the base index.
    /// </summary>
    [Serializable]
    public class ReportTypeCollection : IndexedBusinessObjects
    {
        private static Cache _cache = new Cache(typeof(ReportTypeCollection));

        #region Constructors

        public ReportTypeCollection()
        {
            this.InnerList.Clear();
        }

        #endregion

        #region Properties

        public void Add(ReportType oItem)
        {
            this.AddItem(oItem);
        }

        public void Remove(ReportType oItem)
        {
            this.RemoveItem(oItem);
        }

        public ReportType this[int i]
        {
            get { return (ReportType)this.GetItem(i); }
        }

        public int GetItemIndex(Ease.Core.Framework.ID id)
        {
            return this.GetIndex(id);
        }

        /// <summary>
        /// Hides the base Get. The list is cached under "Get" with an empty argument array, so
        /// after the first load every call returns that same collection object.
        /// </summary>
        public static new ReportTypeCollection Get()
        {
            ReportTypeCollection reportTypeCollection = (ReportTypeCollection)_cache["Get", new object[] { }];

            if (reportTypeCollection != null)
                return reportTypeCollection;

            try
            {
                reportTypeCollection = ReportType.Service.Get();
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(reportTypeCollection, "Get", new object[] { });

            return reportTypeCollection;
        }

        #endregion

    }

    #endregion

    #region Search

    /// <summary>
    /// Holds no state; every operation is static and builds SQL text or sends it to the search
    /// service.
    /// </summary>
    public class Search
    {
        #region Constructors

        public Search() { }

        #endregion

        #region Service

        internal static ISearchService Service
        {
            get { return (ISearchService)LocalFactory.Facory.CreateService(typeof(ISearchService)); }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Each column definition may give a condition fragment from GenSQL. Before a fragment is
        /// appended, the text gathered so far is passed through SQLParser.TagSQL. The result then
        /// follows the base table name in the query.
        /// </summary>
        public static DataTable Get(SystemSetup ss, ColumnDefinitionCollection cds, bool selectAll)
        {
            string sql = string.Empty;

            foreach (ColumnDefinition cd in cds)
            {
                string result = cd.GenSQL(ss.BaseTableName);

                // Definitions whose GenSQL is empty add nothing, so with no usable fragment the
                // query ends at the table name.
                if (result.Length > 0)
                    sql = SQLParser.TagSQL(sql) + result;
            }

            // The constant Show column is 1 on every row when selectAll is set and 0 otherwise, as
            // in SELECT 1 AS Show, <ColumnsName> FROM <BaseTableName> <conditions>.
            if (selectAll)
                sql = string.Format("SELECT 1 AS Show, {0} FROM {1} {2}", ss.ColumnsName, ss.BaseTableName, sql);
            else
                sql = string.Format("SELECT 0 AS Show, {0} FROM {1} {2}", ss.ColumnsName, ss.BaseTableName, sql);

            return Service.Get(sql);
        }

        /// <summary>
        /// Builds report SQL without running it. Visible columns of rcs give the select list,
        /// ordering and grouping, and every column of rcs, visible or not, adds its table. Search
        /// columns in srcs with non-empty GenSQL add their tables and, after the joins, their
        /// conditions. Aliases are quoted, as in SUM(Orders.Amount) AS 'Total'.
        /// </summary>
        public static string GetSQL(ReportColumnDefinitionCollection rcs, ReportColumnDefinitionCollection srcs)
        {
            try
            {
                bool hasAggregate = false;
                System.Collections.Hashtable tnHt = new System.Collections.Hashtable();
                string cols = string.Empty;
                string tables = string.Empty;
                string groupBy = string.Empty;
                string conditions = string.Empty;
                string orderBy = string.Empty;
                

                // Chooses the date dialect only for YEAREXPRESSION and MONTHEXPRESSION columns,
                // and only the values "Oracle" and "SQL" are matched.
                string dataBaseName =   System.Configuration.ConfigurationSettings.AppSettings["dataBaseType"];



                foreach (ReportColumnDefinition rc in rcs)
                {
                    if (rc.ColumnVisible)
                    {
                        #region Retreive Columns and Aggregate

                        cols += cols.Length > 0 ? ", " : "";
                        int len_col = 0;
                        string  str_col = string.Empty;
                        // An aggregated or year/month column is ordered by its alias, as it is grouped.
                        string orderCol = rc.ColumnCode;
                        string str_last_col = string.Empty;
                        // The formula is split on + - * / and rebuilt with each operand prefixed
                        // by the table name. For ColumnName "Qty*Price" and TableName "Orders",
                        // after Qty len_col is 3. As 4 < 9, the one character at offset 3 is read
                        // via Global.Mid and appended, and len_col becomes 4. After Price len_col
                        // is 9, and 10 < 9 fails, so nothing follows Orders.Price.
                        string[] splitString =   rc.ColumnName.Split(new char[] {'+','-' ,'*' ,'/'});
                        foreach (string spstr in splitString)
                        {
                            len_col = len_col + spstr.Length;
                            str_last_col = string.Empty ;
                            if(((len_col  + 1)< rc.ColumnName.Length))
                                str_last_col = Global.Mid(rc.ColumnName, len_col++   ,1);
                            // The table prefix is inserted right after every opening parenthesis,
                            // so ISNULL(Qty,0) becomes ISNULL(Orders.Qty,0); text after a comma
                            // inside the call is not prefixed.
                            if ((spstr.IndexOf("(", 0) != -1))
                            {
                               string str_assembly = spstr.Replace("(",string.Format ("({0}.", rc.TableName).Trim());
                               str_col = str_col + string.Format ("{0}{1}",str_assembly,str_last_col );
                            } 
                            else
                            {

                                // An operand holding a closing parenthesis but no opening one,
                                // such as B) from (A+B), is prefixed whole as Orders.B). Only this
                                // branch trims the table name.
                                if (spstr.IndexOf(")", 0) != -1)
                                    str_col = str_col + string.Format("{0}.{1}{2}", rc.TableName.Trim(), spstr.Trim(), str_last_col);
                                else
                                    str_col = str_col + string.Format("{0}.{1}{2}", rc.TableName, spstr.Trim(), str_last_col);
                            }
                            
                        }
                        // Year and month expressions wrap the column in a date function and,
                        // through GroupedBy, also put that expression into the GROUP BY list; they
                        // do not set hasAggregate by themselves.
                        if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("YEAREXPRESSION") > -1)
                        {
                            if (dataBaseName == "Oracle")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("TO_CHAR({0},'yyyy')", str_col)), rc.ColumnCode);
                            else if (dataBaseName == "SQL")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("Year({0})", str_col)), rc.ColumnCode);
                        }
                        else if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("MONTHEXPRESSION") > -1)
                        {
                            // SQL Server convert style 107 starts with the three-letter month
                            // name, so taking the first three characters keeps only the month,
                            // while Oracle's 'MON yyyy' keeps month and year.
                            if (dataBaseName == "Oracle")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("TO_CHAR({0},'MON yyyy')", str_col)), rc.ColumnCode);
                            else if (dataBaseName == "SQL")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("substring(convert(varchar(20),{0},107),1,3)", str_col)), rc.ColumnCode);
                        }
                        else if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("None") == -1)
                        {
                            hasAggregate = true;                            
                            cols += string.Format("{0}({1}) AS '{2}'", rc.Aggregate, str_col, rc.ColumnCode);
                        }
                        else
                        {
                            cols += string.Format("{0} AS '{1}'", str_col, rc.ColumnCode );
                            orderCol = str_col;
                            groupBy += groupBy.Length > 0 ? ", " : "";
                            groupBy += string.Format("{0}", str_col);
                        }

                        #endregion

                        #region Retreive OrderBy

                        // Sort terms follow the order of the columns in rcs; a hidden column never
                        // adds one.
                        if (rc.ColumnOrderBy != OrderByEnum.None)
                        {
                            orderBy += orderBy.Length > 0 ? ", " : "";

                            if (rc.ColumnOrderBy == OrderByEnum.Ascending)
                                orderBy += string.Format("{0} ASC", orderCol);
                            else if (rc.ColumnOrderBy == OrderByEnum.Descending)
                                orderBy += string.Format("{0} DESC", orderCol);
                        }

                        #endregion
                    }

                    // This also runs for hidden columns, so a table whose columns are all hidden
                    // still appears in FROM and in the joins.
                    if (!tnHt.ContainsKey(rc.TableName))
                        tnHt.Add(rc.TableName, rc.TableName);
                }

                // With Region plain and Amount summed the clause is GROUP BY Orders.Region; with
                // no real aggregate the whole list, year and month expressions included, is
                // dropped.
                if (hasAggregate)
                    groupBy = string.Format("GROUP BY {0}", groupBy);
                else
                    groupBy = string.Empty;



                #region Retreive Tables and their relations
                // A table searched on but not shown still goes into FROM and the joins.
                foreach (ReportColumnDefinition src in srcs)
                    if (!tnHt.ContainsKey(src.TableName) && src.GenSQL().Length > 0)
                        tnHt.Add(src.TableName, src.TableName);

                // Hashtable keys do not come out in insertion order, so the FROM list follows the
                // Hashtable's own order.
                string[] tns = new string[tnHt.Count];

                tnHt.Keys.CopyTo(tns, 0);

                tables = string.Join(", ", tns, 0, tns.Length).Trim();
                tables = tables != "" ? "" + tables + "" : tables;
                // With two or more tables, each unordered pair is checked once (j starts after i)
                // for stored relations, and all relations of one pair are combined with AND.
                if (tns.Length > 1)
                {
                    RelationCollection relationCollection = RelationCollection.Get();

                    for (int i = 0; i < tns.Length; i++)
                    {
                        for (int j = i + 1; j < tns.Length; j++)
                        {
                            string joinSQL = string.Empty;

                            RelationCollection rcs2 = relationCollection.Get(tns[i], tns[j]);

                            foreach (Relation rc in rcs2)
                            {
                                joinSQL += joinSQL.Length > 0 ? " AND " : "";
                                joinSQL += rc.JoinSQL;
                            }

                            if (joinSQL.Length > 0)
                            {
                                // A join whose text already appears in conditions is not added a
                                // second time.
                                if (conditions.IndexOf(joinSQL) == -1)
                                {
                                    conditions += conditions.Length <= 0 ? "WHERE " : " AND ";
                                    conditions += joinSQL;
                                }
                            }
                        }
                    }

                    // At this point conditions holds only join text, because search conditions are
                    // appended afterwards, so empty means no pair of tables had a stored relation.
                    if (conditions.Length <= 0)
                        throw new ServiceException(string.Format("Please specify the relation with tables: <{0}> first.", tables));
                }
                #endregion

                // Search conditions follow the joins and are combined with AND; a search column
                // whose GenSQL is empty is skipped.
                foreach (ReportColumnDefinition src in srcs)
                {
                    string condition = src.GenSQL();

                    if (condition.Length <= 0)
                        continue;

                    conditions += conditions.Length <= 0 ? "WHERE " : " AND ";
                    conditions += condition;
                }

                if (orderBy.Trim().Length > 0)
                    orderBy = string.Format("ORDER BY {0}", orderBy);

                // Empty parts leave their spaces in place, so a query with one column, one table
                // and nothing else ends "FROM Orders" followed by three spaces.
                string sql = string.Format("SELECT {0} FROM {1} {2} {3} {4}", cols, tables, conditions, groupBy, orderBy);

                return sql;
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        /// <summary>
        /// Builds the report query that is run. It follows the same steps as GetSQL, with these
        /// differences. Table names are bracketed and aliases unquoted. User-defined picker columns
        /// map stored values to labels. COUNTDISTINCT and AVG get their own forms. Search
        /// conditions come before the joins, and dependent tables are added to FROM.
        /// </summary>
        public static string Get(ReportColumnDefinitionCollection rcs, ReportColumnDefinitionCollection srcs)
        {
            try
            {
                bool hasAggregate = false;
                System.Collections.Hashtable tnHt = new System.Collections.Hashtable();
                string cols = string.Empty;
                string tables = string.Empty;
                string groupBy = string.Empty;
                string conditions = string.Empty;
                string orderBy = string.Empty;
                string dataBaseName = System.Configuration.ConfigurationSettings.AppSettings["dataBaseType"];

                foreach (ReportColumnDefinition rc in rcs)
                {
                    if (rc.ColumnVisible)
                    {
                        #region Retreive Columns and Aggregate

                        cols += cols.Length > 0 ? ", " : "";
                        int len_col = 0;
                        string str_col = string.Empty;
                        // An aggregated or year/month column is ordered by its alias, as it is grouped.
                        string orderCol = rc.ColumnCode;
                        string str_last_col = string.Empty;
                        string[] splitString = rc.ColumnName.Split(new char[] { '+', '-', '*', '/' });
                        // A user-defined picker keeps its choices in UserData as name=value
                        // entries separated by ';', and the column is shown as the name that
                        // matches each stored value.
                        if (rc.IsThisPicker && (rc.PickerType == PickerTypeEnum.UserDefined))
                        {

                            string[] srcPickerValue = rc.UserData.Split(new char[] { ';' });
                            // For recognizing the database type

                            string connString = "reportConnectionHandler";

                            // The dialect comes from the fourth '~'-separated field of the
                            // reportConnectionHandler setting, matched upper-cased by name prefix
                            // or by a leading digit 1 to 4. With fewer than four fields or no
                            // match it stays SQLServer. This is a different setting from
                            // dataBaseType.
                            SQLSyntax syntax = SQLSyntax.SQLServer;
                            string[] values;
                            // General connection string "anyname~Provider~Catalog~Access~~~~~Data Source~~~Sql Server~~" If DataBase is SQLServer
                            values = Utility.ConfigUtility.GetAppSettings(connString).Split(new char[] { '~' });

                            if (values.Length >= 4)
                            {
                                if (values[3].ToUpper().StartsWith("ACCESS") || values[3].ToUpper().StartsWith("1"))
                                    syntax = SQLSyntax.Access;
                                else if (values[3].ToUpper().StartsWith("SQL") || values[3].ToUpper().StartsWith("2"))
                                    syntax = SQLSyntax.SQLServer;
                                else if (values[3].ToUpper().StartsWith("ORACLE") || values[3].ToUpper().StartsWith("3"))
                                    syntax = SQLSyntax.Oracle;
                                else if (values[3].ToUpper().StartsWith("INFORMIX") || values[3].ToUpper().StartsWith("4"))
                                    syntax = SQLSyntax.Informix;
                            }

                            string columnName = "";
                            // For TableName Orders, ColumnName Status and UserData
                            // "Open=1;Closed=2" this gives CASE Orders.Status WHEN 1 THEN 'Open'
                            // WHEN 2 THEN 'Closed' End. Values are inserted unquoted, and single
                            // quotes in names are doubled.
                            if (syntax == SQLSyntax.SQLServer)
                            {
                                columnName = "CASE " + rc.TableName + "." + rc.ColumnName;
                                foreach (string value in srcPickerValue)
                                {
                                    string[] nameAndValue = value.Split(new char[] { '=' });


                                    // An entry without exactly one '=' is skipped, for example the
                                    // empty entry left by a trailing ';'.
                                    if ((nameAndValue == null) || (nameAndValue.Length != 2))
                                        continue;
                                    else
                                        columnName = columnName + " WHEN " + nameAndValue[1] + " THEN "  +"'" + nameAndValue[0].Replace("'", "''") +"'"; 
                                        
                                        
                                }
                                columnName = columnName + " End ";
                                str_col = columnName;
                            }
                            else
                            {
                                // Every syntax other than SQL Server uses decode, Access and
                                // Informix included. The same example builds decode(Orders.Status,
                                // 1,'Open', 2,'Closed', before the last comma is cut and the
                                // bracket is closed.
                                columnName = "decode(" + rc.TableName + "." + rc.ColumnName + ",";

                                foreach (string value in srcPickerValue)
                                {
                                    string[] nameAndValue = value.Split(new char[] { '=' });


                                    if ((nameAndValue == null) || (nameAndValue.Length != 2))
                                        continue;
                                    else
                                        columnName = columnName + " " + nameAndValue[1]+ ",'" + nameAndValue[0].Replace("'", "''")+"'," ;
                                }
                                // Remove the trailing comma
                                if (columnName.Length > 2)
                                {
                                    // The text always starts with "decode(", so the check always
                                    // passes. With no valid entries this cuts the comma after the
                                    // column, giving decode(Orders.Status).
                                    columnName = columnName.Substring(0, columnName.Length - 1);
                                }

                                columnName = columnName + ")";
                                str_col = columnName;
                            }



                        }
                        else
                        {
                            // Same operand split as in GetSQL, but operands without an opening
                            // parenthesis get a bracketed table name, as in [Orders].Qty; text
                            // after '(' gets the plain name.
                            foreach (string spstr in splitString)
                            {
                                len_col = len_col + spstr.Length;
                                str_last_col = string.Empty;
                                if (((len_col + 1) < rc.ColumnName.Length))
                                    str_last_col = Global.Mid(rc.ColumnName, len_col++, 1);
                                if ((spstr.IndexOf("(", 0) != -1))
                                {
                                    string str_assembly = spstr.Replace("(", string.Format("({0}.", rc.TableName).Trim());
                                    str_col = str_col + string.Format("{0}{1}", str_assembly, str_last_col);
                                }
                                else
                                {

                                    if (spstr.IndexOf(")", 0) != -1)
                                        str_col = str_col + string.Format("{0}.{1}{2}", "[" + rc.TableName.Trim() + "]", spstr.Trim(), str_last_col);
                                    else
                                        str_col = str_col + string.Format("{0}.{1}{2}", "[" + rc.TableName + "]", spstr.Trim(), str_last_col);
                                }

                            }
                        }
                        if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("YEAREXPRESSION") > -1)
                        {
                            if (dataBaseName == "Oracle")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("TO_CHAR({0},'yyyy')", str_col)), rc.ColumnCode);
                            else if (dataBaseName == "SQL")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("Year({0})", str_col)), rc.ColumnCode);
                        }
                        else if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("MONTHEXPRESSION") > -1)
                        {
                            if (dataBaseName == "Oracle")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("TO_CHAR({0},'MON yyyy')", str_col)), rc.ColumnCode);
                            else if (dataBaseName == "SQL")
                                cols += string.Format("{0} as {1} ", GroupedBy(ref groupBy, string.Format("substring(convert(varchar(20),{0},107),1,3)", str_col)), rc.ColumnCode);
                        }
                        else if (rc.Aggregate.Trim().Length > 0 && rc.Aggregate.Trim().IndexOf("None") == -1)
                        {
                            hasAggregate = true;
                            // COUNTDISTINCT is matched without regard to case and becomes
                            // count(distinct [Orders].Id) as Code. Any aggregate containing AVG is
                            // rounded to 4 places, as in Round(AVG([Orders].Price), 4) AS
                            // AvgPrice.
                            if (rc.Aggregate.ToUpper().Trim() == "COUNTDISTINCT")
                                cols += string.Format("count(distinct {0}) as {1} ", str_col, rc.ColumnCode);
                            else
                                if (rc.Aggregate.ToUpper().Trim().IndexOf("AVG") == -1)
                                    cols += string.Format("{0}({1}) AS {2}", rc.Aggregate, str_col, rc.ColumnCode);
                                else
                                    cols += string.Format("Round({0}({1}), 4) AS {2}", rc.Aggregate, str_col, rc.ColumnCode);
                        }
                        else
                        {
                            cols += string.Format("{0} AS {1}",str_col, rc.ColumnCode);
                            orderCol = str_col;
                            groupBy += groupBy.Length > 0 ? ", " : "";
                            groupBy += string.Format("{0}", str_col);
                        }

                        #endregion

                        #region Retreive OrderBy
                        if (rc.ColumnOrderBy != OrderByEnum.None)
                        {
                            orderBy += orderBy.Length > 0 ? ", " : "";

                            if (rc.ColumnOrderBy == OrderByEnum.Ascending)
                                orderBy += string.Format("{0} ASC", orderCol);
                            else if (rc.ColumnOrderBy == OrderByEnum.Descending)
                                orderBy += string.Format("{0} DESC", orderCol);

                        }

                        #endregion
                    }

                    if (!tnHt.ContainsKey(rc.TableName))
                        tnHt.Add(rc.TableName, rc.TableName);
                }

                if (hasAggregate)
                    groupBy = string.Format("GROUP BY {0}", groupBy);
                else
                    groupBy = string.Empty;



                #region Retreive Conditions

                // Search conditions come first here, and their tables join tnHt, so a table that
                // is only searched on is still in FROM; a search column whose GenSQL is empty adds
                // no table.
                foreach (ReportColumnDefinition src in srcs)
                {
                    string condition = src.GenSQL();

                    if (condition.Length <= 0)
                        continue;

                    if (!tnHt.ContainsKey(src.TableName))
                        tnHt.Add(src.TableName, src.TableName);           

                    conditions += conditions.Length <= 0 ? "WHERE " : " AND ";
                    conditions += condition;
                }
                #endregion

                #region Retreive Tables and their relations

                string[] tns = new string[tnHt.Count];

                tnHt.Keys.CopyTo(tns, 0);

                //Fill the remaining tables that are in-between the joins

                string[] psTable = DependencyCollection.GetDependentTables(tns);

                // A null result adds nothing, and tables already listed are not added twice.
                if (psTable != null)
                {
                    for (int i = 0; i < psTable.Length; i++)
                    {
                        if (!tnHt.ContainsKey(psTable[i]))
                            tnHt.Add(psTable[i], psTable[i]);
                    }

                }

                tns = new string[tnHt.Count];

                tnHt.Keys.CopyTo(tns, 0);

                // Tables are bracketed and comma-joined, for example [Orders],[Customers], again
                // in the Hashtable's key order.
                tables = "[" + string.Join("],[", tns, 0, tns.Length).Trim() + "]";
                tables = tables != "" ? "" + tables + "" : tables;
                if (tns.Length > 1)
                {
                    RelationCollection relationCollection = RelationCollection.Get();
                    // conditions may already hold search text, so this flag, not an empty check,
                    // records whether any pair of tables had a relation; if none had one the
                    // method throws.
                    bool related = false;

                    for (int i = 0; i < tns.Length; i++)
                    {
                        for (int j = i + 1; j < tns.Length; j++)
                        {
                            string joinSQL = string.Empty;

                            RelationCollection rcs2 = relationCollection.Get(tns[i], tns[j]);

                            foreach (Relation rc in rcs2)
                            {
                                joinSQL += joinSQL.Length > 0 ? " AND " : "";
                                joinSQL += rc.JoinSQL;
                            }

                            if (joinSQL.Length > 0)
                            {
                                related = true;
                                if (conditions.IndexOf(joinSQL) == -1)
                                {
                                    conditions += conditions.Length <= 0 ? "WHERE " : " AND ";
                                    conditions += joinSQL;
                                }
                            }
                        }
                    }

                    if (!related)
                        throw new ServiceException(string.Format("Please specify the relation with tables: <{0}> first.", tables));
                }
                #endregion

                if (orderBy.Trim().Length > 0)
                    orderBy = string.Format("ORDER BY {0}", orderBy);

                string sql = string.Format("SELECT {0} FROM {1} {2} {3} {4}", cols, tables, conditions, groupBy, orderBy);

                return sql;
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        /// <summary>
        /// Sends the given SQL text as-is to the search service and returns its DataTable, for
        /// example the string built by the two-collection Get.
        /// </summary>
        public static DataTable Get(string sql)
        {
            return Service.Get(sql);
        }

        public static string GetSearchString(ReportColumnDefinitionCollection srcs)
        {
            // Delegates to the collection's own GetSearchString, passing the same collection as
            // its argument.
            return srcs.GetSearchString(srcs);
        }

        /// <summary>
        /// Adds a year or month expression to the GROUP BY list, which a grouped query needs for
        /// every column that is not aggregated, and returns the expression.
        /// </summary>
        private static string GroupedBy(ref string groupBy, string expression)
        {
            // With groupBy "Orders.Region" and expression Year(Orders.Date), groupBy becomes
            // "Orders.Region, Year(Orders.Date)" and Year(Orders.Date) is returned for the select
            // list.
            groupBy += (groupBy.Length > 0 ? ", " : "") + expression;
            return expression;
        }

        #endregion
    }

    #endregion
}
