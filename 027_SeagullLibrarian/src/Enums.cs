namespace Seagull.Librarian
{
    /// <summary>How RepositoryClientSupport.Submit stores a saved file.</summary>
    public enum SubmitType
    {
        Revision,
        Draft,
        Prompt,
        /// <summary>The batch maker's names: plain Save asks, Save and Check In submits.</summary>
        ToCheckOut = Prompt,
        ToCheckin = Revision,
        ToOverwriteAndCheckin = Revision
    }

    /// <summary>Answer to "which revision should be opened".</summary>
    public enum SelectRevisionResult
    {
        Published,
        Latest,
        Cancel
    }

    /// <summary>Answer when the file being saved was deleted by another user.</summary>
    public enum FileDeletedResult
    {
        Cancel,
        SaveAs,
        UndeleteAndSave
    }
}

namespace Seagull.Librarian.Refresh
{
    /// <summary>What happened to the items of a refresh change.</summary>
    public enum ChangeType
    {
        Added,
        Modified,
        Deleted
    }
}
