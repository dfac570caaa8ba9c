/*
 * Flags of Win32 per-service access rights, combined with bitwise OR to request several rights at
 * once.
 */
using System;

namespace Seagull.Framework.OS
{
    /// <summary>
    /// Contains the SERVICE_* defines from the winsvc.h file.
    /// </summary>
    [Flags]
    public enum ServiceAccessRights
    {
        SERVICE_QUERY_CONFIG         = 0x00000001,
        SERVICE_CHANGE_CONFIG        = 0x00000002,
        SERVICE_QUERY_STATUS         = 0x00000004,
        SERVICE_ENUMERATE_DEPENDENTS = 0x00000008,
        SERVICE_START                = 0x00000010,
        SERVICE_STOP                 = 0x00000020,
        SERVICE_PAUSE_CONTINUE       = 0x00000040,
        SERVICE_INTERROGATE          = 0x00000080,
        SERVICE_USER_DEFINED_CONTROL = 0x00000100,
        /// <summary>
        /// SERVICE_ALL_ACCESS is the nine rights above ORed together (0x1FF), plus the
        /// standard-rights bits 0xF0000.
        /// </summary>
        SERVICE_ALL_ACCESS           = 0x000F01FF
    }
}
