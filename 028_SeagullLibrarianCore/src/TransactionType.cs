namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Kind of a history entry; the values are the ActionID rows of LibActions.
    /// </summary>
    public enum TransactionType
    {
        Add = 1,
        CheckIn = 2,
        CheckOut = 3,
        UndoCheckOut = 4,
        Delete = 5,
        Undelete = 6,
        Rename = 7,
        AddComment = 8,
        ChangeState = 9,
        Rollback = 10
    }
}
