/*
 * Flags of Win32 service control manager access rights, combined with bitwise OR when connecting
 * to the manager.
 */
using System;

namespace Seagull.Framework.OS
{
    /// <summary>
    /// Contains the SC_MANAGER_* defines from the winsvc.h file.
    /// </summary>
    [Flags]
    public enum ServiceControlAccessRights
    {
        SC_MANAGER_CONNECT            = 0x00000001,
        SC_MANAGER_CREATE_SERVICE     = 0x00000002,
        SC_MANAGER_ENUMERATE_SERVICE  = 0x00000004,
        SC_MANAGER_LOCK               = 0x00000008,
        SC_MANAGER_QUERY_LOCK_STATUS  = 0x00000010,
        SC_MANAGER_MODIFY_BOOT_CONFIG = 0x00000020,
        /// <summary>
        /// SC_MANAGER_ALL_ACCESS is the six rights above (0x3F), plus the standard-rights bits
        /// 0xF0000.
        /// </summary>
        SC_MANAGER_ALL_ACCESS         = 0x000F003F
    }
}
