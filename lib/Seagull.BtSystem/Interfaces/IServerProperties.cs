namespace Seagull.BtSystem
{
    /// <summary>
    /// The service's settings document (serialized XML) and its state.
    /// </summary>
    public interface IServerProperties
    {
        string GetSettings();
        void SetSettings(string xml);
        bool IsRunning { get; }
    }
}
