using System;
using System.Collections.Generic;
using System.Reflection;

namespace Seagull.Librarian.Core.DataAccess
{
	/// <summary>
	/// Tracks parent rows that may be left unreferenced after deletes and removes them on Cleanup.
	/// </summary>
	internal class EntityJanitor
	{
		private VaultConnection _cn;
		private bool _performCleanup;
		private Dictionary<Type, Dictionary<int, object>> _possibleOrphansByTable = new Dictionary<Type, Dictionary<int, object>>();

		/// <summary>
		/// Shared across instances and built once on first use.
		/// </summary>
		private static Dictionary<Type, List<PropertyInfo>> _foreignKeysByPrimaryKeyTable = null;
		/// <summary>
		/// Static, so a purge in progress suppresses orphan tracking for every janitor.
		/// </summary>
		private static bool _purging = false;

		private static Type[] _typesByDependency;

		public static Type[] TypesByDependency
		{
			get
			{
				if (_typesByDependency == null)
				{
					_typesByDependency = GetTypesByDependency();
				}

				return _typesByDependency;
			}
		}

		public EntityJanitor(VaultConnection cn)
		{
			_cn = cn;
		}

		/// <summary>
		/// Only types registered here are ever checked for orphans; registering again discards ids
		/// already collected.
		/// </summary>
		public void RegisterForCleanup(Type entityType)
		{
			_possibleOrphansByTable[entityType] = new Dictionary<int, object>();
		}

		public void RegisterDeleted(VaultEntity entity)
		{
			// A purge deletes everything, so collecting orphans would only be wasted work.
			if (_purging )
			{
				// We don't need to track the orphans when we're purging the database
				// so we shortcircuit the extra processing and bail here
				return;
			}

			Dictionary<int, object> orphans;

			// A row being deleted cannot also be an orphan to delete later.
			if (_possibleOrphansByTable.ContainsKey(entity.GetType()) )
			{
				// Remove myself from the possible orphan list
				orphans = _possibleOrphansByTable[entity.GetType()];
				if ( orphans.ContainsKey(entity.ID) )
				{
					orphans.Remove(entity.ID);
				}
			}

			// Register possible orphans
			foreach (PropertyInfo foreignKeyInfo in entity.ForeignKeys.Keys)
			{
				// Each foreign key points at the entity type it refers to.
				Type primaryKeyType = entity.ForeignKeys[foreignKeyInfo];

				// Skip self-tables (probably be dependency tables)
				if (primaryKeyType == entity.GetType()) continue;

				// Only process if we have registered for cleanup for a table
				if (_possibleOrphansByTable.ContainsKey(primaryKeyType))
				{
					// After we notice that we might have possible orphans, we need to make sure we run cleanup
					_performCleanup = true;

					// Grab the orphan id
					object orphanID = foreignKeyInfo.GetValue(entity, null);

					// Can't do anything with no id or a default id
					if (orphanID != null && (int)orphanID != int.MinValue)
					{
						orphans = _possibleOrphansByTable[primaryKeyType];
						// The dictionary is used as a set of ids, so the same parent is only
						// queued once.
						orphans[(int)orphanID] = null;
					}
				}
			}
		}

		public void Cleanup()
		{
			// Only perform cleanup if we have been notified that cleanup is needed
			if (!_performCleanup) { return; }

			// Registered types are visited in dictionary order, not dependency order.
			foreach (Type primaryKeyEntityType in _possibleOrphansByTable.Keys)
			{
				List<PropertyInfo> foreignKeyPropertyList = GetForeignKeys(primaryKeyEntityType);
				Dictionary<int, object> possibleOrphans = _possibleOrphansByTable[primaryKeyEntityType];

				// Cache off orphans to be deleted
				List<int> orphansToBeDeleted = new List<int>();

				// Check to detect orphans
				foreach (int id in possibleOrphans.Keys)
				{
					// Assume we have an orphan, we can check for counter examples later
					bool isOrphan = true;

					// A parent stays alive if any single foreign key anywhere still refers to it.
					foreach (PropertyInfo foreignKeyPropInfo in foreignKeyPropertyList)
					{
						// Use reflection to create a test entity
						VaultEntity testEntity = Activator.CreateInstance(foreignKeyPropInfo.ReflectedType) as VaultEntity;

						// The test entity should have the same connection so it can resolve to the same transaction
						testEntity.Connection = _cn;

						foreignKeyPropInfo.SetValue(testEntity, id, null);

						// Only search based on the single property, exclude all others (so we can find possible orphans)
						testEntity.SelectedForWhere.Add(foreignKeyPropInfo);

						List<VaultEntity> entityList = _cn.FindAll(testEntity);

						// If there are any related entites, we don't have an orphan and we can move on to the next check
						if (entityList.Count > 0)
						{
							isOrphan = false;
							break;
						}
					}
					
					if (isOrphan)
					{
						orphansToBeDeleted.Add(id);
					}
				}

				// Delete the orphans
				if (orphansToBeDeleted.Count > 0)
				{
					VaultEntity deleteEntity = Activator.CreateInstance(primaryKeyEntityType) as VaultEntity;

					foreach (int id in orphansToBeDeleted)
					{
						if (deleteEntity != null)
						{
							deleteEntity.ID = id;
							// Adds the primary key to the filter on the reused instance for each
							// id, so the delete matches by key only.
							deleteEntity.SelectedForWhere.Add(deleteEntity.PrimaryKey);

							_cn.Delete(deleteEntity);
						}
					}
				}

				// Clear orphans (so if we call cleanup again it will be ignored)
				_possibleOrphansByTable[primaryKeyEntityType].Clear();
			}

			// No need to run cleanup again, after we just ran through it (until we learn that we may have orphans)
			_performCleanup = false;
		}

		/// <summary>
		/// Children are removed before the tables they reference, walking the dependency order
		/// backwards.
		/// </summary>
		public static void Purge(VaultConnection cn)
		{
			_purging = true;

			// We delete in inverse order of dependencies to honor referential integrity
			for (int i = (TypesByDependency.Length - 1); i >= 0; i--)
			{
				Type entityType = TypesByDependency[i];

				VaultEntity entity = Activator.CreateInstance(entityType) as VaultEntity;
				entity.Connection = cn;

				List<VaultEntity> list = cn.FindAll(entity);

				for (int j = (list.Count - 1); j >= 0; j--)
				{
					// Delete each row by its primary key only
					VaultEntity item = list[j];
					item.Delete(item.PrimaryKey.Name);
				}
			}

			// If a delete throws, this line is skipped and tracking stays disabled.
			_purging = false;
		}

        /// <summary>
        /// Stops at the first table that has any row.
        /// </summary>
        public static bool IsVaultEmpty(VaultConnection cn)
		{
            foreach (Type entityType in VaultEntity.EntityTypes)
            {
                VaultEntity entity = Activator.CreateInstance(entityType) as VaultEntity;
                entity.Connection = cn;

                List<VaultEntity> list = cn.FindAll(entity);

                if (list.Count != 0)
                {
                    return false;
                }
            }

            return true;
		}

		private List<PropertyInfo> GetForeignKeys(Type entityType)
		{
			if (_foreignKeysByPrimaryKeyTable == null)
			{
				InitializeForeignKeys();
			}

			return _foreignKeysByPrimaryKeyTable[entityType];
		}

		/// <summary>
		/// Builds, for every entity type, the list of foreign key properties elsewhere that point
		/// at it.
		/// </summary>
		private void InitializeForeignKeys()
		{
			_foreignKeysByPrimaryKeyTable = new Dictionary<Type, List<PropertyInfo>>();

			// Make sure all types have been initialized
			foreach (Type entityType in VaultEntity.EntityTypes)
			{
				VaultEntity.InitializeInfo(entityType);
			}

			// Populate the primary key table first so the code below can not worry about "key exists"
			foreach (Type primaryKeyEntityType in VaultEntity.InfoByEntity.Keys)
			{
				// Pre-creating every list lets the loop below add without checking for the key.
				_foreignKeysByPrimaryKeyTable[primaryKeyEntityType] = new List<PropertyInfo>();
			}

			foreach (VaultEntityInfo entityInfo in VaultEntity.InfoByEntity.Values)
			{
				foreach (PropertyInfo foreignKeyInfo in entityInfo.ForeignKeys.Keys)
				{
					Type primaryKeyEntityType = entityInfo.ForeignKeys[foreignKeyInfo];

					_foreignKeysByPrimaryKeyTable[primaryKeyEntityType].Add(foreignKeyInfo);
				}
			}
		}

        /// <summary>
        /// Orders types so that every referenced table comes before the tables that refer to it.
        /// </summary>
        private static Type[] GetTypesByDependency()
        {
            // Initialize Entity information
            foreach (Type entityType in VaultEntity.EntityTypes)
            {
                VaultEntity.InitializeInfo(entityType);
            }

            // Current working list of types
            List<Type> unsorted = new List<Type>();
            unsorted.AddRange(VaultEntity.EntityTypes);

            // Ordered list of types (by dependency)
            List<Type> sorted = new List<Type>();

            // Each pass removes at least the first unsorted type, so the loop ends.
            while (unsorted.Count > 0)
            {
                Type entityType = unsorted[0];

                SortDependencies(entityType, unsorted, sorted);
            }

            return sorted.ToArray();
        }

        private static void SortDependencies(Type entityType, List<Type> unsorted, List<Type> sorted)
        {
            VaultEntityInfo info = VaultEntity.InfoByEntity[entityType];

            // Add Primary Keys before adding current entityType
            foreach (PropertyInfo foreignKeyInfo in info.ForeignKeys.Keys)
            {
                // Skip non-int foreign keys because we really only care about
                // entity->entity dependencies
                if (foreignKeyInfo.PropertyType != typeof(Int32)) { continue; }

                Type primaryKeyType = info.ForeignKeys[foreignKeyInfo];

                // Skip if the we have processed the primary table or we are self-referential
                if (primaryKeyType == entityType || sorted.Contains(primaryKeyType)) { continue; }

                // Add primary keys tables first
                SortDependencies(primaryKeyType, unsorted, sorted);
            }

            // Since we have just added a new sorted type, remove from the unordered list
            unsorted.Remove(entityType);

            sorted.Add(entityType);
        }
	}
}
