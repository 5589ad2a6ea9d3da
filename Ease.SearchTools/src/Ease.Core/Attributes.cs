using System;

namespace Ease.Core.Framework
{
    /// <summary>
    /// The table a business object is saved in, and its key columns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class DBTableAttribute : Attribute
    {
        private readonly string _tableName;
        private readonly string[] _keys;

        public DBTableAttribute(string tableName, params string[] keys)
        {
            _tableName = tableName;
            _keys = keys;
        }

        public string TableName
        {
            get { return _tableName; }
        }

        public string[] Keys
        {
            get { return _keys; }
        }
    }

    /// <summary>
    /// The column a property is saved in; only properties marked as stored are saved and loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DBFieldAttribute : Attribute
    {
        private readonly string _columnName;
        private readonly bool _stored;

        public DBFieldAttribute(string columnName, bool stored)
        {
            _columnName = columnName;
            _stored = stored;
        }

        public string ColumnName
        {
            get { return _columnName; }
        }

        public bool Stored
        {
            get { return _stored; }
        }
    }

    /// <summary>
    /// A failure of a service, carrying the failure under it.
    /// </summary>
    [Serializable]
    public class ServiceException : Exception
    {
        public ServiceException(string message)
            : base(message)
        {
        }

        public ServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
