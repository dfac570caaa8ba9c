/*
 * Pairs a file-node row with its path and finds the item row of file nodes. This works lazily per
 * node, or for a whole listing through one FindIn call on NodeID. Directories never get an item:
 * they are left out of the query and their Item stays null.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// A location of the library (directory or file) with its path and, for a file, its item.
    /// </summary>
    internal class RepositoryNode
    {
        private FileNodeEntity _entity;
        private string _path;
        private RepositoryItem _item;
        /// <summary>
        /// Set only for file nodes once a query has run; a file with no item row ends up loaded
        /// with a null item.
        /// </summary>
        private bool _itemLoaded;

        public RepositoryNode(FileNodeEntity entity, string path)
        {
            _entity = entity;
            _path = path;
        }

        public FileNodeEntity Entity
        {
            get { return _entity; }
        }

        public string Path
        {
            get { return _path; }
        }

        public RepositoryItem Item
        {
            get
            {
                if (!_itemLoaded)
                {
                    GetItems(new RepositoryNode[] { this });
                }
                return _item;
            }
        }

        /// <summary>
        /// Loads the items of all file locations with one query.
        /// </summary>
        public static List<RepositoryItem> GetItems(IList<RepositoryNode> locations)
        {
            Dictionary<int, RepositoryNode> byNode = new Dictionary<int, RepositoryNode>();
            VaultConnection cn = null;
            foreach (RepositoryNode node in locations)
            {
                // Directories and already-loaded files are skipped; if nothing remains, cn stays
                // null and no query runs.
                if (!node.Entity.IsDirectory && !node._itemLoaded)
                {
                    byNode[node.Entity.NodeID] = node;
                    // The connection of the last file node collected serves the single query for
                    // all of them.
                    cn = node.Entity.Connection;
                }
            }

            if (cn != null)
            {
                foreach (ItemEntity entity in cn.FindIn<ItemEntity>(ItemEntity.Field.NodeID, byNode.Keys))
                {
                    byNode[entity.NodeID]._item = new RepositoryItem(entity, byNode[entity.NodeID]);
                }
                // Flags are set after the query for every requested node, including those that
                // matched no item row.
                foreach (RepositoryNode node in byNode.Values)
                {
                    node._itemLoaded = true;
                }
            }

            List<RepositoryItem> items = new List<RepositoryItem>();
            foreach (RepositoryNode node in locations)
            {
                if (node._item != null)
                    items.Add(node._item);
            }
            return items;
        }
    }
}
