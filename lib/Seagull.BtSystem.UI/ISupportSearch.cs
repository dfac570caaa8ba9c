namespace Seagull.BtSystem.UI
{
    public delegate void DelegateISupportSearch(ISupportSearch sender);

    /// <summary>A view that can narrow its rows to those matching a search text.</summary>
    public interface ISupportSearch
    {
        event DelegateISupportSearch FailedSearch;
        event DelegateISupportSearch SuccessfulSearch;
        string Criteria { get; }
        bool Search(string criteria);
        void ClearSearch();
    }
}
