using System;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Options of a directory listing.
    /// </summary>
    [Flags]
    public enum ListingFlags
    {
        None = 0,
        /// <summary>Files are listed by their last revision in a published state.</summary>
        AllowedOnly = 1,
        /// <summary>Sub-directories are listed with their contents.</summary>
        Decending = 2,
        /// <summary>Deleted files are listed too.</summary>
        IncludeDeleted = 4
    }
}
