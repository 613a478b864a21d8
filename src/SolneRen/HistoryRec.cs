/*
 * Holds one history record as public string fields; it has no behavior.
 */
namespace SolneRen
{
    public class HistoryRec
    {
        public string   m_szOpDate=string.Empty;
		public string 	m_szOpDateDetail=string.Empty;
        /// <summary>
        /// Unlike the string fields, this array starts null, so check it before use.
        /// </summary>
        public string[] m_saNodeInfo;
		public string	m_szReInstallable=string.Empty;
		public string	m_szHide=string.Empty;
		public string 	m_szLocalFilePath=string.Empty;
	}
}
