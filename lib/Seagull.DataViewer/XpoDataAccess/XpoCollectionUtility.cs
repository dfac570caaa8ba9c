/*
 * Creates XPO collections and fetches objects through the shared XpoDatabaseConnection session.
 * XpoObjectCache keeps all objects of one class in memory, loads them on first use, and searches
 * them linearly by reflecting on a named property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace Seagull.XpoDataAccess
{
    /// <summary>Collections and single objects of the viewer's connection.</summary>
    public static class XpoCollectionUtility
    {
        public static XPCollection CreateCollection(Type type, CriteriaOperator criteria, bool connectedOnly)
        {
            // Gives null rather than a collection when there is no connection.
            if (!XpoDatabaseConnection.Instance.IsConnected)
                return null;
            return new XPCollection(XpoDatabaseConnection.Instance.Session, type, criteria);
        }

        public static XPServerCollectionSource CreateServerCollection(Type type, CriteriaOperator criteria)
        {
            return new XPServerCollectionSource(XpoDatabaseConnection.Instance.Session, type, criteria);
        }

        public static IList GetIList(XPServerCollectionSource source)
        {
            return source.GetList();
        }

        public static T GetObjectByKey<T>(object key) where T : class
        {
            return XpoDatabaseConnection.Instance.Session.GetObjectByKey<T>(key);
        }
    }

    /// <summary>The objects of one persistent class, loaded once and looked up by a property.</summary>
    public class XpoObjectCache<TKey, T> where T : class
    {
        private List<T> _items;

        private List<T> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new List<T>();
                    // A null criteria loads every object. When disconnected the cache stays empty,
                    // and that empty list is kept until Refresh.
                    XPCollection all = XpoCollectionUtility.CreateCollection(typeof(T), null, true);
                    if (all != null)
                        foreach (T item in all)
                            _items.Add(item);
                }
                return _items;
            }
        }

        /// <summary>
        /// Dropping the list makes the next lookup reload all objects from the database.
        /// </summary>
        public void Refresh() { _items = null; }

        /// <summary>The cached object whose property equals the sample's, by the comparison given.</summary>
        public T LookupBySecondaryKey<TValue>(T sample, string property, Func<TValue, TValue, bool> equals)
        {
            System.Reflection.PropertyInfo info = typeof(T).GetProperty(property);
            TValue wanted = (TValue)info.GetValue(sample, null);
            // The first item for which equals(item's value, sample's value) is true wins, and null
            // comes back when none matches.
            return Items.Find(item => equals((TValue)info.GetValue(item, null), wanted));
        }
    }
}
