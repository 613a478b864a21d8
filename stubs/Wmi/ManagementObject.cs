// Stand-in for WMI: one instance of a class, read from the $WMI_DATA file (see WmiData.cs).
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(string className, Dictionary<string, object> properties)
        {
            ClassName = className;
            this.properties = properties;
        }

        internal string ClassName { get; private set; }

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
