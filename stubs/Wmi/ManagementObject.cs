// Stand-in for WMI: one instance of a class, read from the $WMI_DATA file (see WmiData.cs), or a
// disk named by its path (win32_logicaldisk.deviceid="c:") and read by Get(): its FreeSpace is the
// real free space of the drive that holds "/". Methods are recorded, never performed.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;
        private readonly string path;
        private readonly string className;

        internal ManagementObject(string className, Dictionary<string, object> properties)
        {
            this.className = className;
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

        /// <summary>
        /// Records the call ("Class.Method" on a line of $WMI_DATA.calls) and performs nothing:
        /// a Reboot reboots no machine.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args, object options)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("WMI_DATA") + ".calls", className + "." + methodName + Environment.NewLine);
            return 0u;
        }

        public void Dispose()
        {
        }
    }
}
