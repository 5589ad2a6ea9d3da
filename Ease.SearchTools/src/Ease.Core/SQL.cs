namespace Ease.Core.DataAccess
{
    public enum SQLSyntax
    {
        Access,
        SQLServer,
        Oracle,
        Informix
    }
}

namespace Ease.Core.DataAccess.SQL
{
    public static class SQLParser
    {
        /// <summary>
        /// What joins the next condition to a clause: " WHERE " after an empty clause, else the
        /// clause and " AND ".
        /// </summary>
        public static string TagSQL(string sql)
        {
            return string.IsNullOrEmpty(sql) ? " WHERE " : sql + " AND ";
        }
    }
}
