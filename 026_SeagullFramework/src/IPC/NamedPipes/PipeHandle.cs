namespace Seagull.Framework.IPC.NamedPipes
{
    using System;

    /// <summary>
    /// Wraps the data associated with a particular named pipe.
    /// </summary>
    public sealed class PipeHandle
    {
        /// <summary>
        /// A public field that represents the low-level handle for the pipe.
        /// </summary>
        public IntPtr NativeHandle;

        /// <summary>
        /// A public field that indicates the current connection state for the pipe.
        /// </summary>
        public InterProcessConnectionState State;

        /// <summary>
        /// Initializes a new <see cref="PipeHandle"/> instance.
        /// </summary>
        public PipeHandle()
        {
            // -1 is the Windows invalid handle value, so a default instance refers to no open
            // pipe.
            NativeHandle = new IntPtr(-1);
            State        = InterProcessConnectionState.NotSet;
        }

        /// <summary>
        /// Initializes a new <see cref="PipeHandle"/> instance.
        /// </summary>
        /// <param name="hnd">The native Windows handle.</param>
        public PipeHandle(int hnd)
        {
            // The handle is taken as an int, so only values that fit in 32 bits can be passed
            // here.
            NativeHandle = new IntPtr(hnd);
            State        = InterProcessConnectionState.NotSet;
        }

        /// <summary>
        /// Initializes a new <see cref="PipeHandle"/> instance.
        /// </summary>
        /// <param name="hnd">The native Windows handle.</param>
        /// <param name="state">The <see cref="InterProcessConnectionState"/> value.</param>
        public PipeHandle(int hnd, InterProcessConnectionState state)
        {
            NativeHandle = new IntPtr(hnd);
            State        = state;
        }
    }
}
