using System.Collections.Generic;

namespace SolneRen
{
    /// <summary>
    /// One driver package (INF) of a catalog item: its version and class, and the hardware ids of
    /// this PC that it supports.
    /// </summary>
    public class PrimitiveInfItem
    {
        public string szVersion = string.Empty;
        public string szClass = string.Empty;
        public List<string> slHwIds = new List<string>();
    }
}
