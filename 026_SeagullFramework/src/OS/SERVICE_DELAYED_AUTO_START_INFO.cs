using System.Runtime.InteropServices;

namespace Seagull.Framework.OS
{
    /// <summary>
    /// Contains the SERVICE_DELAYED_AUTO_START_INFO structure from the winsvc.h file.
    /// </summary>
    public struct SERVICE_DELAYED_AUTO_START_INFO
    {
        /// <summary>
        /// Nonzero starts an automatic service after the other automatic services, and zero does
        /// not.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint fDelayedAutostart;
    }
}
