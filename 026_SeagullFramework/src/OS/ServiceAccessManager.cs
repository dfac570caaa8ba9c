/*
 * Opens the Windows Service Control Manager through advapi32 calls so that services can be
 * reconfigured. A ServiceControlManager instance gets the manager handle in its constructor and
 * throws Win32Exception if that fails. Callers then get a service handle from OpenService, pass it
 * to SetDelayedAutoStart or SetFailureActions, and release it with CloseServiceHandle.
 * ServiceFailureActions is a plain container whose values SetFailureActions copies into unmanaged
 * memory for ChangeServiceConfig2. Dispose or the finalizer closes the manager handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;

namespace Seagull.Framework.OS
{
    /// <summary>
    /// Service Failure Actions container
    /// </summary>
    public class ServiceFailureActions
    {
        // Private fields
        private uint _resetPeriod;
        private string _rebootMessage;
        private string _command;
        /// <summary>
        /// SetFailureActions reads this in index order; a null or empty array makes that method
        /// return without changing the service.
        /// </summary>
        private SC_ACTION[] _actionsArray;

        // Public accessors
        public uint ResetPeriod
        {
            // Copied into dwResetPeriod, which Windows treats as the number of failure-free
            // seconds after which the failure count resets.
            get { return _resetPeriod; }
            set { _resetPeriod = value; }
        }

        public string RebootMessage
        {
            get { return _rebootMessage; }
            set { _rebootMessage = value; }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public SC_ACTION[] Actions
        {
            get { return _actionsArray; }
            set { _actionsArray = value; }
        }
    }

    /// <summary>
    /// Manages access to service control APIs. 
    /// </summary>
    public class ServiceControlManager : IDisposable
    {
        // P/Invoke signatures.
        public static class NativeMethods
        {
            [DllImport("advapi32.dll", SetLastError = true)]
            public static extern IntPtr OpenSCManager(
                string machineName,
                string databaseName,
                ServiceControlAccessRights desiredAccess);

            [DllImport("advapi32.dll")]
            public static extern Int32 CloseServiceHandle(IntPtr hSCObject);

            [DllImport("advapi32.dll", SetLastError = true)]
            public static extern IntPtr OpenService(
                IntPtr hSCManager,
                string serviceName,
                ServiceAccessRights desiredAccess);

            [DllImport("advapi32.dll")]
            public static extern Int32 QueryServiceConfig2(
                IntPtr hService,
                ServiceConfig2InfoLevel dwInfoLevel,
                IntPtr lpBuffer,
                Int32 cbBufSize,
                out Int32 pcbBytesNeeded);

            /// <summary>
            /// Returns zero on failure; both setters check for that and read the last Win32 error,
            /// which SetLastError = true preserves.
            /// </summary>
            [DllImport("advapi32.dll", SetLastError = true)]
            public static extern Int32 ChangeServiceConfig2(
                IntPtr hService,
                ServiceConfig2InfoLevel dwInfoLevel,
                IntPtr lpInfo);
        }


        // Native SCM handle.
        IntPtr _manager = IntPtr.Zero;
        bool _disposed = false;

        /// <summary>
        /// Opens the service through this instance's manager handle and turns a zero result into a
        /// Win32Exception. The returned handle belongs to the caller, who closes it with
        /// CloseServiceHandle.
        /// </summary>
        public IntPtr OpenService(string serviceName, ServiceAccessRights desiredAccess)
        {
            IntPtr service = NativeMethods.OpenService(_manager, serviceName, desiredAccess);
            if (service == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to open the requested Service.");
            return service;
        }

        public Int32 CloseServiceHandle(IntPtr service)
        {
            return NativeMethods.CloseServiceHandle(service);
        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public ServiceControlManager()
        {
            // Null machine and database names select the local machine's default services
            // database, and SC_MANAGER_CONNECT is enough to call OpenService.
            _manager = NativeMethods.OpenSCManager(null, null, ServiceControlAccessRights.SC_MANAGER_CONNECT);
            if (_manager == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to open Service Control Manager.");
        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public ServiceControlManager(string machineName, string databaseName, ServiceControlAccessRights desiredAccess)
        {
            _manager = NativeMethods.OpenSCManager(machineName, databaseName, desiredAccess);
            if (_manager == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to open Service Control Manager.");
        }

        /// <summary>
        /// Marshals a SERVICE_DELAYED_AUTO_START_INFO into an HGlobal buffer, turning the bool into
        /// a 1 or 0 flag, and applies it with ChangeServiceConfig2. The finally block frees the
        /// buffer whether the call succeeds or throws.
        /// </summary>
        public void SetDelayedAutoStart(IntPtr service, bool enableDelayedAutoStart)
        {
            IntPtr pBuffer = IntPtr.Zero;
            try
            {
                SERVICE_DELAYED_AUTO_START_INFO info =
                    new SERVICE_DELAYED_AUTO_START_INFO();

                info.fDelayedAutostart = (uint)(enableDelayedAutoStart ? 1 : 0);

                pBuffer =
                    Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SERVICE_DELAYED_AUTO_START_INFO)));
                Marshal.StructureToPtr(info, pBuffer, false);

                if (NativeMethods.ChangeServiceConfig2(
                    service,
                    ServiceConfig2InfoLevel.SERVICE_CONFIG_DELAYED_AUTO_START_INFO,
                    pBuffer) == 0)
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to change the delayed auto start setting.");
            }
            finally
            {
                if (pBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(pBuffer);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void SetFailureActions(IntPtr service, ServiceFailureActions failureActions)
        {
            // A null container, a null array or a zero-length array returns silently and leaves
            // the service's existing failure actions as they are.
            if (failureActions == null || failureActions.Actions == null)
                return;

            int actionCount = failureActions.Actions.Length;
            if (actionCount == 0)
                return;

            IntPtr pBuffer = IntPtr.Zero;
            IntPtr pActions = IntPtr.Zero;
            try
            {
                // Allocates one contiguous block for all the actions, because lpsaActions must
                // point at an array of cActions entries.
                pActions = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SC_ACTION)) * actionCount);

                int i;
                SC_ACTION action;
                int offset;
                for (i = 0; i < actionCount; i++)
                {
                    action = failureActions.Actions[i];
                    offset = Marshal.SizeOf(typeof(SC_ACTION)) * i;
                    // Each action is written at its index times the struct size; for example, if
                    // SC_ACTION marshals to 8 bytes, the third action (i = 2) lands at offset 16.
                    // The address is computed through long so that all 64 bits are kept.
                    Marshal.StructureToPtr(action, ((IntPtr)((long)pActions + offset)), false);
                }

                SERVICE_FAILURE_ACTIONS failure = new SERVICE_FAILURE_ACTIONS();

                failure.dwResetPeriod = failureActions.ResetPeriod;
                failure.lpRebootMsg = failureActions.RebootMessage;
                failure.lpCommand = failureActions.Command;
                failure.cActions = (uint)actionCount;
                // The actions array is filled before its address is stored here, and it stays
                // allocated until ChangeServiceConfig2 has read it.
                failure.lpsaActions = pActions;

                pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SERVICE_FAILURE_ACTIONS)));
                Marshal.StructureToPtr(failure, pBuffer, false);

                if (NativeMethods.ChangeServiceConfig2(
                    service,
                    ServiceConfig2InfoLevel.SERVICE_CONFIG_FAILURE_ACTIONS,
                    pBuffer) == 0)
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to change the service failure actions.");
            }
            finally
            {
                // Both blocks are freed only after the native call, and each is checked separately
                // because an exception can occur before the second allocation.
                if (pBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(pBuffer);
                if (pActions != IntPtr.Zero)
                    Marshal.FreeHGlobal(pActions);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The native handle is released on both the Dispose and the finalizer path, and
                // zeroing it stops a second CloseServiceHandle.
                if (_manager != IntPtr.Zero)
                {
                    CloseServiceHandle(_manager);
                    _manager = IntPtr.Zero;
                }
            }
            _disposed = true;
        }

        ~ServiceControlManager()
        {
            Dispose(false);
        }
    }
}
