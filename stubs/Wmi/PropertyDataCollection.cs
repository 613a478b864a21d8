// Stand-in for WMI: the properties of an instance by name (see WmiData.cs).
namespace System.Management
{
    public class PropertyDataCollection
    {
        private readonly ManagementObject owner;

        internal PropertyDataCollection(ManagementObject owner)
        {
            this.owner = owner;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(owner[propertyName]); }
        }
    }
}
