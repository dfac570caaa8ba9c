/*
 * Mirrors the Win32 SERVICE_FAILURE_ACTIONS structure, with ANSI strings, for passing failure
 * settings to the service configuration API.
 */
using System.Runtime.InteropServices;

namespace Seagull.Framework.OS
{

    /// <summary>
    /// Contains the SERVICE_FAILURE_ACTIONS structure from the winsvc.h file.
    /// </summary>
    public struct SERVICE_FAILURE_ACTIONS
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint dwResetPeriod;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpRebootMsg;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpCommand;
        /// <summary>
        /// cActions must match the number of SC_ACTION entries behind lpsaActions, which is a raw
        /// pointer to memory the caller allocates.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint cActions;
        public System.IntPtr lpsaActions;
    }
}
