/*
 * Wraps the kernel32 named-pipe calls so that a server can create a local pipe instance, wait for
 * a client, write bytes and disconnect, and a client can open an existing pipe by server and name.
 * Every public method works on a PipeHandle and sets its State before and after each native call,
 * so a failure leaves Error or Broken behind. The server path is Create, Connect, WriteBytes,
 * Disconnect, Close. The client path is ConnectToPipe or TryConnectToPipe, then WriteBytes and
 * Close. Failures surface as Win32Exception carrying the last Win32 error, except in
 * TryConnectToPipe, which returns false instead.
 */
namespace Seagull.Framework.IPC.NamedPipes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Creates, connects, writes and closes Windows named pipes (\\server\pipe\name) through
    /// kernel32, keeping each pipe's state in its <see cref="PipeHandle"/>.
    /// </summary>
    public static class NamedPipeWrapper
    {
        /// <summary>
        /// Duplex access lets both ends read and write the same instance.
        /// </summary>
        private const uint PIPE_ACCESS_DUPLEX = 0x00000003;
        /// <summary>
        /// The byte-type, byte-read and wait flags are all zero, so their OR in Create is 0, which
        /// means a byte stream, byte reads and blocking calls.
        /// </summary>
        private const uint PIPE_TYPE_BYTE = 0x00000000;
        private const uint PIPE_READMODE_BYTE = 0x00000000;
        private const uint PIPE_WAIT = 0x00000000;
        /// <summary>
        /// 255 is the instance count that lets CreateNamedPipe create as many instances of one name
        /// as system resources allow.
        /// </summary>
        private const uint PIPE_UNLIMITED_INSTANCES = 255;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;
        /// <summary>
        /// ConnectNamedPipe fails with this code when a client opened the pipe before the server
        /// began waiting; Connect counts it as a success.
        /// </summary>
        private const int ERROR_PIPE_CONNECTED = 535;
        /// <summary>
        /// Returned by CreateFile when every instance of the pipe is in use; TryConnectToPipe then
        /// waits for a free instance.
        /// </summary>
        private const int ERROR_PIPE_BUSY = 231;
        /// <summary>
        /// All bits set is the infinite timeout, used as the pipe's default timeout and for
        /// WaitNamedPipe.
        /// </summary>
        private const uint NMPWAIT_WAIT_FOREVER = 0xffffffff;
        /// <summary>
        /// With two tries, a busy pipe gets one wait followed by one retry before TryConnectToPipe
        /// gives up.
        /// </summary>
        private const int ConnectAttempts = 2;

        /// <summary>
        /// nLength must hold the marshaled size of this layout, and bool marshals as a 4-byte BOOL,
        /// giving 12 bytes in a 32-bit process and 24 in a 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateNamedPipe(string lpName, uint dwOpenMode, uint dwPipeMode, uint nMaxInstances,
            uint nOutBufferSize, uint nInBufferSize, uint nDefaultTimeOut, ref SECURITY_ATTRIBUTES lpSecurityAttributes);

        /// <summary>
        /// This overload takes a raw pointer so that IntPtr.Zero passes no attributes and the pipe
        /// gets the default security descriptor.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateNamedPipe(string lpName, uint dwOpenMode, uint dwPipeMode, uint nMaxInstances,
            uint nOutBufferSize, uint nInBufferSize, uint nDefaultTimeOut, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ConnectNamedPipe(IntPtr hNamedPipe, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DisconnectNamedPipe(IntPtr hNamedPipe);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool WaitNamedPipe(string name, uint timeout);

        /// <summary>
        /// The client opens an existing pipe instance through CreateFile, as if it were a file.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite,
            out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FlushFileBuffers(IntPtr hFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool InitializeSecurityDescriptor(IntPtr pSecurityDescriptor, uint dwRevision);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetSecurityDescriptorDacl(IntPtr pSecurityDescriptor, bool bDaclPresent, IntPtr pDacl, bool bDaclDefaulted);

        private static string PipePath(string server, string name)
        {
            // For example, PipePath(".", "jobs") gives \\.\pipe\jobs, and "." names this computer.
            return @"\\" + server + @"\pipe\" + name;
        }

        private static bool IsInvalid(IntPtr handle)
        {
            // CreateNamedPipe and CreateFile report failure as INVALID_HANDLE_VALUE (-1), and zero
            // is rejected too. Close writes -1, so a closed handle also reads as invalid here.
            return handle == IntPtr.Zero || handle.ToInt64() == -1;
        }

        /// <summary>
        /// Creates the server end of a local pipe. A pipe that is not secure gets a null DACL,
        /// so any account can connect; a secure one keeps the default security.
        /// </summary>
        public static PipeHandle Create(string name, uint outBuffer, uint inBuffer, bool secure)
        {
            PipeHandle handle = new PipeHandle();
            handle.State = InterProcessConnectionState.Creating;
            uint mode = PIPE_TYPE_BYTE | PIPE_READMODE_BYTE | PIPE_WAIT;
            if (secure)
            {
                handle.NativeHandle = CreateNamedPipe(PipePath(".", name), PIPE_ACCESS_DUPLEX, mode,
                    PIPE_UNLIMITED_INSTANCES, outBuffer, inBuffer, NMPWAIT_WAIT_FOREVER, IntPtr.Zero);
            }
            else
            {
                // Holds the descriptor that InitializeSecurityDescriptor fills with revision 1.
                // The finally block frees it whether CreateNamedPipe succeeds or the block throws.
                IntPtr descriptor = Marshal.AllocHGlobal(64);
                try
                {
                    InitializeSecurityDescriptor(descriptor, 1);
                    SetSecurityDescriptorDacl(descriptor, true, IntPtr.Zero, false);
                    SECURITY_ATTRIBUTES attributes = new SECURITY_ATTRIBUTES();
                    // The API checks nLength, so it must be the marshaled size. bInheritHandle
                    // stays false, so the handle is not inherited by child processes.
                    attributes.nLength = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));
                    attributes.lpSecurityDescriptor = descriptor;
                    handle.NativeHandle = CreateNamedPipe(PipePath(".", name), PIPE_ACCESS_DUPLEX, mode,
                        PIPE_UNLIMITED_INSTANCES, outBuffer, inBuffer, NMPWAIT_WAIT_FOREVER, ref attributes);
                }
                finally
                {
                    Marshal.FreeHGlobal(descriptor);
                }
            }
            // Both branches meet here, so one check covers the secure and the open pipe.
            if (IsInvalid(handle.NativeHandle))
            {
                handle.State = InterProcessConnectionState.Error;
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot create the named pipe " + name + ".");
            }
            handle.State = InterProcessConnectionState.Created;
            return handle;
        }

        /// <summary>
        /// Waits on the server end until a client connects.
        /// </summary>
        public static void Connect(PipeHandle handle)
        {
            handle.State = InterProcessConnectionState.WaitingForClient;
            // With no overlapped structure, this blocks the calling thread until a client opens
            // the pipe.
            bool connected = ConnectNamedPipe(handle.NativeHandle, IntPtr.Zero);
            if (!connected && Marshal.GetLastWin32Error() != ERROR_PIPE_CONNECTED)
            {
                handle.State = InterProcessConnectionState.Error;
                throw new Win32Exception(Marshal.GetLastWin32Error(), "The named pipe client did not connect.");
            }
            handle.State = InterProcessConnectionState.ConnectedToClient;
        }

        /// <summary>
        /// Opens the client end of a pipe on a server ("." is this computer).
        /// </summary>
        public static PipeHandle ConnectToPipe(string name, string server)
        {
            PipeHandle handle;
            if (!TryConnectToPipe(name, server, out handle))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot connect to the named pipe " + name + ".");
            }
            return handle;
        }

        public static bool TryConnectToPipe(string name, string server, out PipeHandle handle)
        {
            handle = new PipeHandle();
            handle.State = InterProcessConnectionState.ConnectingToServer;
            string path = PipePath(server, name);
            // Trace: the first CreateFile fails with 231, WaitNamedPipe returns true, and the
            // second CreateFile runs. Any other error, or a failed wait, ends the loop at once.
            for (int attempt = 0; attempt < ConnectAttempts; attempt++)
            {
                // Share mode 0 and OPEN_EXISTING open only an existing instance. Read plus write
                // matches the server's duplex access.
                handle.NativeHandle = CreateFile(path, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                if (!IsInvalid(handle.NativeHandle))
                {
                    handle.State = InterProcessConnectionState.ConnectedToServer;
                    return true;
                }
                // The short-circuit matters: WaitNamedPipe runs only when the pipe was busy, and
                // it blocks until an instance is free.
                if (Marshal.GetLastWin32Error() != ERROR_PIPE_BUSY || !WaitNamedPipe(path, NMPWAIT_WAIT_FOREVER))
                {
                    break;
                }
            }
            handle.State = InterProcessConnectionState.Error;
            return false;
        }

        public static void WriteBytes(PipeHandle handle, byte[] bytes)
        {
            handle.State = InterProcessConnectionState.Writing;
            uint written;
            // A short write counts as a failure as well, so the handle goes to Broken even when
            // WriteFile itself succeeded.
            if (!WriteFile(handle.NativeHandle, bytes, (uint)bytes.Length, out written, IntPtr.Zero) || written != bytes.Length)
            {
                handle.State = InterProcessConnectionState.Broken;
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot write to the named pipe.");
            }
            handle.State = InterProcessConnectionState.Flushing;
            // On a pipe, FlushFileBuffers returns once the other end has read the written bytes,
            // so WriteBytes can block on a slow reader.
            FlushFileBuffers(handle.NativeHandle);
            handle.State = InterProcessConnectionState.FlushedData;
        }

        public static void Disconnect(PipeHandle handle)
        {
            handle.State = InterProcessConnectionState.Disconnecting;
            // After DisconnectNamedPipe, the same server instance can be passed to Connect again
            // to serve the next client.
            DisconnectNamedPipe(handle.NativeHandle);
            handle.State = InterProcessConnectionState.Disconnected;
        }

        public static void Close(PipeHandle handle)
        {
            handle.State = InterProcessConnectionState.Closing;
            if (!IsInvalid(handle.NativeHandle))
            {
                CloseHandle(handle.NativeHandle);
            }
            // Storing -1 makes a second Close see an invalid handle and skip CloseHandle.
            handle.NativeHandle = new IntPtr(-1);
            handle.State = InterProcessConnectionState.Closed;
        }
    }
}
