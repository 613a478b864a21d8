// Stand-in for WMI: one instance of a class, read from the $WMI_DATA file (see WmiData.cs), or a
// disk named by its path (win32_logicaldisk.deviceid="c:") and read by Get(): its FreeSpace is the
// real free space of the drive that holds "/".
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;
        private readonly string path;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// An instance named by its path, such as win32_logicaldisk.deviceid="c:"; Get() reads it.
        /// </summary>
        public ManagementObject(string path)
        {
            this.path = path;
            properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        public void Get()
        {
            Match m = Regex.Match(path, @"^(\w+)\.(\w+)=""?([^""]*)""?$");
            if (!m.Success)
                throw new ArgumentException("Invalid object path: " + path);
            if (!string.Equals(m.Groups[1].Value, "Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Not found: " + path);
            properties[m.Groups[2].Value] = m.Groups[3].Value;
            properties["FreeSpace"] = (ulong)new DriveInfo("/").AvailableFreeSpace;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                return properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }

        public void Dispose()
        {
        }
    }
}
