using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Seagull.Librarian.Refresh
{
    /// <summary>
    /// The details of a refresh notification item.
    /// </summary>
    /// <typeparam name="T">Such has a VaultItem.</typeparam>
    public class RefreshItem<T> : IRefreshChange<T>
    {
        /// <summary>
        /// Items may nest, forming a tree of changes under one RefreshChange.
        /// </summary>
        T _data;
        ChangeType _change;
        List<RefreshItem<T>> _items;

        /// <summary>
        /// get the refresh notification details
        /// </summary>
        public T Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// get the type of change
        /// </summary>
        public ChangeType ChangeType
        {
            get { return _change; }
        }

        /// <summary>
        /// get the refresh notification details items
        /// </summary>
        public ReadOnlyCollection<RefreshItem<T>> Items
        {
            get
            {
                // Returns a new read-only wrapper on each call. It reflects later changes to the
                // caller's list, and a null list stays null instead of becoming empty.
                if (_items != null)
                    return new ReadOnlyCollection<RefreshItem<T>>(_items);
                return null;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public RefreshItem(T data, ChangeType change, List<RefreshItem<T>> items)
        {
            _data = data;
            _change = change;
            _items = items;
        }
    }
}
