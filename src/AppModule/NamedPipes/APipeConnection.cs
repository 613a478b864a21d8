namespace AppModule.NamedPipes
{
    using System;
    using System.Runtime.InteropServices;
    using AppModule.InterProcessComm;

    /// <summary>
    /// Base of the client and server ends of a named pipe: reads and writes strings on the
    /// handle the derived class opens, and closes it when disposed.
    /// </summary>
    [ComVisible(true)]
    public abstract class APipeConnection : IInterProcessConnection
    {
        /// <summary>
        /// The pipe's handle; invalid (-1) until the derived class opens the pipe.
        /// </summary>
        protected PipeHandle Handle = new PipeHandle();
        protected string Name;
        /// <summary>
        /// The largest message Read accepts.
        /// </summary>
        protected int maxReadBytes;
        private bool disposed = false;

        public abstract void Connect();

        public abstract void Close();

        /// <summary>
        /// Reads one message written by Write at the other end.
        /// </summary>
        public string Read()
        {
            this.CheckIfDisposed();
            return NamedPipeWrapper.Read( this.Handle, this.maxReadBytes );
        }

        /// <summary>
        /// Writes one message.
        /// </summary>
        public void Write( string text )
        {
            this.CheckIfDisposed();
            NamedPipeWrapper.Write( this.Handle, text );
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Closes the handle once; later calls do nothing.
        /// </summary>
        protected void Dispose( bool disposing )
        {
            if ( !this.disposed )
            {
                this.disposed = true;
                NamedPipeWrapper.Close( this.Handle );
            }
        }

        /// <summary>
        /// Throws ObjectDisposedException once the connection is disposed.
        /// </summary>
        protected void CheckIfDisposed()
        {
            if ( this.disposed )
            {
                throw new ObjectDisposedException( this.GetType().Name, "The pipe connection is disposed." );
            }
        }
    }
}
