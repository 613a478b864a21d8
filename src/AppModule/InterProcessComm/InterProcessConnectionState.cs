using System.Runtime.InteropServices;

namespace AppModule.InterProcessComm
{
    /// <summary>
    /// Where a connection's handle stands.
    /// </summary>
    [ComVisible(true)]
    public enum InterProcessConnectionState
    {
        NotSet,
        Error,
        Created,
        ConnectedToClient,
        ConnectedToServer,
        Disconnected,
        Closed
    }
}
