namespace AppModule.NamedPipes
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Server side named pipe class.
    /// Create named pipes of type message by setting the isMessageType flag to true or
    /// of type byte stream by setting the flag to false.
    /// </summary>
    [ComVisible(true)]
    public sealed class ServerPipeConnection : APipeConnection
    {
        /// <summary>
        /// name specific send and receive buffer size [member constructor]
        /// </summary>
        /// <param name="name">pipe name</param>
        /// <param name="outBuffer">send buffer size</param>
        /// <param name="inBuffer">receive buffer size</param>
        /// <param name="maxReadBytes">read buffer size</param>
        public ServerPipeConnection( string name, uint outBuffer, uint inBuffer, int maxReadBytes )
        {
            this.Name   = name;
            // The pipe is created here, so a failure in Create escapes from the constructor. This
            // overload always passes secure as true.
            this.Handle = NamedPipeWrapper.Create( name, outBuffer, inBuffer, true );
            this.maxReadBytes   = maxReadBytes;
        }

        /// <summary>
        /// name specific send/receive buffer size, and secure bool [member constructor]
        /// </summary>
        /// <param name="name"></param>
        /// <param name="outBuffer"></param>
        /// <param name="inBuffer"></param>
        /// <param name="maxReadBytes"></param>
        /// <param name="secure"></param>
        public ServerPipeConnection( string name, uint outBuffer, uint inBuffer, int maxReadBytes, bool secure )
        {
            this.Name   = name;
            // Same as the shorter constructor, except the caller chooses the secure flag.
            this.Handle = NamedPipeWrapper.Create( name, outBuffer, inBuffer, secure );
            this.maxReadBytes   = maxReadBytes;
        }
        
        /// <summary>
        /// Disconnects a named pipe client [member method]
        /// </summary>
        public void Disconnect()
        {
            this.CheckIfDisposed();
            // Unlike Close, this keeps Handle assigned, so Connect can be called again on the same
            // instance.
            NamedPipeWrapper.Disconnect( this.Handle );
        }

        /// <summary>
        /// [override member close]
        /// </summary>
        public override void Close()
        {
            this.CheckIfDisposed();
            // Handle is not reset after closing, so later calls still see the closed value.
            NamedPipeWrapper.Close( this.Handle );
        }

        /// <summary>
        /// [override member coonect server]
        /// </summary>
        public override void  Connect()
        {
            this.CheckIfDisposed();
            // Waits on the handle made by the constructor and never replaces it, unlike the
            // client's Connect.
            NamedPipeWrapper.Connect( this.Handle );
        }

        /// <summary>
        /// [deconstructor]
        /// </summary>
        ~ServerPipeConnection()
        {
            this.Dispose( false );
        }
    }
}
