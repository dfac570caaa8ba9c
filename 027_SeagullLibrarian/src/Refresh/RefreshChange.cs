using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Seagull.Librarian.Refresh
{
    /// <summary>
    /// Root of one refresh notification: the affected path, the overall change type and the item
    /// tree below it.
    /// </summary>
    public class RefreshChange<T> : IRefreshChange<T>
    {
        string _path;
        ChangeType _change;
        List<RefreshItem<T>> _items;

        /// <summary>
        /// gets the path for the refresh event
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// gets the type of change
        /// </summary>
        public ChangeType ChangeType
        {
            get { return _change; }
        }

        /// <summary>
        /// gets the refresh events that occurred
        /// </summary>
        public ReadOnlyCollection<RefreshItem<T>> Items
        {
            get
            {
                // A null list is exposed as null, not as an empty collection, so callers must
                // check before enumerating.
                if (_items != null)
                    return new ReadOnlyCollection<RefreshItem<T>>(_items);
                return null;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public RefreshChange(string path, ChangeType change, List<RefreshItem<T>> items)
        {
            _path = path;
            _change = change;
            _items = items;
        }
    }
}
