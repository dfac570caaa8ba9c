/*
 * Reads an entity class's mapping attributes once, so later queries can look up its table, key and
 * columns without more reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Mapping of one entity class, read once from its attributes: table, primary key, foreign
    /// keys and the column properties by name.
    /// </summary>
    internal class VaultEntityInfo
    {
        private string _tableName;
        private PropertyInfo _primaryKey;
        private Dictionary<PropertyInfo, Type> _foreignKeys = new Dictionary<PropertyInfo, Type>();
        /// <summary>
        /// Case-insensitive, so Find("nodeid") and Find("NodeID") pick the same property.
        /// </summary>
        private Dictionary<string, PropertyInfo> _fieldInfoByName = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

        public VaultEntityInfo(Type entityType)
        {
            // A class without VaultTableAttribute gets null here and the next line throws, so
            // every mapped class needs the attribute.
            VaultTableAttribute table = (VaultTableAttribute)Attribute.GetCustomAttribute(entityType, typeof(VaultTableAttribute));
            _tableName = table.Name;

            // DeclaredOnly leaves out properties inherited from VaultEntity, such as Connection
            // and ID, so only the subclass's own properties count as columns.
            foreach (PropertyInfo p in entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                _fieldInfoByName[p.Name] = p;

                if (Attribute.IsDefined(p, typeof(VaultPrimaryKeyAttribute)))
                {
                    // If several properties carry the key attribute, the last one enumerated wins;
                    // with none, PrimaryKey stays null.
                    _primaryKey = p;
                }

                VaultForeignKeyAttribute fk = (VaultForeignKeyAttribute)Attribute.GetCustomAttribute(p, typeof(VaultForeignKeyAttribute));
                if (fk != null)
                {
                    // Maps the column to the entity class named by its attribute.
                    _foreignKeys[p] = fk.EntityType;
                }
            }
        }

        public string TableName
        {
            get { return _tableName; }
        }

        public PropertyInfo PrimaryKey
        {
            get { return _primaryKey; }
        }

        public Dictionary<PropertyInfo, Type> ForeignKeys
        {
            get { return _foreignKeys; }
        }

        public Dictionary<string, PropertyInfo> FieldInfoByName
        {
            get { return _fieldInfoByName; }
        }
    }
}
