namespace AppModule.NamedPipes
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Named Pipe Client class.
    /// This class connects to a pipe or throws a NamedPipeIOException if
    /// there is no Server started at the defined pipe name & server combination.
    /// </summary>
    [ComVisible(true)]
    public sealed class ClientPipeConnection : APipeConnection
    {
        /// <summary>
        /// "." denotes the local computer in a pipe path. Both constructors set this field
        /// explicitly.
        /// </summary>
        private string  Server = "."; // local computer

        /// <summary>
        /// [member constructor for local computer]
        /// </summary>
        /// <param name="name"></param>
        public ClientPipeConnection( string name )
        {
            this.Name          = name;
            this.Server        = ".";
            // The client puts no cap of its own on read size. Server connections take maxReadBytes
            // from the caller instead.
            this.maxReadBytes = int.MaxValue;
        }

        /// <summary>
        /// [member constructor for remote computer]
        /// </summary>
        /// <param name="name"></param>
        /// <param name="server"></param>
        public ClientPipeConnection( string name, string server )
        {
            this.Name          = name;
            this.Server        = server;
            this.maxReadBytes = int.MaxValue;
        }

        /// <summary>
        /// Close pipe connection [override member method]
        /// </summary>
        public override void Close()
        {
            // Handle is not reset after closing, so it keeps the closed handle value.
            this.CheckIfDisposed();
            NamedPipeWrapper.Close( this.Handle );
        }

        /// <summary>
        /// Blocking connect to server [override member method]
        /// </summary>
        public override void Connect()
        {
            this.CheckIfDisposed();
            // Blocking call that replaces Handle with the one returned. Any earlier Handle value
            // is overwritten.
            this.Handle = NamedPipeWrapper.ConnectToPipe( this.Name, this.Server );
        }

        /// <summary>
        /// try Connect to named pipe [member method]
        /// </summary>
        /// <returns></returns>
        public bool TryConnect()
        {
            this.CheckIfDisposed();
            // As an out argument, Handle is always reassigned, even when rc is false.
            Boolean rc = NamedPipeWrapper.TryConnectToPipe( this.Name, this.Server, out this.Handle );
            return rc;
        }
        
        /// <summary>
        /// [deconstructor]
        /// </summary>
        ~ClientPipeConnection()
        {
            this.Dispose( false );
        }
    }
}
