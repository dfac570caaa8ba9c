namespace Seagull.BtSystem
{
    /// <summary>
    /// The service's settings document (serialized XML) and its state.
    /// </summary>
    public interface IServerProperties
    {
        string GetSettings();
        /// <summary>
        /// The same settings document, as the designer module's logging client asks for it.
        /// </summary>
        string GetServiceProperties(bool reserved, int version, object data);
        void SetSettings(string xml);
        bool IsRunning { get; }
    }
}
