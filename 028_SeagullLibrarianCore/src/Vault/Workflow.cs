/*
 * Builds the list of file states from the library database, one FileState per state row, with its
 * allowed previous state IDs and whether any item is currently in that state. One connection stays
 * open for the whole read and is disposed once the list is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian
{
    /// <summary>
    /// Reads the file states of the library database the Vault settings point at.
    /// </summary>
    public class Workflow : IWorkflow
    {
        private string _connectionString;

        /// <summary>
        /// Leaves the connection string null, so every GetStates call reads it from the Vault
        /// settings instead.
        /// </summary>
        public Workflow() { }

        public Workflow(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ReadOnlyCollection<FileState> GetStates()
        {
            List<FileState> states = new List<FileState>();
            using (VaultConnection cn = new VaultConnection(_connectionString ?? Vault.ReadConnectionString()))
            {
                ItemEntity inUse = GenericEntity<ItemEntity>.Create(cn);
                foreach (FileStateEntity entity in GenericEntity<FileStateEntity>.Create(cn).FindAll())
                {
                    List<int> previous = new List<int>();
                    // A null or empty value gives no previous states, "3,,5" gives 3 and 5, and
                    // any non-numeric entry makes int.Parse throw.
                    foreach (string id in (entity.AllowedPreviousStates ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        previous.Add(int.Parse(id));

                    // The same item entity is reused as the search for every state, so its StateID
                    // and SelectedForWhere are reset before each count.
                    inUse.StateID = entity.StateID;
                    inUse.SelectedForWhere.Clear();
                    bool isInUse = inUse.FindAll(ItemEntity.Field.StateID).Count > 0;

                    states.Add(new FileState(entity.Name, entity.StateID, entity.Published, entity.AllowedOnCheckIn,
                        entity.DefaultOnCheckIn, isInUse, previous.ToArray()));
                }
            }
            return states.AsReadOnly();
        }
    }
}
