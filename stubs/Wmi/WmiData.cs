// Stand-in for WMI (System.Management), which Mono does not implement: instances and their
// properties come from the XML file named by $WMI_DATA, one element per instance, named after its
// class, its attributes the properties.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Management
{
    internal static class WmiData
    {
        internal static List<ManagementObject> Instances(string className)
        {
            string file = Environment.GetEnvironmentVariable("WMI_DATA");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return new List<ManagementObject>();
            return XDocument.Load(file).Root.Elements()
                .Where(e => string.Equals(e.Name.LocalName, className, StringComparison.OrdinalIgnoreCase))
                .Select(e => new ManagementObject(e.Name.LocalName, e.Attributes().ToDictionary(a => a.Name.LocalName, a => (object)a.Value, StringComparer.OrdinalIgnoreCase)))
                .ToList();
        }
    }
}
