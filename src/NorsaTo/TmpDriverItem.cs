using System.Xml;

namespace NorsaTo
{
    /// <summary>
    /// A catalog driver item with the hardware id and the newest version it offers for this PC,
    /// while duplicate items are purged.
    /// </summary>
    public class TmpDriverItem
    {
        public XmlNode oXmlNode;
        public string szHWID = string.Empty;
        public string szVersion = string.Empty;
    }
}
