/*
 * Holds what the client and server ends of a named pipe share: the pipe handle, its name and a
 * disposed flag. Subclasses supply Connect and Close, writing goes through NamedPipeWrapper on the
 * shared handle, and Dispose calls Close once.
 */
namespace Seagull.Framework.IPC.NamedPipes
{
    using System;

    /// <summary>
    /// Common part of the client and server ends of a named pipe.
    /// </summary>
    public abstract class BasePipeConnection : IDisposable
    {
        protected PipeHandle _handle = new PipeHandle();
        protected string _name;
        protected int _maxReadBytes;
        private bool _disposed;

        public string Name
        {
            get { return _name; }
        }

        public InterProcessConnectionState State
        {
            get { return _handle.State; }
        }

        /// <summary>
        /// Gets whether the pipe is connected to its other end.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                // Only the connected, wrote-data and flushed-data states count; any other state,
                // or a disposed connection, reads as not alive.
                return !_disposed && (_handle.State == InterProcessConnectionState.ConnectedToClient
                    || _handle.State == InterProcessConnectionState.ConnectedToServer
                    || _handle.State == InterProcessConnectionState.WroteData
                    || _handle.State == InterProcessConnectionState.FlushedData);
            }
        }

        public abstract void Connect();

        public abstract void Close();

        public void WriteBytes(byte[] bytes)
        {
            // Fails with ObjectDisposedException once Dispose has run, before the handle is used.
            CheckIfDisposed();
            NamedPipeWrapper.WriteBytes(_handle, bytes);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                try
                {
                    // A failing Close is swallowed so that Dispose still marks the object
                    // disposed.
                    Close();
                }
                catch
                {
                }
                // Set after Close, so a second Dispose does nothing.
                _disposed = true;
            }
            GC.SuppressFinalize(this);
        }

        protected void CheckIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name, "The pipe connection is disposed.");
            }
        }
    }
}
