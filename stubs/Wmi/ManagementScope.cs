// Stand-in for WMI: the connection options of a class (see WmiData.cs); they change nothing here.
namespace System.Management
{
    public class ManagementScope
    {
        public ConnectionOptions Options { get; } = new ConnectionOptions();
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }
}
