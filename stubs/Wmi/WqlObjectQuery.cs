// Stand-in for WMI: a WQL query of the form "Select * from <Class>" (see WmiData.cs).
using System.Text.RegularExpressions;

namespace System.Management
{
    public class WqlObjectQuery
    {
        public WqlObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; set; }

        internal string ClassName
        {
            get
            {
                Match m = Regex.Match(QueryString ?? "", @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
                if (!m.Success)
                    throw new ArgumentException("Invalid query: " + QueryString);
                return m.Groups[1].Value;
            }
        }
    }
}
