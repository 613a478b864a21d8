// Stand-in for WMI: runs a WqlObjectQuery against the $WMI_DATA file (see WmiData.cs).
namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(WqlObjectQuery query)
        {
            Query = query;
        }

        public WqlObjectQuery Query { get; set; }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(WmiData.Instances(Query.ClassName));
        }

        public void Dispose()
        {
        }
    }
}
