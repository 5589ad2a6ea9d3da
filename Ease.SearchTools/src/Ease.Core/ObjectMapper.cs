using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Ease.Core.Framework;

namespace Ease.Core.DataAccess
{
    /// <summary>
    /// Saves, loads and deletes business objects in the table their DBTable attribute names:
    /// one column per stored DBField property. Enums go in as numbers, IDs as their text, and
    /// objects of other types as their XML. The key column is the first DBTable key unless a
    /// caller names another.
    /// </summary>
    public static class ObjectMapper
    {
        public static DBTableAttribute GetTable(Type type)
        {
            return (DBTableAttribute)Attribute.GetCustomAttribute(type, typeof(DBTableAttribute), true);
        }

        /// <summary>
        /// The stored DBField properties by column; a property redeclared with new in a subclass
        /// stands once, as the subclass declares it.
        /// </summary>
        private static List<KeyValuePair<string, PropertyInfo>> GetFields(Type type)
        {
            List<KeyValuePair<string, PropertyInfo>> fields = new List<KeyValuePair<string, PropertyInfo>>();
            HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    DBFieldAttribute field = (DBFieldAttribute)Attribute.GetCustomAttribute(property, typeof(DBFieldAttribute));
                    if (field != null && field.Stored && columns.Add(field.ColumnName))
                        fields.Add(new KeyValuePair<string, PropertyInfo>(field.ColumnName, property));
                }
            }
            return fields;
        }

        private static object ToDB(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is ID)
                return value.ToString();
            if (value is Enum)
                return Convert.ToInt32(value);
            if (value is string || value is decimal || value is DateTime || value.GetType().IsPrimitive)
                return value;
            StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
            new XmlSerializer(value.GetType()).Serialize(writer, value);
            return writer.ToString();
        }

        private static object FromDB(object value, Type type)
        {
            if (value == DBNull.Value)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(ID))
                return ID.FromString(value.ToString());
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(value));
            if (type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type.IsPrimitive)
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return new XmlSerializer(type).Deserialize(new StringReader(value.ToString()));
        }

        /// <summary>
        /// Inserts a new object, reading the generated key back into an unassigned ID, and
        /// updates any other by its key. A child row names its parent in parentColumn.
        /// </summary>
        public static void Save(BusinessObject item, string keyColumn = null, string parentColumn = null, object parentValue = null)
        {
            DBTableAttribute table = GetTable(item.GetType());
            keyColumn = keyColumn ?? table.Keys[0];
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            foreach (KeyValuePair<string, PropertyInfo> field in GetFields(item.GetType()))
            {
                columns.Add(field.Key);
                values.Add(ToDB(field.Value.GetValue(item, null)));
            }
            if (parentColumn != null)
            {
                columns.Add(parentColumn);
                values.Add(parentValue);
            }

            using (DbConnection connection = DBConnection.Open())
            {
                string sql;
                bool insert = item.ObjectState == ObjectState.New;
                if (insert)
                {
                    if (!item.ID.IsUnassigned && !columns.Exists(c => string.Equals(c, keyColumn, StringComparison.OrdinalIgnoreCase)))
                    {
                        columns.Add(keyColumn);
                        values.Add(item.ID.ToString());
                    }
                    string[] names = new string[columns.Count];
                    for (int i = 0; i < names.Length; i++)
                        names[i] = "@p" + i;
                    sql = "INSERT INTO [" + table.TableName + "] ([" + string.Join("], [", columns) + "]) VALUES (" + string.Join(", ", names) + ")";
                }
                else
                {
                    string[] sets = new string[columns.Count];
                    for (int i = 0; i < sets.Length; i++)
                        sets[i] = "[" + columns[i] + "] = @p" + i;
                    sql = "UPDATE [" + table.TableName + "] SET " + string.Join(", ", sets) + " WHERE [" + keyColumn + "] = @p" + columns.Count;
                    values.Add(item.ID.ToString());
                }
                using (DbCommand command = DataAccessHelper.CreateCommand(connection, sql, values.ToArray()))
                    command.ExecuteNonQuery();
                if (insert && item.ID.IsUnassigned)
                {
                    using (DbCommand command = DataAccessHelper.CreateCommand(connection, "SELECT LAST_INSERT_ID()", new object[0]))
                        item.SetID(ID.FromString(command.ExecuteScalar().ToString()));
                }
            }
            item.SetObjectState(ObjectState.Saved);
        }

        public static void Delete(Type type, ID id, string keyColumn = null)
        {
            DBTableAttribute table = GetTable(type);
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [" + table.TableName + "] WHERE [" + (keyColumn ?? table.Keys[0]) + "] = @p0", id.ToString());
        }

        /// <summary>
        /// The objects of the rows that the condition (a WHERE or ORDER BY clause, or nothing)
        /// selects, each with its ID from the key column and counted as saved.
        /// </summary>
        public static List<T> Load<T>(string condition, params object[] values) where T : BusinessObject
        {
            DBTableAttribute table = GetTable(typeof(T));
            List<T> items = new List<T>();
            foreach (DataRow row in DataAccessHelper.GetDataTable("SELECT * FROM [" + table.TableName + "] " + condition, values).Rows)
                items.Add((T)FromRow(typeof(T), row, table.Keys[0]));
            return items;
        }

        /// <summary>
        /// A new object of type from a row of its table. Its ID comes from the key column unless
        /// a property already gave it one (a report group's ID is its GroupID).
        /// </summary>
        public static BusinessObject FromRow(Type type, DataRow row, string keyColumn)
        {
            BusinessObject item = (BusinessObject)Activator.CreateInstance(type, true);
            Fill(item, row);
            if (item.ID.IsUnassigned)
                item.SetID(ID.FromString(row[keyColumn].ToString()));
            item.SetObjectState(ObjectState.Saved);
            return item;
        }

        /// <summary>
        /// The first object that the condition selects, or null.
        /// </summary>
        public static T LoadOne<T>(string condition, params object[] values) where T : BusinessObject
        {
            List<T> items = Load<T>(condition, values);
            return items.Count > 0 ? items[0] : null;
        }

        /// <summary>
        /// A new collection of type C holding the loaded objects, each added through the
        /// collection's own Add(T).
        /// </summary>
        public static C LoadCollection<C, T>(string condition, params object[] values) where C : new() where T : BusinessObject
        {
            return ToCollection<C, T>(Load<T>(condition, values));
        }

        public static C ToCollection<C, T>(IEnumerable<T> items) where C : new()
        {
            C collection = new C();
            MethodInfo add = typeof(C).GetMethod("Add", new Type[] { typeof(T) });
            foreach (T item in items)
                add.Invoke(collection, new object[] { item });
            return collection;
        }

        private static void Fill(BusinessObject item, DataRow row)
        {
            foreach (KeyValuePair<string, PropertyInfo> field in GetFields(item.GetType()))
            {
                if (field.Value.CanWrite && row.Table.Columns.Contains(field.Key))
                    field.Value.SetValue(item, FromDB(row[field.Key], field.Value.PropertyType), null);
            }
        }
    }
}
