/*
 * Maps table rows onto subclass instances by reflection. VaultEntityInfo is built once per type
 * and cached in a shared dictionary, and it supplies the table name, key and column properties.
 * Find, Delete and FindAll first add the named fields to SelectedForWhere, then hand the entity to
 * its VaultConnection. GenericEntity adds typed creation and lookup by key. Connection must be set
 * before any query call. The selection only grows, so fields named in one call stay in the filter
 * for later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Base of the table classes: one instance is one row. Find, FindAll and Delete match on the
    /// properties in SelectedForWhere; Save inserts a row without identity and updates one with.
    /// </summary>
    internal abstract class VaultEntity
    {
        private static readonly Type[] _entityTypes = new Type[] {
            typeof(FileStateEntity), typeof(ActionEntity), typeof(ClientEntity), typeof(UserEntity),
            typeof(FileNodeEntity), typeof(ItemBlobEntity), typeof(ItemPreviewEntity), typeof(ItemEntity),
            typeof(ItemRevisionEntity), typeof(ItemTransactionEntity) };

        /// <summary>
        /// Filled only through InitializeInfo, which locks it while checking and adding; entries
        /// are never removed.
        /// </summary>
        private static Dictionary<Type, VaultEntityInfo> _infoByEntity = new Dictionary<Type, VaultEntityInfo>();

        private VaultConnection _connection;
        /// <summary>
        /// Kept across calls on the same instance, so it is the union of every field list passed to
        /// Find, Delete and FindAll so far.
        /// </summary>
        private List<PropertyInfo> _selectedForWhere = new List<PropertyInfo>();

        public static Type[] EntityTypes
        {
            get { return _entityTypes; }
        }

        public static Dictionary<Type, VaultEntityInfo> InfoByEntity
        {
            get { return _infoByEntity; }
        }

        public static VaultEntityInfo InitializeInfo(Type entityType)
        {
            // The lock makes the check-then-add atomic, so two threads asking for the same type
            // end up sharing one stored VaultEntityInfo.
            lock (_infoByEntity)
            {
                VaultEntityInfo info;
                if (!_infoByEntity.TryGetValue(entityType, out info))
                {
                    info = new VaultEntityInfo(entityType);
                    _infoByEntity[entityType] = info;
                }
                return info;
            }
        }

        public VaultConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public List<PropertyInfo> SelectedForWhere
        {
            get { return _selectedForWhere; }
        }

        public VaultEntityInfo Info
        {
            get { return InitializeInfo(GetType()); }
        }

        public string TableName
        {
            get { return Info.TableName; }
        }

        public PropertyInfo PrimaryKey
        {
            get { return Info.PrimaryKey; }
        }

        public Dictionary<PropertyInfo, Type> ForeignKeys
        {
            get { return Info.ForeignKeys; }
        }

        public Dictionary<string, PropertyInfo> FieldInfoByName
        {
            get { return Info.FieldInfoByName; }
        }

        public int ID
        {
            // Reads the key property by reflection and unboxes it as int, so the key column must
            // be an int property.
            get { return (int)PrimaryKey.GetValue(this, null); }
            set { PrimaryKey.SetValue(this, value, null); }
        }

        /// <summary>
        /// Fills this entity from the first row matching the named fields; returns its identity,
        /// or DbSupport.IdentityNone when no row matches.
        /// </summary>
        public int Find(params string[] fields)
        {
            Select(fields);

            // The connection filters on SelectedForWhere, using this instance's current values for
            // those properties.
            List<VaultEntity> list = _connection.FindAll(this);

            if (list.Count == 0)
            {
                return DbSupport.IdentityNone;
            }

            // Copies every declared column of the first match into this instance, the key
            // included, so ID below returns the found row's identity; further matches are ignored.
            foreach (PropertyInfo p in FieldInfoByName.Values)
            {
                p.SetValue(this, p.GetValue(list[0], null), null);
            }

            return ID;
        }

        public int Save()
        {
            return _connection.Save(this);
        }

        public int Delete(params string[] fields)
        {
            Select(fields);

            return _connection.Delete(this);
        }

        protected void Select(string[] fields)
        {
            foreach (string field in fields)
            {
                // The lookup ignores case; an unknown name throws KeyNotFoundException.
                PropertyInfo p = FieldInfoByName[field];

                // Skipping duplicates keeps each column once in the filter even when a later call
                // names it again.
                if (!_selectedForWhere.Contains(p))
                {
                    _selectedForWhere.Add(p);
                }
            }
        }
    }

    internal abstract class GenericEntity<T> : VaultEntity where T : GenericEntity<T>, new()
    {
        /// <summary>
        /// The new() constraint lets the type be built without reflection; the connection is
        /// attached before any query method can run.
        /// </summary>
        public static T Create(VaultConnection cn)
        {
            T entity = new T();
            entity.Connection = cn;
            return entity;
        }

        public static T FindByID(VaultConnection cn, int id)
        {
            T entity = Create(cn);
            // Setting ID first puts the key value in place, so the key-only filter matches exactly
            // that row.
            entity.ID = id;

            if (entity.Find(entity.PrimaryKey.Name) == DbSupport.IdentityNone)
            {
                return null;
            }

            return entity;
        }

        public List<T> FindAll(params string[] fields)
        {
            Select(fields);

            // Results come back typed as VaultEntity and are cast to T, so each one must be an
            // instance of this entity's class.
            return Connection.FindAll(this).ConvertAll(delegate(VaultEntity e) { return (T)e; });
        }
    }
}
