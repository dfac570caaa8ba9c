using System;

namespace Seagull.Framework.IPC.NamedPipes
{
    /// <summary>
    /// Use this class for the client side of the pipe connection
    /// </summary>
    public sealed class ClientPipeConnection : BasePipeConnection
    {
        #region Public Methods

        /// <summary>
        /// Close the pipe
        /// </summary>
        public override void Close()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Close(this._handle);
        }

        /// <summary>
        /// Connect to the pipe
        /// </summary>
        public override void Connect()
        {
            CheckIfDisposed();
            // Server "." is the local computer in named pipe names.
            _handle = NamedPipeWrapper.ConnectToPipe(this._name, this.Server);
        }

        /// <summary>
        /// Try to connect to the pipe without an exception if it doesn't work
        /// </summary>
        /// <returns>True if successful, false if not</returns>
        public bool TryConnect()
        {
            CheckIfDisposed();
            // Failure is reported by the return value instead of an exception; _handle receives
            // whatever the wrapper writes to the out parameter.
            return NamedPipeWrapper.TryConnectToPipe(_name, Server, out _handle);
        }

        #endregion

        #region Member variables

        private string Server = ".";

        #endregion

        #region Constructor

        /// <summary>
        /// Construtor for the ClientPipeConnection.
        /// </summary>
        /// <param name="name">The name of the pipe we want to attach to.</param>
        public ClientPipeConnection(string name)
        {
            this._name = name;
            this.Server = ".";
            // Int32.MaxValue leaves reads with no practical size limit.
            this._maxReadBytes = System.Int32.MaxValue;
        }

        public ClientPipeConnection(string name, string server)
        {
            this._name = name;
            this.Server = server;
            this._maxReadBytes = System.Int32.MaxValue;
        }

        #endregion
    }
}
