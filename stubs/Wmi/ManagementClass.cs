// Stand-in for WMI: a class by its path ("\\machine\root\cimv2:Win32_BIOS" or "Win32_BIOS"),
// whose instances come from the $WMI_DATA file (see WmiData.cs).
namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path.Substring(path.LastIndexOf(':') + 1);
        }

        /// <summary>
        /// Where and how the class is reached; only its options are set (EnablePrivileges).
        /// </summary>
        public ManagementScope Scope { get; } = new ManagementScope();

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(WmiData.Instances(className));
        }

        public void Dispose()
        {
        }
    }
}
