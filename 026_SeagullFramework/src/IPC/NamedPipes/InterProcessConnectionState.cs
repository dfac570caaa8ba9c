/*
 * Lists the states a named pipe connection can report, from creation through reading, writing and
 * flushing to closing, with Error and Broken for failures.
 */
#region Using Directives
using System.Windows.Forms;
#endregion // Using Directives

namespace Seagull.Framework.IPC.NamedPipes
{
    #region InterProcessConnectionState Enumeration
    /// <summary>
    /// Possible named pipe connection states.
    /// </summary>
    public enum InterProcessConnectionState
    {
        /// <summary>
        /// NotSet is the zero value, so a field of this type that was never assigned reads as
        /// NotSet.
        /// </summary>
        NotSet,
        Error,
        Creating,
        Created,
        WaitingForClient,
        ConnectedToClient,
        ConnectingToServer,
        ConnectedToServer,
        Reading,
        ReadData,
        Writing,
        WroteData,
        Flushing,
        FlushedData,
        Disconnecting,
        Disconnected,
        Closing,
        Closed,
        Broken
    }
    #endregion // InterProcessConnectionState Enumeration
}
