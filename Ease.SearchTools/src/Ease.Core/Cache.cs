using System;
using System.Collections;
using System.Text;

namespace Ease.Core.Framework
{
    /// <summary>
    /// An in-memory cache of weak references, one store per instance. An entry is found by its
    /// key and argument values, compared by value (IDs by their text, arrays item by item). A
    /// miss, or an entry whose object was collected, gives null.
    /// </summary>
    public class Cache
    {
        private readonly Hashtable _store = new Hashtable();

        /// <summary>
        /// The owner type only names whose cache this is; each instance keeps its own store.
        /// </summary>
        public Cache(Type ownerType)
        {
        }

        public object this[string key, params object[] args]
        {
            get
            {
                lock (_store)
                {
                    WeakReference reference = (WeakReference)_store[MakeKey(key, args)];
                    return reference == null ? null : reference.Target;
                }
            }
        }

        public void Add(object value, string key, params object[] args)
        {
            lock (_store)
            {
                _store[MakeKey(key, args)] = new WeakReference(value);
            }
        }

        private static string MakeKey(string key, object[] args)
        {
            StringBuilder sb = new StringBuilder(key);
            AppendValues(sb, args);
            return sb.ToString();
        }

        private static void AppendValues(StringBuilder sb, IEnumerable values)
        {
            sb.Append('(');
            foreach (object value in values)
            {
                if (value is Array)
                    AppendValues(sb, (Array)value);
                else if (value != null)
                    sb.Append(value.GetType().FullName).Append(':').Append(value.ToString().Replace("|", "||"));
                sb.Append('|');
            }
            sb.Append(')');
        }
    }
}
