using System.Collections.Generic;

namespace SolneRen
{
    /// <summary>
    /// One hardware id of this PC and the driver versions a catalog item offers for it, newest
    /// first.
    /// </summary>
    public class NormInfItem
    {
        public string szHwId = string.Empty;
        public List<string> slVersion = new List<string>();
    }
}
