// Stand-in for WMI: one property of an instance (see WmiData.cs).
namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
