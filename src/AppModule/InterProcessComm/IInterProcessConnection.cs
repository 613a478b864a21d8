using System;
using System.Runtime.InteropServices;

namespace AppModule.InterProcessComm
{
    /// <summary>
    /// A connection between two processes that exchanges strings.
    /// </summary>
    [ComVisible(true)]
    public interface IInterProcessConnection : IDisposable
    {
        void Connect();
        void Close();
        string Read();
        void Write( string text );
    }
}
