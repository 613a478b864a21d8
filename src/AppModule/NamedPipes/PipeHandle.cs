using System;
using System.Runtime.InteropServices;
using AppModule.InterProcessComm;

namespace AppModule.NamedPipes
{
    /// <summary>
    /// Named pipe handle structure.
    /// </summary>
    [ComVisible(true)]
    public sealed class PipeHandle
    {
        public IntPtr                        Handle;
        public InterProcessConnectionState   State;

        /// <summary>
        /// Creates a PipeHandle from an integer value.
        /// </summary>
        /// <param name="hnd">any integer value representing a valid or an invalid handle.</param>
        public PipeHandle( int hnd )
        {
            // hnd is a 32-bit int, so handle values wider than 32 bits cannot be passed in through
            // these constructors.
            this.Handle  = new IntPtr( hnd );
            this.State = InterProcessConnectionState.NotSet;
        }

        /// <summary>
        /// Creates a PipeHandle from an integer value with a connection state.
        /// </summary>
        /// <param name="hnd">any integer value representing a valid or an invalid handle.</param>
        public PipeHandle( int hnd, InterProcessConnectionState state )
        {
            this.Handle  = new IntPtr( hnd );
            this.State = state;
        }

        /// <summary>
        /// Creates a PipeHandle with an invalid handle.
        /// </summary>
        public PipeHandle()
        {
            // -1 is the Windows INVALID_HANDLE_VALUE. A default PipeHandle therefore refers to no
            // open pipe.
            this.Handle  = new IntPtr( -1 ); // set to invalid pipe value
            this.State = InterProcessConnectionState.NotSet;
        }
    }
}
