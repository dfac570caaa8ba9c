// Stand-in for the control suite's object-relational mapper: persistent classes loaded through ADO.NET (any DbProviderFactory) with criteria strings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo
{
    /// <summary>Names the table (on a class) or the column (on a property) that it maps to.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class PersistentAttribute : Attribute
    {
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute { }

    /// <summary>A database connection: the provider's factory and its connection string.</summary>
    public class Session : IDisposable
    {
        public Session(DbProviderFactory factory, string connectionString)
        {
            Factory = factory;
            ConnectionString = connectionString;
        }

        public DbProviderFactory Factory { get; private set; }
        public string ConnectionString { get; private set; }

        public DbConnection Open()
        {
            DbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            connection.Open();
            return connection;
        }

        public void Dispose() { }

        internal static string TableOf(Type type)
        {
            PersistentAttribute table = (PersistentAttribute)Attribute.GetCustomAttribute(type, typeof(PersistentAttribute));
            return table != null ? table.MapTo : type.Name;
        }

        /// <summary>
        /// The SQL of a property path: a column, or for Reference.Property (the referenced
        /// object's property) the key column itself or a subquery on the referenced table.
        /// </summary>
        internal static string ColumnPath(Type type, string path)
        {
            string[] parts = path.Split('.');
            string sql = "`" + ColumnOf(type, parts[0]) + "`";
            Type current = type;
            for (int i = 1; i < parts.Length; i++)
            {
                PropertyInfo reference = current.GetProperty(parts[i - 1]);
                if (reference == null || !typeof(XPBaseObject).IsAssignableFrom(reference.PropertyType))
                    break;
                current = reference.PropertyType;
                if (parts[i] == KeyOf(current))
                    continue;
                sql = "(SELECT r.`" + ColumnOf(current, parts[i]) + "` FROM `" + TableOf(current) + "` r WHERE r.`" + ColumnOf(current, KeyOf(current)) + "` = " + sql + ")";
            }
            return sql;
        }

        internal static string ColumnOf(Type type, string property)
        {
            PropertyInfo info = type.GetProperty(property);
            PersistentAttribute column = info == null ? null : (PersistentAttribute)Attribute.GetCustomAttribute(info, typeof(PersistentAttribute));
            return column != null ? column.MapTo : property;
        }

        /// <summary>Loads the objects of the type that match the criteria, in key order.</summary>
        public List<object> Load(Type type, CriteriaOperator criteria, string sorting, int top)
        {
            List<object> result = new List<object>();
            using (DbConnection connection = Open())
            using (DbCommand command = connection.CreateCommand())
            {
                List<object> parameters = new List<object>();
                string where = criteria == null ? null : criteria.ToSql(p => ColumnPath(type, p), parameters);
                command.CommandText = "SELECT * FROM `" + TableOf(type) + "`" + (where == null ? "" : " WHERE " + where)
                    + (string.IsNullOrEmpty(sorting) ? "" : " ORDER BY `" + ColumnOf(type, sorting.Split(' ')[0]) + "`" + (sorting.EndsWith(" DESC") ? " DESC" : ""))
                    + (top > 0 ? " LIMIT " + top : "");
                for (int i = 0; i < parameters.Count; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = parameters[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                List<object[]> rows = new List<object[]>();
                Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                using (DbDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        columns[reader.GetName(i)] = i;
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(values);
                    }
                }
                // This cache lasts for one Load call only. Each call builds new objects, and one
                // key shares an instance only within that call, whereas the suite's session keeps
                // an identity map so that a key gives the same object for the whole session. Each
                // reference key not yet cached costs one more query through GetObjectByKey.
                Dictionary<string, object> references = new Dictionary<string, object>();
                {
                    foreach (object[] row in rows)
                    {
                        object item = Activator.CreateInstance(type, this);
                        foreach (PropertyInfo property in type.GetProperties())
                        {
                            int index;
                            if (!property.CanWrite || !columns.TryGetValue(ColumnOf(type, property.Name), out index) || row[index] is DBNull)
                                continue;
                            Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                            object value = row[index];
                            if (typeof(XPBaseObject).IsAssignableFrom(target))
                            {
                                // A reference column holds the key of the referenced object.
                                string cacheKey = target.FullName + ":" + value;
                                object referenced;
                                if (!references.TryGetValue(cacheKey, out referenced))
                                    references[cacheKey] = referenced = GetObjectByKey(target, value);
                                property.SetValue(item, referenced, null);
                                continue;
                            }
                            property.SetValue(item, target.IsEnum ? Enum.ToObject(target, Convert.ToInt32(value)) : target.IsInstanceOfType(value) ? value : target == typeof(string) ? Convert.ToString(value) : Convert.ChangeType(value, target), null);
                        }
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        public T GetObjectByKey<T>(object key) where T : class
        {
            return (T)GetObjectByKey(typeof(T), key);
        }

        public object GetObjectByKey(Type type, object key)
        {
            List<object> found = Load(type, CriteriaOperator.Parse("[" + KeyOf(type) + "] = ?", key), null, 1);
            return found.Count == 0 ? null : found[0];
        }

        internal static string KeyOf(Type type)
        {
            PropertyInfo key = Array.Find(type.GetProperties(), p => Attribute.IsDefined(p, typeof(KeyAttribute)));
            return key == null ? null : key.Name;
        }
    }

    /// <summary>Base of the persistent classes: knows the session it was loaded from.</summary>
    public class XPBaseObject
    {
        public XPBaseObject() { }
        public XPBaseObject(Session session) { Session = session; }
        [Browsable(false)]
        public Session Session { get; private set; }
    }

    public class XPLiteObject : XPBaseObject
    {
        public XPLiteObject() { }
        public XPLiteObject(Session session) : base(session) { }
    }

    /// <summary>The objects of one persistent class that match a criteria, loaded when first read.</summary>
    public class XPCollection : IList, ITypedList
    {
        private List<object> _items;

        public XPCollection(Session session, Type objectType) : this(session, objectType, null) { }

        public XPCollection(Session session, Type objectType, CriteriaOperator criteria)
        {
            Session = session;
            ObjectType = objectType;
            Criteria = criteria;
        }

        public Session Session { get; set; }
        public Type ObjectType { get; private set; }
        public int TopReturnedObjects { get; set; }
        public string Sorting { get; set; }
        public bool IsLoaded { get { return _items != null; } }

        private CriteriaOperator _criteria;
        public CriteriaOperator Criteria { get { return _criteria; } set { _criteria = value; _items = null; } }

        private List<object> Items { get { if (_items == null) Load(); return _items; } }

        public void Load() { _items = Session.Load(ObjectType, _criteria, Sorting, TopReturnedObjects); }
        public void Reload() { Load(); }

        public int Count { get { return Items.Count; } }
        public object this[int index] { get { return Items[index]; } set { throw new NotSupportedException(); } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public int IndexOf(object value) { return Items.IndexOf(value); }
        public bool Contains(object value) { return Items.Contains(value); }
        public void CopyTo(Array array, int index) { ((IList)Items).CopyTo(array, index); }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return false; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public int Add(object value) { Items.Add(value); return Items.Count - 1; }
        public void Clear() { Items.Clear(); }
        public void Insert(int index, object value) { Items.Insert(index, value); }
        public void Remove(object value) { Items.Remove(value); }
        public void RemoveAt(int index) { Items.RemoveAt(index); }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return TypeDescriptor.GetProperties(ObjectType); }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ObjectType.Name; }
    }

    public class XPCollection<T> : XPCollection, IEnumerable<T>
    {
        public XPCollection(Session session) : base(session, typeof(T)) { }
        public XPCollection(Session session, CriteriaOperator criteria) : base(session, typeof(T), criteria) { }
        public new T this[int index] { get { return (T)base[index]; } }
        public new IEnumerator<T> GetEnumerator() { foreach (object item in (IEnumerable)this) yield return (T)item; }
    }

    /// <summary>A grid data source that loads its rows in the background (here: as the server source does).</summary>
    public class XPInstantFeedbackSource : XPServerCollectionSource
    {
        /// <summary>
        /// Here rows load synchronously on the calling thread, while the suite's instant feedback
        /// source loads them on a background thread so the UI stays responsive.
        /// </summary>
        public XPInstantFeedbackSource(Session session, Type objectType, CriteriaOperator criteria) : base(session, objectType, criteria) { }
    }

    /// <summary>A grid data source over a persistent class that loads the rows matching its criteria.</summary>
    public class XPServerCollectionSource : IListSource
    {
        /// <summary>
        /// The suite's server-mode source fetches only the rows the grid shows, page by page, and
        /// sorts and filters on the server as the grid asks. This one hands the grid a plain
        /// collection that loads every matching row on the first read.
        /// </summary>
        private readonly XPCollection _collection;

        public XPServerCollectionSource(Session session, Type objectType) : this(session, objectType, null) { }

        public XPServerCollectionSource(Session session, Type objectType, CriteriaOperator criteria)
        {
            _collection = new XPCollection(session, objectType, criteria);
        }

        public CriteriaOperator FixedFilterCriteria { get { return _collection.Criteria; } set { _collection.Criteria = value; } }
        public string Sorting { get { return _collection.Sorting; } set { _collection.Sorting = value; } }
        public Type ObjectType { get { return _collection.ObjectType; } }
        public Session Session { get { return _collection.Session; } }
        public void Reload() { _collection.Reload(); }
        public bool ContainsListCollection { get { return false; } }
        public IList GetList() { return _collection; }
    }
}
