using System.Runtime.InteropServices;

namespace Seagull.Framework.OS
{

    /// <summary>
    /// Contains the SC_ACTION_TYPE macros from the winsvc.h file.
    /// </summary>
    public enum SC_ACTION_TYPE : uint
    {
        /// <summary>
        /// These values must match winsvc.h, because they are passed to Windows unchanged.
        /// </summary>
        SC_ACTION_NONE       = 0,
        SC_ACTION_RESTART    = 1,
        SC_ACTION_REBOOT     = 2,
        SC_ACTION_RUN_COMMAND = 3
    }

    /// <summary>
    /// Contains the SC_ACTION structure from the winsvc.h file.
    /// </summary>
    public struct SC_ACTION
    {
        /// <summary>
        /// Two four-byte fields give eight bytes per action, and Delay is in milliseconds.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public SC_ACTION_TYPE Type;
        [MarshalAs(UnmanagedType.U4)]
        public uint Delay;
    }
}
