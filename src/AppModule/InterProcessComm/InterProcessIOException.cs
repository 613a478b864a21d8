using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace AppModule.InterProcessComm
{
    /// <summary>
    /// This exception will be thrown if something bad happens on establishing the
    /// connection between different processes.
    /// ErrorCode contains the Windows error code of the error.
    /// </summary>
    [ComVisible(true)]
    public class InterProcessIOException : Exception
    {
        /// <summary>
        /// Stays true unless a subclass clears it. NamedPipeIOException does so only for error code
        /// 2.
        /// </summary>
        public bool   IsServerAvailable = true;
        /// <summary>
        /// Remains 0 when no Windows error code was supplied, as with the text-only constructor.
        /// </summary>
        public uint   ErrorCode = 0;

        /// <summary>
        /// [member contructor set text]
        /// </summary>
        /// <param name="text"></param>
        public InterProcessIOException( string text )
            : base( text )
        {
        }

        /// <summary>
        /// [member contructor set members with serialized values]
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected InterProcessIOException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
