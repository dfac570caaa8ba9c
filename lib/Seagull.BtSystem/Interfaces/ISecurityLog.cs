namespace Seagull.BtSystem
{
    /// <summary>
    /// Security events written to the system database by the service.
    /// </summary>
    public interface ISecurityLog
    {
        void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt, string promptUser, bool promptResult, bool allowed, object data);
    }
}
