#region Using Directives
using System;
using System.Security;
using System.Runtime.InteropServices;
#endregion // Using Directives

namespace Seagull.Framework.Win32
{

    /// <summary>
    /// Contains functions copied from the Win32 Advapi32 dll.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    public sealed class Advapi32
    {
        // Security Descriptor Revision.
        public const int SECURITY_DESCRIPTOR_REVISION = 1;

        // Set a Security Descriptor's DACL.
        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR sd, bool bDaclPresent, IntPtr Dacl, bool bDaclDefaulted);

        // Initialize a Security Descriptor.
        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool InitializeSecurityDescriptor(out SECURITY_DESCRIPTOR sd, int dwRevision);
    }
}
