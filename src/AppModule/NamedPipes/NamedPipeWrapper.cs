/*
 * Wraps the kernel32 and advapi32 named-pipe calls used by the pipe connection classes. Each
 * failure becomes a NamedPipeIOException carrying the Win32 error code, and each outcome is
 * recorded in the PipeHandle's State. A client end comes from ConnectToPipe or TryConnectToPipe,
 * which both go through Open. A server end comes from Create followed by Connect, and Disconnect
 * and Close end the connection. Write and Read share one framing: a four-byte length in the
 * machine's byte order, then that many UTF-8 bytes, so each Read takes exactly one Write from the
 * other end. Every call blocks, since no overlapped structure is ever passed.
 */
namespace AppModule.NamedPipes
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using AppModule.InterProcessComm;

    /// <summary>
    /// The Win32 named-pipe calls behind the pipe connections. A message is its UTF-8 bytes
    /// behind a four-byte length.
    /// </summary>
    public sealed class NamedPipeWrapper
    {
        private const uint GENERIC_READ = 0x80000000, GENERIC_WRITE = 0x40000000, OPEN_EXISTING = 3;
        private const uint PIPE_ACCESS_DUPLEX = 3, PIPE_TYPE_BYTE = 0, PIPE_WAIT = 0, PIPE_UNLIMITED_INSTANCES = 255;
        private const uint ERROR_PIPE_BUSY = 231, ERROR_PIPE_CONNECTED = 535;
        /// <summary>
        /// ATTEMPTS limits Open to two CreateFile tries. WAIT_TIME is the milliseconds
        /// WaitNamedPipe may wait for a free server instance between them.
        /// </summary>
        private const int ATTEMPTS = 2, WAIT_TIME = 5000;

        /// <summary>
        /// Marshalled by reference into CreateNamedPipe. Passing null instead of an instance gives
        /// the pipe default security.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        private class SecurityAttributes
        {
            /// <summary>
            /// Win32 reads the structure's size from this first field, so it is set to the
            /// marshalled size rather than left at zero.
            /// </summary>
            public int nLength = Marshal.SizeOf( typeof(SecurityAttributes) );
            public IntPtr lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        [DllImport( "kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true )]
        private static extern IntPtr CreateFile( string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template );

        [DllImport( "kernel32.dll", EntryPoint = "WaitNamedPipeW", CharSet = CharSet.Unicode, SetLastError = true )]
        private static extern bool WaitNamedPipe( string name, int timeout );

        [DllImport( "kernel32.dll", EntryPoint = "CreateNamedPipeW", CharSet = CharSet.Unicode, SetLastError = true )]
        private static extern IntPtr CreateNamedPipe( string name, uint openMode, uint pipeMode, uint maxInstances, uint outBuffer, uint inBuffer, uint timeout, SecurityAttributes security );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool ConnectNamedPipe( IntPtr handle, IntPtr overlapped );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool DisconnectNamedPipe( IntPtr handle );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool ReadFile( IntPtr handle, byte[] buffer, uint count, out uint read, IntPtr overlapped );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool WriteFile( IntPtr handle, byte[] buffer, uint count, out uint written, IntPtr overlapped );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool FlushFileBuffers( IntPtr handle );

        [DllImport( "kernel32.dll", SetLastError = true )]
        private static extern bool CloseHandle( IntPtr handle );

        [DllImport( "advapi32.dll", SetLastError = true )]
        private static extern bool InitializeSecurityDescriptor( IntPtr descriptor, uint revision );

        [DllImport( "advapi32.dll", SetLastError = true )]
        private static extern bool SetSecurityDescriptorDacl( IntPtr descriptor, bool daclPresent, IntPtr dacl, bool daclDefaulted );

        /// <summary>
        /// Only static members are used, so no instance is ever made.
        /// </summary>
        private NamedPipeWrapper()
        {
        }

        /// <summary>
        /// CreateFile and CreateNamedPipe return -1 on failure. Zero is also rejected, and so is a
        /// missing handle object.
        /// </summary>
        private static bool IsValid( PipeHandle handle )
        {
            return handle != null && handle.Handle != new IntPtr( -1 ) && handle.Handle != IntPtr.Zero;
        }

        /// <summary>
        /// Works only because every import sets SetLastError, and it must run before any other call
        /// can replace the captured code.
        /// </summary>
        private static uint LastError()
        {
            return (uint)Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Opens the client end of \\server\pipe\name, waiting while the server is busy; throws
        /// NamedPipeIOException when it cannot.
        /// </summary>
        public static PipeHandle ConnectToPipe( string pipeName, string serverName )
        {
            PipeHandle handle;
            uint error;
            // Open keeps the last Win32 error so the exception can carry it; TryConnectToPipe
            // discards it.
            if ( !Open( pipeName, serverName, out handle, out error ) )
            {
                throw new NamedPipeIOException( "Error connecting to pipe " + pipeName + ". Internal error: " + error, error );
            }
            return handle;
        }

        /// <summary>
        /// As ConnectToPipe, but tells failure by its result.
        /// </summary>
        public static bool TryConnectToPipe( string pipeName, string serverName, out PipeHandle handle )
        {
            uint error;
            return Open( pipeName, serverName, out handle, out error );
        }

        private static bool Open( string pipeName, string serverName, out PipeHandle handle, out uint error )
        {
            // With serverName "." the path names a pipe on the local machine, the same form Create
            // uses.
            string path = @"\\" + serverName + @"\pipe\" + pipeName;
            handle = new PipeHandle();
            error = 0;
            // A busy pipe gets one wait and one more try. Any other error, or a wait that fails,
            // ends the loop at once.
            for ( int attempt = 0; attempt < ATTEMPTS; attempt++ )
            {
                handle.Handle = CreateFile( path, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero );
                if ( IsValid( handle ) )
                {
                    handle.State = InterProcessConnectionState.ConnectedToServer;
                    return true;
                }
                error = LastError();
                // ERROR_PIPE_BUSY means every server instance is taken. WaitNamedPipe returns true
                // when an instance frees up within WAIT_TIME, and only then is CreateFile retried.
                if ( error != ERROR_PIPE_BUSY || !WaitNamedPipe( path, WAIT_TIME ) )
                {
                    break;
                }
            }
            // Reached after both tries fail or after an early break. The returned handle still
            // holds the invalid value from the last CreateFile.
            handle.State = InterProcessConnectionState.Error;
            return false;
        }

        /// <summary>
        /// Creates the server end of \\.\pipe\name. A pipe that is not secure lets everyone
        /// connect (a null DACL); a secure one keeps the default security.
        /// </summary>
        public static PipeHandle Create( string name, uint outBuffer, uint inBuffer, bool secure )
        {
            SecurityAttributes security = null;
            IntPtr descriptor = IntPtr.Zero;
            try
            {
                // A descriptor whose DACL is present but null grants access to everyone, which is
                // what the non-secure case sets up.
                if ( !secure )
                {
                    descriptor = Marshal.AllocHGlobal( 64 );
                    // The descriptor is initialised before its DACL is set. If either step fails,
                    // the Win32 error is thrown, and the finally block still frees the memory.
                    if ( !InitializeSecurityDescriptor( descriptor, 1 ) || !SetSecurityDescriptorDacl( descriptor, true, IntPtr.Zero, false ) )
                    {
                        uint error = LastError();
                        throw new NamedPipeIOException( "Error setting the security of pipe " + name + ". Internal error: " + error, error );
                    }
                    security = new SecurityAttributes();
                    security.lpSecurityDescriptor = descriptor;
                }
                PipeHandle handle = new PipeHandle();
                // Each message is written as a byte stream, and every operation on the handle
                // waits until it completes. Any number of instances may share the name.
                handle.Handle = CreateNamedPipe( @"\\.\pipe\" + name, PIPE_ACCESS_DUPLEX, PIPE_TYPE_BYTE | PIPE_WAIT, PIPE_UNLIMITED_INSTANCES, outBuffer, inBuffer, 0, security );
                if ( !IsValid( handle ) )
                {
                    uint error = LastError();
                    throw new NamedPipeIOException( "Error creating pipe " + name + ". Internal error: " + error, error );
                }
                handle.State = InterProcessConnectionState.Created;
                return handle;
            }
            finally
            {
                // Runs whether creation succeeded or threw, so the unmanaged descriptor memory is
                // freed exactly once.
                if ( descriptor != IntPtr.Zero )
                {
                    Marshal.FreeHGlobal( descriptor );
                }
            }
        }

        /// <summary>
        /// Waits for a client on a server handle.
        /// </summary>
        public static void Connect( PipeHandle handle )
        {
            // Blocks until a client opens the pipe.
            if ( !ConnectNamedPipe( handle.Handle, IntPtr.Zero ) )
            {
                uint error = LastError();
                // ERROR_PIPE_CONNECTED means a client connected between CreateNamedPipe and this
                // call. That counts as success.
                if ( error != ERROR_PIPE_CONNECTED )
                {
                    handle.State = InterProcessConnectionState.Error;
                    throw new NamedPipeIOException( "Error waiting for a pipe client. Internal error: " + error, error );
                }
            }
            handle.State = InterProcessConnectionState.ConnectedToClient;
        }

        /// <summary>
        /// Lets the client of a server handle go.
        /// </summary>
        public static void Disconnect( PipeHandle handle )
        {
            // The result is not checked; State becomes Disconnected either way.
            DisconnectNamedPipe( handle.Handle );
            handle.State = InterProcessConnectionState.Disconnected;
        }

        /// <summary>
        /// Closes a handle; an invalid one is left alone.
        /// </summary>
        public static void Close( PipeHandle handle )
        {
            // Skipping an invalid handle means closing a connection whose open failed does not
            // call CloseHandle on -1 or zero.
            if ( IsValid( handle ) )
            {
                CloseHandle( handle.Handle );
                handle.State = InterProcessConnectionState.Closed;
            }
        }

        public static void Write( PipeHandle handle, string text )
        {
            byte[] body = Encoding.UTF8.GetBytes( text );
            // The length is the UTF-8 byte count, not the character count. For example, "é" writes
            // the prefix 2 followed by two bytes.
            WriteBytes( handle, BitConverter.GetBytes( body.Length ) );
            WriteBytes( handle, body );
            // On a pipe, FlushFileBuffers waits until the other end has read everything written,
            // so Write returns only after the message has been taken.
            if ( !FlushFileBuffers( handle.Handle ) )
            {
                Fail( handle, "Error writing to pipe" );
            }
        }

        public static string Read( PipeHandle handle, int maxBytes )
        {
            // The four prefix bytes are read with the same byte order that Write used to produce
            // them.
            int length = BitConverter.ToInt32( ReadBytes( handle, 4 ), 0 );
            // The prefix is checked before anything is allocated. With maxBytes 1024, a prefix of
            // 2000 or a negative one marks the handle as Error and throws.
            if ( length < 0 || length > maxBytes )
            {
                handle.State = InterProcessConnectionState.Error;
                throw new NamedPipeIOException( "Pipe message of " + length + " bytes is longer than " + maxBytes + "." );
            }
            // A zero-length message reads no body bytes and returns an empty string.
            return Encoding.UTF8.GetString( ReadBytes( handle, length ) );
        }

        private static void WriteBytes( PipeHandle handle, byte[] bytes )
        {
            uint written;
            // A short write is treated as a failure, the same as a failed call.
            if ( !WriteFile( handle.Handle, bytes, (uint)bytes.Length, out written, IntPtr.Zero ) || written != bytes.Length )
            {
                Fail( handle, "Error writing to pipe" );
            }
        }

        /// <summary>
        /// A read on a byte-mode pipe may return fewer bytes than asked, so the loop asks again for
        /// the rest. For example, with count 10 and a first read of 6, the next request is for 4.
        /// </summary>
        private static byte[] ReadBytes( PipeHandle handle, int count )
        {
            byte[] bytes = new byte[count];
            int done = 0;
            while ( done < count )
            {
                byte[] part = new byte[count - done];
                uint read;
                // Zero bytes read is treated as failure, so a closed other end ends the loop
                // instead of spinning forever.
                if ( !ReadFile( handle.Handle, part, (uint)part.Length, out read, IntPtr.Zero ) || read == 0 )
                {
                    Fail( handle, "Error reading from pipe" );
                }
                // Only the bytes actually read are copied, placed right after those already
                // gathered.
                Array.Copy( part, 0, bytes, done, (int)read );
                done += (int)read;
            }
            return bytes;
        }

        /// <summary>
        /// The error code is taken before anything else, then the handle is marked Error and the
        /// exception is thrown. Callers never get past this call.
        /// </summary>
        private static void Fail( PipeHandle handle, string text )
        {
            uint error = LastError();
            handle.State = InterProcessConnectionState.Error;
            throw new NamedPipeIOException( text + ". Internal error: " + error, error );
        }
    }
}
