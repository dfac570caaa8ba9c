using System;

namespace Seagull.Framework.Win32
{
    /// <summary>
    /// Contains the SECURITY_ATTRIBUTES from the winbase.h file.
    /// </summary>
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// The fields must stay in winbase.h order. nLength must hold the marshaled size of this
        /// structure.
        /// </summary>
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public bool bInheritHandle;
    }

    /// <summary>
    /// Contains the SECURITY_DESCRIPTOR from the winnt.h file.
    /// </summary>
    public struct SECURITY_DESCRIPTOR
    {
        /// <summary>
        /// The field order and sizes must match winnt.h, because Windows fills this structure in
        /// place.
        /// </summary>
        private byte Revision;
        private byte Sbz1;
        private ushort Control;
        private IntPtr Owner;
        private IntPtr Group;
        private IntPtr Sacl;
        private IntPtr Dacl;
    }
}
