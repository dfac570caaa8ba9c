/*
 * Defines item kinds, a generic contract that pairs a read-only list of refresh items with one
 * change type, and a refresh callback signature.
 */
using System;
using System.Collections.ObjectModel;

namespace Seagull.Librarian.Refresh
{
    public enum ItemType
    {
        Directory,
        File,
        Transaction
    }

    
    public interface IRefreshChange<T>
    {
        ReadOnlyCollection<RefreshItem<T>> Items { get; }
        ChangeType ChangeType { get; }
    }

    /// <summary>
    /// Handlers get the changes and an exception together in one call.
    /// </summary>
    public delegate void RefreshEventHandler(object sender, RefreshChanges changes, Exception ex);
}
