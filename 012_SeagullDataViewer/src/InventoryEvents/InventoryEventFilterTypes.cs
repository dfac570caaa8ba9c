namespace Seagull.DataViewer.InventoryEvents
{
    /// <summary>
    /// Enumerates the available built-in filters for querying inventory events from the datasource.
    /// </summary>
    public enum InventoryEventFilterTypes
    {
        ///<summary>
        /// No filter should be used to get data.
        ///</summary>
        None = 0,
        ///<summary>
        /// All inventory events, which is potentially a lot of data.
        ///</summary>
        All = 1,
        ///<summary>
        /// Show me only inventory events grouped by event description.
        ///</summary>
        GroupByDescription = 2,
        /// <summary>
        /// Custom filter.
        /// </summary>
        Custom = 3,
    }
}
