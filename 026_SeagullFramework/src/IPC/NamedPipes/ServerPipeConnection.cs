/*
 * Server end of a named pipe: the constructors create the pipe through NamedPipeWrapper and store
 * the name, handle and read limit in inherited fields. Connect, Disconnect and Close check the
 * object is not disposed, then pass that handle to the wrapper.
 */
namespace Seagull.Framework.IPC.NamedPipes
{
    public sealed class ServerPipeConnection : BasePipeConnection
    {
        public ServerPipeConnection(string name, uint outBuffer, uint inBuffer,
                                    int maxReadBytes)
        {
            _name = name;
            // Always passes true for the secure flag, so this overload matches the other one
            // called with secure set to true.
            _handle = NamedPipeWrapper.Create(name, outBuffer, inBuffer, true);
            _maxReadBytes = maxReadBytes;
        }

        public ServerPipeConnection(string name, uint outBuffer, uint inBuffer,
                                    int maxReadBytes, bool secure)
        {
            _name = name;
            _handle = NamedPipeWrapper.Create(name, outBuffer, inBuffer, secure);
            _maxReadBytes = maxReadBytes;
        }

        public override void Connect()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Connect(_handle);
        }

        public void Disconnect()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Disconnect(_handle);
        }

        public override void Close()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Close(_handle);
        }
    }
}
