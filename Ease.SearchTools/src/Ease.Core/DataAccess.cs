using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Ease.Core.DataAccess
{
    /// <summary>
    /// Connections to the report database, described by the application setting
    /// reportConnectionHandler: fields separated by '~', where field 1 is the provider, 2 the
    /// catalog (database), 3 the database kind, 4 the user, 5 the password, 8 the data source
    /// (host) and 9 the port. The server is MariaDB; every connection runs in its MSSQL mode,
    /// which reads the SQL Server syntax the reports are built in.
    /// </summary>
    public static class DBConnection
    {
        public const string ConnectionKey = "reportConnectionHandler";

        internal static string ConnectionString
        {
            get
            {
                string[] values = Utility.ConfigUtility.GetAppSettings(ConnectionKey).Split('~');
                if (values.Length < 10)
                    throw new InvalidOperationException("The application setting " + ConnectionKey + " does not describe a connection.");
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
                builder.Database = values[2];
                builder.UserID = values[4];
                builder.Password = values[5];
                builder.Server = values[8];
                if (values[9].Length > 0)
                    builder.Port = uint.Parse(values[9]);
                return builder.ConnectionString;
            }
        }

        public static DbConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(ConnectionString);
            connection.Open();
            using (MySqlCommand command = new MySqlCommand("SET sql_mode='MSSQL'", connection))
                command.ExecuteNonQuery();
            return connection;
        }
    }

    /// <summary>
    /// Runs SQL on the report database. Values go in as the parameters @p0, @p1, … in order.
    /// </summary>
    public static class DataAccessHelper
    {
        public static DataTable GetDataTable(string sql, params object[] values)
        {
            using (DbConnection connection = DBConnection.Open())
            using (DbCommand command = CreateCommand(connection, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (DbConnection connection = DBConnection.Open())
            using (DbCommand command = CreateCommand(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        public static object ExecuteScalar(string sql, params object[] values)
        {
            using (DbConnection connection = DBConnection.Open())
            using (DbCommand command = CreateCommand(connection, sql, values))
                return command.ExecuteScalar();
        }

        internal static DbCommand CreateCommand(DbConnection connection, string sql, object[] values)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
