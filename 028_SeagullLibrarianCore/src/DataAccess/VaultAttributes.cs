using System;

namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Names the table an entity class maps to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class VaultTableAttribute : Attribute
    {
        private string _name;

        public VaultTableAttribute(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }
    }

    /// <summary>
    /// Marks the identity column of an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class VaultPrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a column that holds the primary key of another entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class VaultForeignKeyAttribute : Attribute
    {
        private Type _entityType;

        public VaultForeignKeyAttribute(Type entityType)
        {
            _entityType = entityType;
        }

        public Type EntityType
        {
            get { return _entityType; }
        }
    }
}
