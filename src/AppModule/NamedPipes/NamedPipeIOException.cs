using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using AppModule.InterProcessComm;

namespace AppModule.NamedPipes
{
    /// <summary>
    /// This exception will be thrown if something bad happens on establishing the
    /// connection between different processes.
    /// ErrorCode contains the Windows error code of the error.
    /// </summary>
    [ComVisible(true)]
    public class NamedPipeIOException : InterProcessIOException
    {
        /// <summary>
        /// Windows ERROR_FILE_NOT_FOUND, reported when opening a pipe name that no server has
        /// created.
        /// </summary>
        private const uint ErrorFileNotFound = 2;

        /// <summary>
        /// [member contructor set only text]
        /// </summary>
        /// <param name="text"></param>
        public NamedPipeIOException( string text )
            : base( text )
        {
        }

        /// <summary>
        /// [member contructor set text and error]
        /// </summary>
        /// <param name="text"></param>
        /// <param name="errorCode"></param>
        public NamedPipeIOException( string text, uint errorCode )
            : base( text )
        {
            this.ErrorCode = errorCode;
            // Only this code marks the server as unavailable. Every other code leaves
            // IsServerAvailable true, so callers can tell a missing server from other failures.
            if ( errorCode == ErrorFileNotFound )
            {
                this.IsServerAvailable = false;
            }
        }

        /// <summary>
        /// [member contructor set members with serialized values]
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected NamedPipeIOException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
