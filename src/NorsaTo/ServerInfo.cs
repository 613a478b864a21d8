/*
 * Checks a server-supplied XML catalogue of BIOS, driver, document and application packages
 * against the local machine and builds the list of items to offer. CheckforUpdate gets the
 * catalogue text from one of three sources: the processed file saved by an earlier run, local XML
 * files after a network ping, or an HTTP request that follows server redirects. It undoes the
 * text's escapes, parses it, and passes each section to a Check* method; each of these appends
 * 17-slot string arrays to the shared alDiffItem list. Driver items are first deduplicated per
 * hardware ID by PurgeNodes, and serial-range items are gated by InSnRange. Hidden items are then
 * reconciled in both directions, the list is written to a status file and _Success is set, with
 * Config carrying paths, history and hidden-item state through every call.
 */
namespace NorsaTo
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Collections;
    using System.Collections.Generic;
    using SolneRen;
    /// <summary>
    /// Callers can poll the status flags on an instance; the fields are volatile, so each read sees
    /// the latest write without locking. CheckforUpdate is the entry point, and it leaves its
    /// results in its ref arguments, in Config and in the files it writes.
    /// </summary>
    internal class ServerInfo
    {
        /// <summary>
        /// Element names looked up directly under the catalogue root with SelectSingleNode; each
        /// selects the section that one Check* method scans. TYPE_APP is also looked up under the
        /// root of the separate software-deployment document.
        /// </summary>
        private const string TYPE_BIOS = "BIOS";
        private const string TYPE_DRIVER = "Driver";
        private const string TYPE_APP = "Application";
        private const string TYPE_DOC = "Document";
        /// <summary>
        /// Set true only by the last step of a complete CheckforUpdate run and set false when the
        /// fetched content is empty. The other early returns (missing saved file, no network,
        /// file-wait timeout, unparseable XML, a thrown exception) leave its previous value in
        /// place.
        /// </summary>
        public volatile bool _Success;
        public volatile bool _bSelfUpdate;
        /// <summary>
        /// When true, the server branch pings the server, up to four attempts, before requesting.
        /// When false no ping happens and _bNetwork keeps whatever value it already had.
        /// </summary>
        public volatile bool _bChkStatus = true;
        /// <summary>
        /// Result of the last ping in the server branch. The redirect loop reads it: when a
        /// redirect sequence is pending and this is false, the loop gives up with an empty result,
        /// which counts as failure.
        /// </summary>
        public volatile bool _bNetwork = true;
        public ServerInfo()
        {
        }

        /// <summary>
        /// Turns catalogue text into the list of offerable items in alDiffItem and saves the
        /// outcome. If oConfig.bUseSavedServerInfo is set it reads the processed file from an
        /// earlier server run. Otherwise, if oConfig.bLocalXmlVersion is set, it reads the
        /// _Local.xml copy plus the software-deployment file. In all other cases it queries the
        /// server over HTTP. alDiffItem is replaced by a new list, not appended to, and every
        /// exception ends in the outer catch and is only logged.
        /// </summary>
        public void CheckforUpdate(ref Config oConfig, ref ArrayList alDiffItem)
        {
            try
            {
                string ServerResult = string.Empty;
                string AppDeploySeverResult = string.Empty;


                // Saved mode makes no network access; the file at sServerInfo is the processed
                // document written at the end of an earlier server-mode run.
                if (oConfig.bUseSavedServerInfo == true)
                {
                    string XmlFullPath = oConfig.sServerInfo;
                    // A missing file returns quietly without touching _Success.
                    if (File.Exists(XmlFullPath) == false)
                        return;
                    FileStream fsRead = new FileStream(XmlFullPath,
                                    FileMode.Open,
                                    FileAccess.Read);
                    StreamReader srRead = new StreamReader(fsRead);

                    ServerResult = srRead.ReadToEnd();
                    // Closing the reader also closes the FileStream beneath it.
                    srRead.Close();
                    if (ServerResult == "")
                    {
                        this._Success = false;
                        return;
                    }

                    string tmpXml = ServerResult;
                    // Undoes escaping in the text before parsing: the CR LF character-reference
                    // pair becomes the marker "^nl;", and &lt; and &gt; become real angle
                    // brackets, so escaped markup turns into elements. For example "&lt;Item
                    // /&gt;" becomes "<Item />". Other entities such as &amp; are left as they
                    // are. The same three replacements are applied to every source below.
                    tmpXml = tmpXml.Replace("&#xD;&#xA;", "^nl;");
                    tmpXml = tmpXml.Replace("&lt;", "<");
                    tmpXml = tmpXml.Replace("&gt;", ">");
                    ServerResult = tmpXml;

                    LogNRegistry.Log2File("",
                        String.Format("xml size={0}", ServerResult.Length.ToString()),
                        "CheckForUpdate()");

                    // When the text is exactly 120 characters long it is written to the log in
                    // full between two empty log lines; other sizes only get the size line above.
                    if (ServerResult.Length == 120)
                    {
                        LogNRegistry.Log2File("", "", "CheckforUpdate");
                        LogNRegistry.Log2File("", ServerResult, "CheckforUpdate");
                        LogNRegistry.Log2File("", "", "CheckforUpdate");
                    }
                }
                else if (oConfig.bLocalXmlVersion == true)
                {
                    // Local mode starts with a fixed 4-second pause before pinging and reading
                    // files.
                    System.Threading.Thread.Sleep(4 * 1000);
                    // The local catalogue path is derived from sServerInfo; for example
                    // "C:\Data\Info.xml" becomes "C:\Data\Info_Local.xml". Replace acts on every
                    // ".xml" in the path, not only the extension.
                    string XmlFullPath = oConfig.sServerInfo.Replace(".xml", "_Local.xml");
                    string AppDeployXmlFullPath = oConfig.sAppDeployInfo;


                    int bb = 0;
                    bool _bNetwork2 = false;
                    try
                    {
                        // Up to four pings, stopping at the first success. Only the local flag is
                        // used here, so the _bNetwork field is unchanged in this branch. With no
                        // reply or a thrown exception the method returns and _Success keeps its
                        // old value.
                        for (bb = 0; bb < 4; bb++)
                        {
                            if (Common.PingServer(oConfig.sAlririoHttpServer_ping) == true)
                            {
                                _bNetwork2 = true;
                                break;
                            }
                        }
                        if (_bNetwork2 == false)
                            return;
                    }
                    catch (Exception ex)
                    {
                        LogNRegistry.Log2File("", ex, "Check Network connection.");
                        return;
                    }

                    //Issue: sometimes xml file size 0 byte, wait for file exists
                    int nCounter_Wait = 30;
                    // Checks for the file up to 30 times, one second apart, so about 30 seconds at
                    // most. A break leaves the counter above zero; only 30 failed checks bring it
                    // to 0, which the test below treats as a timeout.
                    while (nCounter_Wait > 0)
                    {
                        if (File.Exists(XmlFullPath) == true)
                            break;
                        nCounter_Wait--;
                        System.Threading.Thread.Sleep(1 * 1000);
                    }
                    if (nCounter_Wait <= 0)
                    {
                        LogNRegistry.Log2File("", "wait timeout file:" + XmlFullPath, "CheckforUpdate");
                        return;
                    }
                    FileStream fsRead = new FileStream(XmlFullPath,
                                        FileMode.Open,
                                        FileAccess.Read);
                    StreamReader srRead = new StreamReader(fsRead);
                    ServerResult = srRead.ReadToEnd();
                    // Empty content is only logged here. The method goes on to the deployment file
                    // and gives up only if both turn out empty.
                    if (ServerResult == "")
                    {
                        LogNRegistry.Log2File("", "empty content:" + XmlFullPath, "CheckforUpdate");
                    }
                    else
                    {
                        string tmpXml = ServerResult;
                        tmpXml = tmpXml.Replace("&#xD;&#xA;", "^nl;");
                        tmpXml = tmpXml.Replace("&lt;", "<");
                        tmpXml = tmpXml.Replace("&gt;", ">");
                        ServerResult = tmpXml;

                        LogNRegistry.Log2File("",
                            String.Format("xml size={0}", ServerResult.Length.ToString()),
                            "CheckForUpdate()");

                        if (ServerResult.Length == 120)
                        {
                            LogNRegistry.Log2File("", "", "CheckforUpdate");
                            LogNRegistry.Log2File("", ServerResult, "CheckforUpdate");
                            LogNRegistry.Log2File("", "", "CheckforUpdate");
                        }
                    }
                    srRead.Close();
                    fsRead.Close();

                    //Issue: sometimes xml file size 0 byte, wait for file exists
                    nCounter_Wait = 10;
                    // The second wait is shorter: 10 checks at 500 ms, about 5 seconds. A timeout
                    // here returns even when the catalogue above was read successfully.
                    while (nCounter_Wait > 0)
                    {
                        if (File.Exists(AppDeployXmlFullPath) == true)
                            break;
                        nCounter_Wait--;
                        System.Threading.Thread.Sleep(500);
                    }
                    if (nCounter_Wait <= 0)
                    {
                        LogNRegistry.Log2File("", "wait timeout file:" + AppDeployXmlFullPath, "CheckforUpdate");
                        return;
                    }


                    fsRead = new FileStream(AppDeployXmlFullPath,
                                    FileMode.Open,
                                    FileAccess.Read);
                    srRead = new StreamReader(fsRead);
                    AppDeploySeverResult = srRead.ReadToEnd();
                    if (AppDeploySeverResult == "")
                    {
                        LogNRegistry.Log2File("", "empty content:" + AppDeployXmlFullPath, "CheckforUpdate");
                    }
                    else
                    {
                        string tmpXml = AppDeploySeverResult;
                        tmpXml = tmpXml.Replace("&#xD;&#xA;", "^nl;");
                        tmpXml = tmpXml.Replace("&lt;", "<");
                        tmpXml = tmpXml.Replace("&gt;", ">");
                        AppDeploySeverResult = tmpXml;

                        LogNRegistry.Log2File("",
                            String.Format("software deployment xml size={0}", AppDeploySeverResult.Length.ToString()),
                            "CheckForUpdate()");

                        if (AppDeploySeverResult.Length == 120)
                        {
                            LogNRegistry.Log2File("", "", "CheckforUpdate");
                            LogNRegistry.Log2File("", AppDeploySeverResult, "CheckforUpdate");
                            LogNRegistry.Log2File("", "", "CheckforUpdate");
                        }
                    }
                    srRead.Close();
                    fsRead.Close();


                    // Only both being empty counts as failure. If just one is empty the method
                    // continues, and LoadXml on the empty string throws below, which marks that
                    // document as absent.
                    if (ServerResult == "" && AppDeploySeverResult == "")
                    {
                        this._Success = false;
                        return;
                    }
                }
                else
                {
                    // Server mode: optional ping, a request loop that follows redirects, then the
                    // raw reply is saved and unescaped.
                    if (_bChkStatus == true)
                    {
                        try
                        {
                            // Cleared first so that an exception from PingServer, as well as four
                            // failed pings, leaves the field false.
                            this._bNetwork = false;
                            for (int i = 0; i < 4; i++)
                            {
                                if (Common.PingServer(oConfig.sAlririoHttpServer_ping) == true)
                                {
                                    this._bNetwork = true;
                                    break;
                                }
                            }

                            if (this._bNetwork == false)
                                return;
                        }
                        catch (Exception ex)
                        {
                            this._bNetwork = false;
                            LogNRegistry.Log2File("", ex, "Check Network connection.");
                            return;
                        }
                    }
                    // The SHA-1 of the raw reply saved by the previous run (the _ori.xml file)
                    // goes, together with the serial number, into the request string built below.
                    // With no saved file, the hash of an empty string is converted to hex and used
                    // instead.
                    string SHA1HashCode = string.Empty;
                    if (File.Exists(oConfig.sServerInfo + "_ori.xml") == true)
                    {
                        Common.GetFileSHA1HashCode(oConfig.sServerInfo + "_ori.xml", ref SHA1HashCode);
                    }
                    else
                    {
                        byte[] ret = Common.GetStringSHA1HashCode("");
                        for (int i = 0; i < ret.Length; i++)
                        {
                            // Two upper-case hex digits per byte; for example bytes 0x0A and 0xF3
                            // give "0AF3".
                            SHA1HashCode += string.Format("{0:X2}", ret[i]);
                        }
                    }

                    string AlririoHTTP_Str = string.Empty;
                    string AlririoHTTP_Timing = string.Empty;

                    LogNRegistry.Log2File("", oConfig.sDriverXML, "ServerInfo.CheckforUpdate()");

                    // The user-agent and request strings are built once and reused for every
                    // request in the loop below.
                    string AlririoHTTP_Str_UserAgent = AlririoHTTP.BuildStr_UserAgent_V2(Common.GetVersionString());
                    string AlririoHTTP_Str_Alririo = AlririoHTTP.BuildStr_Alririo_V2(SHA1HashCode, oConfig.sSerialNo);
                    LogNRegistry.Log2File("", "end build up Alririo String", "CheckforUpdate()");
                    // Key of the server currently taken from oConfig.slALUServers; GetStrDigit
                    // replaces it before each redirected request.
                    string sReBlockSEQ = "1";

                    // The loop has no exit condition and ends only through a break. While
                    // oConfig.szReSEQ is empty, one request in mode "3" goes to the current
                    // sDriverXML. A reply whose timing text contains "302" stores AlririoHTTP_Str
                    // as szReSEQ, a string whose single characters are keys into slALUServers.
                    // Each later pass takes the character at nChecker_ReSEQ, points the base URL,
                    // ping host and sDriverXML at that server, and requests in mode "1". szReSEQ
                    // lives in oConfig, so a sequence left from an earlier call is used from the
                    // first pass.
                    for (int nChecker_ReSEQ = 0; ; )
                    {
                        if (oConfig.szReSEQ != string.Empty)
                        {
                            // With a redirect sequence pending and no network reported, no request
                            // is tried and the result is forced empty.
                            if (this._bNetwork == false)
                            {
                                ServerResult = string.Empty;
                                break;
                            }
                            // Once the counter has run past the end of szReSEQ, no request is made
                            // in this pass. ServerResult and AlririoHTTP_Timing keep their values
                            // from the previous pass, and the checks below decide whether to stop.
                            if (GetStrDigit(oConfig.szReSEQ, nChecker_ReSEQ, out sReBlockSEQ) == true)
                            {
                                oConfig.sAlririoHttpServer = String.Format("http://{0}/ServerInfo", oConfig.slALUServers[sReBlockSEQ].ToString());
                                oConfig.sAlririoHttpServer_ping = oConfig.slALUServers[sReBlockSEQ].ToString();

                                LogNRegistry.Log2File("",
                                    String.Format("REDIRECT RT:{0} idx={1}, AlririoHttpServer={2}", "1", sReBlockSEQ, oConfig.sAlririoHttpServer),
                                    "CheckForUpdate()");

                                // The catalogue address is rebuilt from the new base. Culture and
                                // trimmed model form the folder, and the file name is
                                // model_OScode_culture.xml; for example model " AB12 " becomes
                                // AB12 in both places.
                                string sDriverXML_Path = Path.Combine(oConfig.sAlririoHttpServer,
                                    String.Format("{0}/{1}", oConfig.sCulture_T, oConfig.sSystemModel.Trim()));
                                oConfig.sDriverXML = String.Format("{0}/{1}_{2}_{3}.xml",
                                    sDriverXML_Path, oConfig.sSystemModel.Trim(), oConfig.GetOSCode(), oConfig.sCulture_T);

                                LogNRegistry.Log2File("",
                                    String.Format("REDIRECT RT:{0} idx={1}, sDriverXML={2}", "1", sReBlockSEQ, oConfig.sDriverXML),
                                    "CheckForUpdate()");

                                // Redirected requests use mode "1" and the first direct request
                                // uses "3". Both pass the same _ori.xml path and FUBDLRString.
                                ServerResult = AlririoHTTP.GetPlatformInfo_V2(oConfig.sDriverXML, AlririoHTTP_Str_UserAgent, AlririoHTTP_Str_Alririo, oConfig.sSerialNo, "1", oConfig.sServerInfo + "_ori.xml", oConfig.FUBDLRString, out AlririoHTTP_Timing, out AlririoHTTP_Str);
                            }
                        }
                        else
                        {
                            ServerResult = AlririoHTTP.GetPlatformInfo_V2(oConfig.sDriverXML, AlririoHTTP_Str_UserAgent, AlririoHTTP_Str_Alririo, oConfig.sSerialNo, "3", oConfig.sServerInfo + "_ori.xml", oConfig.FUBDLRString, out AlririoHTTP_Timing, out AlririoHTTP_Str);
                        }
                        // A timing text containing "302" is a redirect answer, and the reply
                        // string becomes the new server sequence. If a sequence was already in use
                        // and the counter, read before its increment, had reached its length, the
                        // loop stops instead. Because the counter keeps growing across passes,
                        // repeated redirects cannot run forever.
                        if (AlririoHTTP_Timing.Contains("302"))
                        {
                            if (oConfig.szReSEQ != string.Empty && nChecker_ReSEQ++ >= oConfig.szReSEQ.Length)
                                break;
                            oConfig.szReSEQ = AlririoHTTP_Str;
                            LogNRegistry.Log2File("",
                                String.Format("REDIRECT ALURC:{0} ReSEQ:{1}", AlririoHTTP_Timing, oConfig.szReSEQ),
                                "CheckForUpdate()");
                        }
                        else
                        {
                            // An empty timing text ends the loop with whatever ServerResult holds.
                            // Any other non-redirect timing moves on to the next server key, and
                            // once the counter passes the sequence length the error is logged and
                            // the loop stops. Trace with szReSEQ "21" and every request failing:
                            // the counter goes 0 to 1 (next key "1"), then 1 to 2, then
                            // GetStrDigit fails, the timing is unchanged, and 2 >= 2 logs and
                            // breaks. With no sequence, 0 >= 0 stops after the first failure.
                            if (AlririoHTTP_Timing == string.Empty)
                            {
                                break;
                            }
                            else if (nChecker_ReSEQ++ >= oConfig.szReSEQ.Length)
                            {
                                LogNRegistry.Log2File("",
                                    String.Format("Connection Error:{0}", AlririoHTTP_Timing),
                                    "checkforUpdate()");
                                break;
                            }
                        }
                    }
                    // An empty result at this point is treated as failure and ends the run.
                    if (ServerResult == string.Empty)
                    {
                        this._Success = false;
                        return;
                    }


                    try
                    {
                        // The raw reply, with leading and trailing NUL characters trimmed, is
                        // saved as _ori.xml before any unescaping; its hash is what the next
                        // server request sends. A failure to write or to set the ACL is logged and
                        // does not stop the check.
                        StreamWriter srw = File.CreateText(oConfig.sServerInfo + "_ori.xml");
                        ServerResult = ServerResult.Trim('\0');
                        srw.Write(ServerResult);
                        srw.Close();
                        // On Vista or later the current Windows account gets a full-control allow
                        // rule on the file. The same is done below for the _debug.xml file and the
                        // processed file.
                        if (VistaSecurity.IsVistaOrHigher())
                        {
                            FileSecurity fSecurity = File.GetAccessControl(oConfig.sServerInfo + "_ori.xml");
                            fSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
                            File.SetAccessControl(oConfig.sServerInfo + "_ori.xml", fSecurity);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogNRegistry.Log2File("", ex, "CheckForUpdate(y)");
                    }
                    // Unescaping comes after the save, so _ori.xml keeps the reply as received
                    // apart from the trimmed NULs.
                    string tmpXml = ServerResult;
                    tmpXml = tmpXml.Replace("&#xD;&#xA;", "^nl;");
                    tmpXml = tmpXml.Replace("&lt;", "<");
                    tmpXml = tmpXml.Replace("&gt;", ">");
                    ServerResult = tmpXml;

                    LogNRegistry.Log2File("",
                        String.Format("xml size={0}", ServerResult.Length.ToString()),
                        "CheckForUpdate()");

                    if (ServerResult.Length == 120)
                    {
                        LogNRegistry.Log2File("", "", "CheckforUpdate");
                        LogNRegistry.Log2File("", ServerResult, "CheckforUpdate");
                        LogNRegistry.Log2File("", "", "CheckforUpdate");
                    }


                    // Called before the Check* methods that consult CheckHidden_forChk, and
                    // matched by CleanHidden_forChk after the status file is written.
                    oConfig.GetHidden_forChk();
                    // The previous processed file is removed, ignoring errors. It is rewritten
                    // from the parsed document after the checks, and that rewrite is what saved
                    // mode reads on a later call.
                    if (File.Exists(oConfig.sServerInfo) == true)
                    {
                        try
                        {
                            File.Delete(oConfig.sServerInfo);
                        }
                        catch { }
                    }

                }

                bool bDriverExist = true;
                // If parsing fails, an empty Root element is added so the SelectSingleNode calls
                // below still have a root to search; they then find nothing.
                XmlDocument xmlDriverDoc = new XmlDocument();
                try
                {
                    xmlDriverDoc.LoadXml(ServerResult);
                }
                catch (Exception ex)
                {
                    LogNRegistry.Log2File("", ex, "CheckForUpdate()");
                    bDriverExist = false;
                    xmlDriverDoc.AppendChild(xmlDriverDoc.CreateElement("Root"));
                }

                bool bAppDeployExist = true;
                XmlDocument xmlAppDeployDoc = new XmlDocument();
                try
                {
                    // Only local mode fills AppDeploySeverResult. In the other modes it is empty,
                    // LoadXml throws, and the deployment document stays without a root, so
                    // DocumentElement below is null.
                    xmlAppDeployDoc.LoadXml(AppDeploySeverResult);
                }
                catch (Exception ex)
                {
                    LogNRegistry.Log2File("", ex, "CheckForUpdate()");
                    bAppDeployExist = false;
                }

                // Returns when neither document is usable, leaving _Success unchanged.
                if (bDriverExist == false && bAppDeployExist == false)
                    return;


                // A copy of the parsed catalogue is saved as _debug.xml before any filtering. The
                // Check* methods read xmlDriverDoc but do not change it, and PurgeNodes writes
                // only into a detached clone.
                xmlDriverDoc.Save(oConfig.sServerInfo + "_debug.xml");
                if (VistaSecurity.IsVistaOrHigher())
                {
                    FileSecurity fSecurity2 = File.GetAccessControl(oConfig.sServerInfo + "_debug.xml");
                    fSecurity2.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(oConfig.sServerInfo + "_debug.xml", fSecurity2);
                }



                XmlElement xmlDriverRoot = xmlDriverDoc.DocumentElement;
                XmlElement xmlAppDeployRoot = xmlAppDeployDoc.DocumentElement;

                // Fresh lists: the caller's alDiffItem reference is replaced through ref, and
                // alAddHistory is reset once per run.
                alDiffItem = new ArrayList();
                oConfig.alAddHistory = new ArrayList(); //In order to Save History only once

                // Driver section: a clone emptied by RemoveAll of its children and attributes
                // becomes a container. PurgeNodes fills it with the items that survive
                // deduplication, and CheckDriver then scans only that container. The section
                // inside xmlDriverDoc stays as it was.
                XmlNode oNodeDriver = xmlDriverRoot.SelectSingleNode(TYPE_DRIVER);
                XmlNode New_oNodeDriver = null;
                if (oNodeDriver != null)
                {
                    New_oNodeDriver = oNodeDriver.Clone();
                    New_oNodeDriver.RemoveAll();
                    PurgeNodes(ref New_oNodeDriver, ref oNodeDriver, ref oConfig);
                }
                if (oNodeDriver != null)
                {
                    CheckDriver(ref alDiffItem, ref New_oNodeDriver, ref oConfig);
                }

                try
                {
                    // The Msg attribute of the root's first child becomes oConfig.szAlririoMsg. An
                    // empty value, an empty root (ChildNodes[0] is null) or a missing attribute
                    // all end with the default "?SN=".
                    oNodeDriver = xmlDriverRoot.ChildNodes[0];
                    oConfig.szAlririoMsg = oNodeDriver.Attributes["Msg"].Value.ToString();
                    if (oConfig.szAlririoMsg == "")
                    {
                        oConfig.szAlririoMsg = "?SN=";
                    }
                }
                catch (Exception ex)
                {
                    LogNRegistry.Log2File("", ex, "CheckForUpdate(get Alririo Msg)");
                    oConfig.szAlririoMsg = "?SN=";
                }

                // The remaining sections are checked in the order BIOS, Document, Application, and
                // the order matters. An Application item of install type "A" that is not yet
                // installed clears alDiffItem, which drops the entries added by the driver, BIOS
                // and document checks.
                oNodeDriver = xmlDriverRoot.SelectSingleNode(TYPE_BIOS);
                if (oNodeDriver != null)
                {
                    CheckBIOS(ref alDiffItem, ref oNodeDriver, ref oConfig);
                }

                oNodeDriver = xmlDriverRoot.SelectSingleNode(TYPE_DOC);
                if (oNodeDriver != null)
                {
                    CheckDoc(ref alDiffItem, ref oNodeDriver, ref oConfig);
                }

                oNodeDriver = xmlDriverRoot.SelectSingleNode(TYPE_APP);
                if (oNodeDriver != null)
                {
                    CheckApplication(ref alDiffItem, ref oNodeDriver, ref oConfig);
                }

                // Deployment entries are checked last, after the Application section, so they are
                // appended even after a self-update entry has emptied the list.
                XmlNode oNodeAppDeploy = null;
                if (xmlAppDeployRoot != null)
                    oNodeAppDeploy = xmlAppDeployRoot.SelectSingleNode(TYPE_APP);
                if (oNodeAppDeploy != null)
                {
                    CheckApplication_AppDeploy(ref alDiffItem, ref oNodeAppDeploy, ref oConfig);
                }


                // Saved as sServerInfo, the file that saved mode reads; the text in it already has
                // its escapes undone.
                xmlDriverDoc.Save(oConfig.sServerInfo);

                if (VistaSecurity.IsVistaOrHigher())
                {
                    FileSecurity fSecurity3 = File.GetAccessControl(oConfig.sServerInfo);
                    fSecurity3.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(oConfig.sServerInfo, fSecurity3);
                }

                {
                    // Filter out HiddenItems nodes in g_lst_HiddenItems (saved)
                    ArrayList tempItem = new ArrayList();
                    // A hidden item is kept only when SAAL_Contains_SA reports it as present in
                    // this run's diff list, so items the catalogue no longer offers drop out of
                    // the hidden list.
                    for (int i = 0; i < oConfig.g_lst_HiddenItems.Count; i++)
                    {
                        string[] arrData = oConfig.g_lst_HiddenItems[i] as string[];
                        if (Common.SAAL_Contains_SA(ref alDiffItem, ref arrData))
                        {
                            tempItem.Add(arrData);
                        }
                    }
                    oConfig.g_lst_HiddenItems.Clear();
                    // ArrayList.Clone is shallow: the new list holds the same string arrays.
                    oConfig.g_lst_HiddenItems = tempItem.Clone() as ArrayList;

                    // Filter out alDiffItem nodes in g_lst_HiddenItems (saved)
                    tempItem.Clear();
                    // Second pass: diff items found in the pruned hidden list are removed, so
                    // hidden items are not offered.
                    for (int i = 0; i < alDiffItem.Count; i++)
                    {
                        string[] arrData = alDiffItem[i] as string[];
                        if (!Common.SAAL_Contains_SA(ref oConfig.g_lst_HiddenItems, ref arrData))
                        {
                            tempItem.Add(arrData);
                        }
                    }
                    alDiffItem.Clear();
                    alDiffItem = tempItem.Clone() as ArrayList;

                    // The status file name is STATUS_STR, then _CurrentStatus, then ".txt", placed
                    // in sStatusDir; for example "Stat" and "3" give Stat3.txt.
                    string TmpFile = String.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
                    LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, TmpFile), ref alDiffItem);
                    oConfig.CleanHidden_forChk();
                    oConfig.CleanHistory_forChk();
                    // Reached only after every step above has succeeded.
                    this._Success = true;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including those from the Check* methods and the file saves, ends
                // here and is only logged; _Success keeps its previous value.
                LogNRegistry.Log2File("", ex, "CheckForUpdate(x)");
            }
        }

        /// <summary>
        /// Returns the single character of _src at index _loc. With "21", _loc 1 gives "1" and
        /// true, while _loc 2 gives an empty string and false. A negative _loc passes the test and
        /// makes Substring throw.
        /// </summary>
        public bool GetStrDigit(string _src, int _loc, out string _result)
        {
            if ((_loc + 1) > _src.Length)
            {
                _result = string.Empty;
                return false;
            }
            else
            {
                _result = _src.Substring(_loc, 1);
                return true;
            }
        }

        /// <summary>
        /// Adds a "B" entry for each acceptable BIOS item whose version string differs from
        /// oConfig.sBIOSVersion. The test is plain inequality on the trimmed, upper-cased text, so
        /// any other version, higher or lower, qualifies. Unlike the other checks, the text is not
        /// passed through FormatVersion.
        /// </summary>
        private void CheckBIOS(ref ArrayList alDiffItem, ref XmlNode oNode_Items, ref Config oConfig)
        {
            string sNVer = string.Empty;
            string installFile = string.Empty;
            string fileSize = string.Empty;
            string isExisted = string.Empty;
            StringBuilder sbCheckForHiddenOrHistory = new StringBuilder();
            string[] arrData = null;
            string sInstallType = string.Empty;

            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i];               
                sInstallType = string.Empty;                
                if (oNode_Item.Attributes["InstallType"] == null)
					continue;
                sInstallType = (oNode_Item.Attributes["InstallType"].Value).Trim();
                // Only install types 0, 1, 2 and P are accepted; any other value, or a missing
                // attribute, skips the node.
                if (sInstallType != "0" && sInstallType != "1" && sInstallType != "2" && sInstallType != "P")
                {
                    continue;
                }
                // Row layout used by every Check* method: 0 kind letter, 1 version, 2 install
                // file, 3 file size, 4 reboot flag, 5 class, 6 display name, 7 command, 8 install
                // type, 9 description, 10 current user, 11 CheckFileExist result, 13 GUID, 15
                // install type, 16 serial range. Slots 12 and 14 are read from the history rows
                // returned by FindLastInHistory.
                arrData = new string[17];
                Common.InitStringArray(ref arrData);
                arrData[15] = sInstallType;

                sNVer = string.Empty;
                installFile = string.Empty;
                sbCheckForHiddenOrHistory = new StringBuilder();
                isExisted = string.Empty;
                fileSize = string.Empty;

                if (oNode_Item.Attributes["Version"] == null)
                    continue;
                // Trimmed and upper-cased with Common.stCultureInfo_enUS, so casing does not
                // follow the thread's current culture. An empty result skips the node.
                string sNewVersionCandidate = oNode_Item.Attributes["Version"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                if (sNewVersionCandidate == string.Empty)
                    continue;
                sNVer = sNewVersionCandidate;
                arrData[1] = sNVer;

				if (sNVer != oConfig.sBIOSVersion)
                {
                    arrData[0] = "B";
                    // Key for the hidden and history lookups: "B|" + version + separator + install
                    // file + separator + size + separator, upper-cased before use, e.g.
                    // B|1.05<sep>BIOS.EXE<sep>4096<sep>. A missing or empty InstallFile or
                    // FileSize skips the node.
                    sbCheckForHiddenOrHistory.Append("B|" + sNVer + oConfig.SSYMBOL_SPLIT);

                    if (oNode_Item.Attributes["InstallFile"] == null)
                        continue;
                    installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                    if (installFile == string.Empty)
                        continue;
                    sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                    arrData[2] = installFile;

                    if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                        continue;
                    fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                    sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                    arrData[3] = fileSize;

                    // Items the user hid are skipped before the history and file checks.
                    if (oConfig.CheckHidden_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS)) == true)
                        continue;

                    oConfig.CheckHistory_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS));

                    // A non-empty answer from CheckFileExist for this file and size is kept in
                    // slot 11.
                    isExisted = oConfig.CheckFileExist(installFile, fileSize);
                    if (isExisted != string.Empty)
                    {
                        arrData[11] = isExisted;
                    }

                    string[] arrHistoryData = oConfig.FindLastInHistory(ref arrData);
                    // Skipped when the file is already present and the latest history row for this
                    // item has "Y" in slot 12.
                    if (arrData[11] != string.Empty && arrHistoryData[12] == "Y")
                    {
                        continue;
                    }
                    if (oNode_Item.Attributes["Name"] != null)
                        arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();

                    // BIOS rows carry a fixed "-" command and a fixed "Y" reboot flag rather than
                    // values taken from the node.
                    arrData[7] = "-";
                    arrData[4] = "Y";
                    if (oNode_Item.Attributes["Description"] != null)
                        arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                    arrData[8] = sInstallType;
                    arrData[10] = oConfig.sCurrentUser;
                    alDiffItem.Add(arrData);
                }
            }
        }

        /// <summary>
        /// Adds an "M" entry for each acceptable document item, with no installed version compared.
        /// An item is offered unless it is hidden, or it is already present and its latest history
        /// row shows "Y" in slot 12 and something other than "D" in slot 14.
        /// </summary>
        private void CheckDoc(ref ArrayList alDiffItem, ref XmlNode oNode_Items, ref Config oConfig)
        {
            string sNVer = string.Empty;
            string installFile = string.Empty;
            string fileSize = string.Empty;
            StringBuilder sbCheckForHiddenOrHistory = new StringBuilder();
            string[] arrData = null;
            string isExisted = string.Empty;
            string sInstallType = string.Empty;

            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i];               
                sInstallType = string.Empty;
                if (oNode_Item.Attributes["InstallType"] == null)
                    continue;
                sInstallType = (oNode_Item.Attributes["InstallType"].Value).Trim();
                if (sInstallType != "0" && sInstallType != "1" && sInstallType != "2" && sInstallType != "P")
                {
                    continue;
                }
                arrData = new string[17];
                Common.InitStringArray(ref arrData);
                arrData[15] = sInstallType;

                sNVer = string.Empty;
                installFile = string.Empty;
                fileSize = string.Empty;
                sbCheckForHiddenOrHistory = new StringBuilder();
                isExisted = string.Empty;

                if (oNode_Item.Attributes["Version"] == null)
                    continue;
                string sNewVersionCandidate = oNode_Item.Attributes["Version"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                if (sNewVersionCandidate == string.Empty)
                    continue;
                // The version is normalised with Common.FormatVersion before it goes into the row
                // and the key.
                string tmpNVer = Common.FormatVersion(sNewVersionCandidate);
                sNVer = tmpNVer;
                arrData[1] = sNVer;
                arrData[0] = "M";
                sbCheckForHiddenOrHistory.Append("M|" + sNVer + oConfig.SSYMBOL_SPLIT);

                if (oNode_Item.Attributes["InstallFile"] == null)
                    continue;
                installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                if (installFile == string.Empty)
                    continue;
                sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                arrData[2] = installFile;

                if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                    continue;
                fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                arrData[3] = fileSize;

                if (oConfig.CheckHidden_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS)) == true)
                    continue;

                isExisted = oConfig.CheckFileExist(installFile, fileSize);
                if (isExisted != string.Empty)
                {
                    arrData[11] = isExisted;
                }

                string[] arrHistoryData = oConfig.FindLastInHistory(ref arrData);
                // A history row whose slot 14 is "D" lets the item be offered again even when the
                // file exists.
                if (arrData[11] != string.Empty && arrHistoryData[14] != "D" && arrHistoryData[12] == "Y")
                {
                    continue;
                }
                if(oNode_Item.Attributes["Name"] != null)
                    arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();
                if(oNode_Item.Attributes["ExecuteCmd"] != null)
                    arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                if (oNode_Item.Attributes["Description"] != null)
                    arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                arrData[8] = sInstallType;
                arrData[10] = oConfig.sCurrentUser;
                alDiffItem.Add(arrData);
            }
        }

        /// <summary>
        /// Adds entries from the software-deployment document. Only nodes of install type "U" pass
        /// the first filter. They are then filtered by country, camera hardware, name, publisher
        /// and GUID, and added with kind "A" when CheckUninstallVerGuid returns false.
        /// </summary>
        private void CheckApplication_AppDeploy(ref ArrayList alDiffItem, ref XmlNode oNode_Items, ref Config oConfig)
        {
            bool bIsVersion = false;
            string sNVer = string.Empty;
            string installFile = string.Empty;
            string fileSize = string.Empty;
            StringBuilder sbCheckForHiddenOrHistory = new StringBuilder();
            string[] arrData = null;
            string isExisted = string.Empty;
            string sInstallType = string.Empty;

            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i];                
                sInstallType = string.Empty;

                if (oNode_Item.Attributes["InstallType"] == null)
                    continue;
                sInstallType = (oNode_Item.Attributes["InstallType"].Value).Trim();
                if (sInstallType != "U")
                {
                    continue;
                }
                arrData = new string[17];
                Common.InitStringArray(ref arrData);
                arrData[15] = sInstallType;

                bIsVersion = false;
                sNVer = string.Empty;
                installFile = string.Empty;
                fileSize = string.Empty;
                sbCheckForHiddenOrHistory = new StringBuilder();
                isExisted = string.Empty;

                // Check Country setting first
                if (oNode_Item.Attributes["Country"] != null)
                {
                    // The country list is split on semicolons with empty parts dropped; "ALL" or
                    // the machine's sCulture_Country matches case-insensitively. For example
                    // "US;JP" passes for country "jp". Without the attribute there is no country
                    // filter.
                    char[] charSeparators = new char[] { ';' };
                    string[] arrCountry = oNode_Item.Attributes["Country"].Value.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                    bool bMatch = false;
                    foreach (string sCountry in arrCountry)
                    {
                        if (sCountry.ToUpper(Common.stCultureInfo_enUS) == "ALL" || sCountry.ToUpper(Common.stCultureInfo_enUS) == oConfig.sCulture_Country.ToUpper(Common.stCultureInfo_enUS))
                        {
                            bMatch = true;
                            break;
                        }
                    }
                    if (bMatch == false)
                        continue;
                }
                if (oNode_Item.Attributes["Version"] == null)
                    continue;

                string sNewVersionCandidate = oNode_Item.Attributes["Version"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                if (sNewVersionCandidate == string.Empty)
                    continue;
                string tmpNVer = Common.FormatVersion(sNewVersionCandidate);
                sNVer = tmpNVer;
                arrData[1] = sNVer;

                // Check Class setting
                string szClass = string.Empty;
                if (oNode_Item.Attributes["Class"] != null)
                {
                    szClass = oNode_Item.Attributes["Class"].Value.Trim();
                    if (szClass != string.Empty)
                    {
                        arrData[5] = szClass;

                        // Camera items also need a hardware-ID list in the node's inner text,
                        // split on SSYMBOL_SPLIT_XML, that CheckHWID accepts. Split returns at
                        // least one element, so in practice an empty inner text is what skips the
                        // node at the length test.
                        if (szClass.ToLower(Common.stCultureInfo_enUS).Contains("camera"))
                        {
                            string[] arrSeparators = null;
                            if (oNode_Item.InnerText != string.Empty)
                            {
                                string con = oNode_Item.InnerText;
                                char[] separator = new char[] { oConfig.SSYMBOL_SPLIT_XML };
                                arrSeparators = con.Split(separator);
                            }
                            if (arrSeparators == null || arrSeparators.Length == 0)
                            {
                                continue;
                            }
                            if (!oConfig.CheckHWID(ref arrSeparators))
                            {
                                continue;
                            }
                        }
                    }
                }

                // Add Product Name
                string sProductName = string.Empty;
                string sProductPublisher = string.Empty;
                if (oNode_Item.Attributes["Name"] != null)
                {
                    sProductName = oNode_Item.Attributes["Name"].Value.Trim();
                    arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();
                }

                // Add  Publisher
                if (oNode_Item.Attributes["Publisher"] != null)
                {
                    sProductPublisher = oNode_Item.Attributes["Publisher"].Value.Trim();
                }

                // Name and Publisher must both be non-empty, and a GUID is required; a missing
                // GUID is logged before the node is skipped.
                if (sProductName == string.Empty || sProductPublisher == string.Empty)
                    continue;
                if (oNode_Item.Attributes["GUID"] != null)
                {
                    arrData[13] = oNode_Item.Attributes["GUID"].Value.Trim();
                }
                if (arrData[13] == string.Empty)
                {
                    LogNRegistry.Log2File("", String.Format("Node:{0}, lack in GUID", arrData[6]), "CheckApplication_AppDeploy");
                    continue;
                }

                //RA mode
                if (arrData[15] == "P")
                {
                    if (oNode_Item.Attributes["RA"] == null)
                        continue;
                    arrData[16] = oNode_Item.Attributes["RA"].Value.Trim();
                    if (!InSnRange(oConfig.sSerialNo, arrData[16]))
                    {
                        continue;
                    }
                }

                // CheckUninstallVerGuid is given the GUID and the catalogue version. When it
                // returns true, the row is still built and checked against hidden items but is not
                // added.
                bIsVersion = oConfig.CheckUninstallVerGuid(arrData[13], sNVer);
                LogNRegistry.Log2File("", String.Format("{0},_IsVersion:{1}", arrData[6], bIsVersion.ToString()), "CheckApplication_AppDeploy");
                if (sInstallType == "A" && (bIsVersion == false))
                {
                    alDiffItem.Clear();//No matter if it is hidden or not. We need to clean alDiffItem list
                    if (oNode_Item.Attributes["InstallFile"] == null)
                        continue;
                    installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                    if (installFile == string.Empty)
                        continue;
                    sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                    arrData[2] = installFile;

                    if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                        continue;
                    fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                    sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                    arrData[3] = fileSize;

                    if (oNode_Item.Attributes["ExecuteCmd"] != null)
                        arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                    if (oNode_Item.Attributes["Reboot"] != null)
                        arrData[4] = oNode_Item.Attributes["Reboot"].Value;
                    if (oNode_Item.Attributes["Description"] != null)
                        arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                    isExisted = oConfig.CheckFileExist(installFile, fileSize);
                    if (isExisted != string.Empty)
                    {
                        arrData[11] = isExisted;
                    }
                    alDiffItem.Add(arrData);
                    return;
                }
                else
                {
                    // The hidden and history key starts with "A|" and the normalised version, then
                    // the install file and size, each followed by the separator.
                    arrData[0] = "A";
                    sbCheckForHiddenOrHistory.Append("A|" + sNVer + oConfig.SSYMBOL_SPLIT);

                    if (oNode_Item.Attributes["InstallFile"] == null)
                        continue;
                    installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                    if (installFile == string.Empty)
                        continue;
                    sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                    arrData[2] = installFile;

                    if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                        continue;
                    fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                    sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                    arrData[3] = fileSize;

                    if (oConfig.CheckHidden_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS)) == true)
                        continue;

                    oConfig.CheckHistory_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS));

                    isExisted = oConfig.CheckFileExist(installFile, fileSize);
                    if (isExisted != string.Empty)
                    {
                        arrData[11] = isExisted;
                    }

                    if (bIsVersion == false)
                    {
                        if (oNode_Item.Attributes["ExecuteCmd"] != null)
                            arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                        if (oNode_Item.Attributes["Reboot"] != null)
                            arrData[4] = oNode_Item.Attributes["Reboot"].Value;
                        if (oNode_Item.Attributes["Description"] != null)
                            arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                        arrData[8] = sInstallType;
                        arrData[10] = oConfig.sCurrentUser;
                        alDiffItem.Add(arrData);
                    }
                }
            }
        }
        /// <summary>
        /// Same filters as the deployment check, but install types 0, 1, 2, P and A are accepted.
        /// Type A marks a self-update: when CheckUninstallVerGuid returns false, the whole diff
        /// list is cleared and a single row is added. oConfig.bSelfUpdate is then set and the
        /// method returns without looking at later nodes.
        /// </summary>
        private void CheckApplication(ref ArrayList alDiffItem, ref XmlNode oNode_Items, ref Config oConfig)
        {
            bool bIsVersion = false;
            string sNVer = string.Empty;
            string installFile = string.Empty;
            string fileSize = string.Empty;
            StringBuilder sbCheckForHiddenOrHistory = new StringBuilder();
            string[] arrData = null;
            string isExisted = string.Empty;
            string sInstallType = string.Empty;

            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i];
                sInstallType = string.Empty;

                // Filter : Install Type
                if (oNode_Item.Attributes["InstallType"] == null)
                    continue;
                sInstallType = (oNode_Item.Attributes["InstallType"].Value).Trim();
                if (sInstallType != "0" && sInstallType != "1" &&
                    sInstallType != "2" && sInstallType != "P" && sInstallType != "A")
                {
                    continue;
                }
                arrData = new string[17];
                Common.InitStringArray(ref arrData);
                arrData[15] = sInstallType;

                bIsVersion = false;
                sNVer = string.Empty;
                installFile = string.Empty;

                fileSize = string.Empty;
                sbCheckForHiddenOrHistory = new StringBuilder();
                isExisted = string.Empty;

                // Filter : Version
                if (oNode_Item.Attributes["Version"] == null)
                    continue;
                string sNewVersionCandidate = oNode_Item.Attributes["Version"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                if (sNewVersionCandidate == string.Empty)
                    continue;

                string tmpNVer = Common.FormatVersion(sNewVersionCandidate);
                sNVer = tmpNVer;
                arrData[1] = sNVer;

                // Check Class setting
                string szClass = string.Empty;
                if (oNode_Item.Attributes["Class"] != null)
                {
                    szClass = oNode_Item.Attributes["Class"].Value.Trim();
                    if (szClass != string.Empty)
                    {
                        arrData[5] = szClass;

                        if (szClass.ToLower(Common.stCultureInfo_enUS).Contains("camera"))
                        {
                            string[] arrSeparators = null;
                            if (oNode_Item.InnerText != string.Empty)
                            {
                                string con = oNode_Item.InnerText;
                                char[] separator = new char[] { oConfig.SSYMBOL_SPLIT_XML };
                                arrSeparators = con.Split(separator);
                            }
                            if (arrSeparators == null || arrSeparators.Length == 0)
                            {
                                continue;
                            }
                            if (!oConfig.CheckHWID(ref arrSeparators))
                            {
                                continue;
                            }
                        }
                    }
                }

                // Add Product Name
                string sProductName = string.Empty;
                string sProductPublisher = string.Empty;
                if (oNode_Item.Attributes["Name"] != null)
                {
                    sProductName = oNode_Item.Attributes["Name"].Value.Trim();
                    arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();
                }

                // Add  Publisher
                if (oNode_Item.Attributes["Publisher"] != null)
                {
                    sProductPublisher = oNode_Item.Attributes["Publisher"].Value.Trim();
                }

                if (sProductName == string.Empty || sProductPublisher == string.Empty)
                    continue;
                if (oNode_Item.Attributes["GUID"] != null)
                {
                    arrData[13] = oNode_Item.Attributes["GUID"].Value.Trim();
                }
                if (arrData[13] == string.Empty)
                {
                    LogNRegistry.Log2File("", String.Format("Node:{0}, lack in GUID", arrData[6]), "CheckApplication");
                    continue;
                }

                //RA mode
                if (arrData[15] == "P")
                {
                    if (oNode_Item.Attributes["RA"] == null)
                        continue;
                    arrData[16] = oNode_Item.Attributes["RA"].Value.Trim();
                    if (!InSnRange(oConfig.sSerialNo, arrData[16]))
                    {
                        continue;
                    }
                }

                bIsVersion = oConfig.CheckUninstallVerGuid(arrData[13], sNVer);

                LogNRegistry.Log2File("", String.Format("{0},_IsVersion:{1}", arrData[6], bIsVersion.ToString()), "CheckApplication");
                // The clear comes before the InstallFile and FileSize checks, so a self-update
                // node lacking either still leaves the list empty and the loop moves on. The
                // self-update row is not checked against hidden items, and slots 0 and 10 are not
                // filled.
                if (sInstallType == "A" && (bIsVersion == false))
                {
                    alDiffItem.Clear();//No matter if it is hidden or not. We need to clean alDiffItem list
                    if (oNode_Item.Attributes["InstallFile"] == null)
                        continue;
                    installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                    if (installFile == string.Empty)
                        continue;
                    sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                    arrData[2] = installFile;

                    if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                        continue;
                    fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                    sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                    arrData[3] = fileSize;

                    if (oNode_Item.Attributes["ExecuteCmd"] != null)
                        arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                    if (oNode_Item.Attributes["Reboot"] != null)
                        arrData[4] = oNode_Item.Attributes["Reboot"].Value;
                    if (oNode_Item.Attributes["Description"] != null)
                        arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                    isExisted = oConfig.CheckFileExist(installFile, fileSize);
                    if (isExisted != string.Empty)
                    {
                        arrData[11] = isExisted;
                    }
                    arrData[8] = sInstallType;
                    oConfig.bSelfUpdate = true;
                    alDiffItem.Add(arrData);
                    return;
                }
                else
                {
                    // A type A node whose version already matches also reaches this branch;
                    // because bIsVersion is true, it is not added.
                    arrData[0] = "A";
                    sbCheckForHiddenOrHistory.Append("A|" + sNVer + oConfig.SSYMBOL_SPLIT);

                    if (oNode_Item.Attributes["InstallFile"] == null)
                        continue;
                    installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                    if (installFile == string.Empty)
                        continue;
                    sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                    arrData[2] = installFile;

                    if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                        continue;
                    fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                    sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                    arrData[3] = fileSize;

                    if (oConfig.CheckHidden_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS)) == true)
                        continue;

                    oConfig.CheckHistory_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS));

                    isExisted = oConfig.CheckFileExist(installFile, fileSize);
                    if (isExisted != string.Empty)
                    {
                        arrData[11] = isExisted;
                    }

                    if (bIsVersion == false)
                    {
                        if (oNode_Item.Attributes["ExecuteCmd"] != null)
                            arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                        if (oNode_Item.Attributes["Reboot"] != null)
                            arrData[4] = oNode_Item.Attributes["Reboot"].Value;
                        if (oNode_Item.Attributes["Description"] != null)
                            arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                        arrData[8] = sInstallType;
                        arrData[10] = oConfig.sCurrentUser;
                        alDiffItem.Add(arrData);
                    }
                }
            }
        }

        /// <summary>
        /// Compares serials by length first, then with string.Compare under the current culture, so
        /// a shorter serial counts as smaller. An end of "-" means no upper bound. Examples: "999"
        /// against "1000" is true on length alone; "A150" against "A199" has equal length and
        /// compares lower, so it is true.
        /// </summary>
        private bool StrLessEqThan(string _sn, string _snend)
        {
            if (_snend == "-")
            {
                return true;
            }
            int _cnt1 = _sn.Length;
            int _cnt2 = _snend.Length;
            if (_cnt1 > _cnt2)
            {
                return false;
            }
            else if (_cnt1 < _cnt2)
            {
                return true;
            }
            else
            {
                return string.Compare(_sn, _snend) <= 0;
            }
        }
        /// <summary>
        /// Mirror of StrLessEqThan for the lower bound: "-" means no lower bound, a longer serial
        /// is greater, and equal lengths use string.Compare. "1000" against "999" is true; "A09"
        /// against "A10" is false.
        /// </summary>
        private bool StrGreaterEqThan(string _sn, string _snstart)
        {
            if (_snstart == "-")
            {
                return true;
            }
            int _cnt1 = _sn.Length;
            int _cnt2 = _snstart.Length;
            if (_cnt1 < _cnt2)
            {
                return false;
            }
            else if (_cnt1 > _cnt2)
            {
                return true;
            }
            else
            {
                return string.Compare(_sn, _snstart) >= 0;
            }
        }
        /// <summary>
        /// The range text is a semicolon list of start~end pairs, and either side may be "-".
        /// Example: serial "A150" with "A100~A199;B001~-" matches the first pair. Parts without a
        /// '~' are skipped, pieces past the second one around '~' are ignored, and an empty range
        /// text gives no match.
        /// </summary>
        private bool InSnRange(string _sn, string _snrange)
        {
            char[] separator1 = new char[] { ';' };
            string[] arrRange = _snrange.Split(separator1);
            bool _match = false;
            foreach (string _range in arrRange)
            {
                char[] separator2 = new char[] { '~' };
                string[] arrRange2 = _range.Split(separator2);
                if (arrRange2.Length < 2)
                    continue;
                string _snstart = arrRange2[0];
                string _snend = arrRange2[1];
                if (StrGreaterEqThan(_sn, _snstart) && StrLessEqThan(_sn, _snend))
                {
                    _match = true;
                    break;
                }
            }
            return _match;
        }


        /// <summary>
        /// Chooses which driver items to keep for each hardware ID. Each item's INF children are
        /// reduced to the hardware IDs IsLocalHwId accepts; items with none, or with nothing left
        /// after NormalizeInfItemList, are dropped. The first normalised entry supplies the item's
        /// hardware ID and version. An item is then discarded if another item with the same
        /// hardware ID has a version IsVersionNewer reports as newer, and the survivors are cloned
        /// into New_NodeItems in their input order.
        /// </summary>
        private void PurgeNodes(ref XmlNode New_NodeItems, ref XmlNode oNode_Items, ref Config oConfig)
        {
            ArrayList TempList = new ArrayList();
            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i].Clone();
                TmpDriverItem item = new TmpDriverItem();

                List<PrimitiveInfItem> lstPrimitiveInf = new List<PrimitiveInfItem>();
                lstPrimitiveInf.Clear();
                for (int j = 0; j < oNode_Item.ChildNodes.Count; j++)
                {
                    // An item whose whole inner text is "-" contributes no INF entries, so the
                    // count check below drops it.
                    if (oNode_Item.InnerText == "-")
                        continue;

                    PrimitiveInfItem oPrimitiveInfItem = new PrimitiveInfItem();

                    // A missing Version or Class attribute on an INF child throws here. Nothing in
                    // this method catches it, so it ends CheckforUpdate through the outer catch.
                    string sNVer = Common.FormatVersion_Driver(oNode_Item.ChildNodes[j].Attributes["Version"].Value);
                    oPrimitiveInfItem.szVersion = sNVer;
                    string szInfClass = oNode_Item.ChildNodes[j].Attributes["Class"].Value;
                    oPrimitiveInfItem.szClass = szInfClass;

                    for (int k = 0; k < oNode_Item.ChildNodes[j].ChildNodes.Count; k++)
                    {
                        string sHwIdCandidate = oNode_Item.ChildNodes[j].ChildNodes[k].InnerText;
                        // The candidate is passed by ref, so whatever value IsLocalHwId leaves in
                        // it is what gets stored.
                        if (oConfig.IsLocalHwId(ref sHwIdCandidate))
                        {
                            oPrimitiveInfItem.slHwIds.Add(sHwIdCandidate);
                        }
                    }

                    if (oPrimitiveInfItem.slHwIds.Count >= 1)
                        lstPrimitiveInf.Add(oPrimitiveInfItem);
                }

                if (lstPrimitiveInf.Count == 0)
                    continue;

                List<NormInfItem> lstNormInfItem = new List<NormInfItem>();
                lstNormInfItem.Clear();
                oConfig.NormalizeInfItemList(ref lstPrimitiveInf, ref lstNormInfItem);
                if (lstNormInfItem.Count == 0)
                    continue;

                NormInfItem oNormInfItem = lstNormInfItem[0];

                item.oXmlNode = oNode_Item;
                item.szHWID = oNormInfItem.szHwId;
                item.szVersion = oNormInfItem.slVersion[0];
                TempList.Add(item);
            }

            ArrayList TempList2 = new ArrayList();
            for (int si = 0; si < TempList.Count; si++)
            {
                bool bKeep = true;
                TmpDriverItem item1 = TempList[si] as TmpDriverItem;
                for (int j = 0; j < TempList.Count; j++)
                {
                    TmpDriverItem item2 = TempList[j] as TmpDriverItem;
                    // Example: two items share a hardware ID with versions 10.1 and 10.2. The 10.1
                    // item finds a newer peer and is logged and dropped, while the 10.2 item is
                    // kept. Items with the same ID and the same version are both kept unless
                    // IsVersionNewer treats equal versions as newer.
                    if ((item1.szHWID == item2.szHWID) && Common.IsVersionNewer(item2.szVersion, item1.szVersion))
                    {
                        LogNRegistry.Log2File("", string.Format("Found a dup, {0} with V{1} will be ignored.", item1.szHWID, item1.szVersion), "PurgeNodes");
                        bKeep = false;
                        break;
                    }
                }
                if (bKeep == true)
                {
                    TempList2.Add(item1);
                }
            }

            foreach (TmpDriverItem j in TempList2)
            {
                XmlNode oNode_Item = j.oXmlNode.Clone();
                New_NodeItems.AppendChild(oNode_Item);
            }
        }
        /// <summary>
        /// Adds a "D" entry for each purged driver item whose INF data does not match the local
        /// state. Nodes need install type 0, 1, 2 or P, a Class, local hardware IDs and a Version.
        /// CheckInfVersion_2 decides whether the installed driver matches or is newer, and either
        /// result skips the node. Camera-class items replace the match result with
        /// CheckUninstallVerGuid on the node's GUID.
        /// </summary>
        private void CheckDriver(ref ArrayList alDiffItem, ref XmlNode oNode_Items, ref Config oConfig)
        {
            bool bIsVersion = false;
            string sNVer = string.Empty;
            string installFile = string.Empty;
            string fileSize = string.Empty;
            StringBuilder sbCheckForHiddenOrHistory = new StringBuilder();
            string[] arrData = null;
            string isExisted = string.Empty;

            string szClass = string.Empty;
            string sProductPublisher = string.Empty;
            string sInstallType = string.Empty;

            for (int i = 0; i < oNode_Items.ChildNodes.Count; i++)
            {
                XmlNode oNode_Item = oNode_Items.ChildNodes[i];
                sInstallType = string.Empty;
                LogNRegistry.Log2File("",
                    "==> Processing Node:" + oNode_Item.Attributes["Name"]?.Value, "CheckDriver()");
                // Filter : Install type
                if (oNode_Item.Attributes["InstallType"] == null)
                    continue;
                sInstallType = (oNode_Item.Attributes["InstallType"].Value).Trim();
                if (sInstallType != "0" && sInstallType != "1" &&
                    sInstallType != "2" && sInstallType != "P")
                {
                    continue;
                }
                arrData = new string[17];
                Common.InitStringArray(ref arrData);
                arrData[15] = sInstallType;

                bIsVersion = false;
                sNVer = string.Empty;
                installFile = string.Empty;
                fileSize = string.Empty;
                szClass = string.Empty;
                sbCheckForHiddenOrHistory = new StringBuilder();
                isExisted = string.Empty;
                sProductPublisher = string.Empty;

                // Check Class setting and list creation
                if (oNode_Item.Attributes["Class"] == null)
                    continue;
                szClass = oNode_Item.Attributes["Class"].Value.Trim();
                if (szClass == string.Empty)
                    continue;
                arrData[5] = szClass;
                
                List<PrimitiveInfItem> lstPrimitiveInf = new List<PrimitiveInfItem>();
                lstPrimitiveInf.Clear();
                // Same INF gathering as in PurgeNodes. There is no "-" test here because only
                // items that passed PurgeNodes reach this method.
                for (int j = 0; j < oNode_Item.ChildNodes.Count; j++)
                {
                    PrimitiveInfItem oPrimitiveInfItem = new PrimitiveInfItem();

                    string sNVer_ = Common.FormatVersion_Driver(oNode_Item.ChildNodes[j].Attributes["Version"].Value);
                    oPrimitiveInfItem.szVersion = sNVer_;
                    string szInfClass = oNode_Item.ChildNodes[j].Attributes["Class"].Value;
                    oPrimitiveInfItem.szClass = szInfClass;

                    for (int k = 0; k < oNode_Item.ChildNodes[j].ChildNodes.Count; k++)
                    {
                        string sHwIdCandidate = oNode_Item.ChildNodes[j].ChildNodes[k].InnerText;
                        if (oConfig.IsLocalHwId(ref sHwIdCandidate))
                        {
                            oPrimitiveInfItem.slHwIds.Add(sHwIdCandidate);
                        }
                    }
                    
                    if (oPrimitiveInfItem.slHwIds.Count >= 1)
                    {
                        lstPrimitiveInf.Add(oPrimitiveInfItem);
                        LogNRegistry.Log2File("",
                            String.Format("Ver={0},HwId={1} ++", oPrimitiveInfItem.szVersion, oPrimitiveInfItem.slHwIds[0]),
                            "CheckDriver()");
                    }
                }

                if (lstPrimitiveInf.Count == 0)
                    continue;
                    
                List<NormInfItem> lstNormInfItem = new List<NormInfItem>();
                lstNormInfItem.Clear();
                oConfig.NormalizeInfItemList(ref lstPrimitiveInf, ref lstNormInfItem);
                if (lstNormInfItem.Count == 0)
                    continue;

                bool bExact;
                bool bNewer;
                // The class is upper-cased before comparison. bNewer from this call drives the
                // skip further down even when the camera branch later replaces bIsVersion.
                bIsVersion = oConfig.CheckInfVersion_2(ref lstNormInfItem, arrData[5].ToUpper(Common.stCultureInfo_enUS), out bExact, out bNewer);
                LogNRegistry.Log2File("", String.Format("{0}-Match-:{1}", oNode_Item.Attributes["Name"]?.Value, bIsVersion.ToString()), "CheckDriver()");

                if (oNode_Item.Attributes["Version"] == null)
                    continue;
                string sNewVersionCandidate = oNode_Item.Attributes["Version"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                if (sNewVersionCandidate == string.Empty)
                    continue;
                string tmpNVer = Common.FormatVersion(sNewVersionCandidate);
                sNVer = tmpNVer;
                arrData[1] = sNVer;

                string sProductName_ = string.Empty;
                string sProductPublisher_ = string.Empty;
                
                // Camera drivers need Name, Publisher and GUID, and their match result comes from
                // CheckUninstallVerGuid instead of the INF comparison.
                if (arrData[5].ToLower(Common.stCultureInfo_enUS).Contains("camera"))
                {
                    if (oNode_Item.Attributes["Name"] == null)
                        continue;
                    sProductName_ = oNode_Item.Attributes["Name"].Value.Trim();
                    arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();

                    if (oNode_Item.Attributes["Publisher"] == null)
                        continue;
                    sProductPublisher_ = oNode_Item.Attributes["Publisher"].Value.Trim();

                    if (sProductName_ == string.Empty || sProductPublisher_ == string.Empty)
                        continue;

                    if (oNode_Item.Attributes["GUID"] != null)
                    {
                        arrData[13] = oNode_Item.Attributes["GUID"].Value.Trim();
                    }
                    if (arrData[13] == string.Empty)
                    {
                        LogNRegistry.Log2File("", String.Format("Node:{0}, lack in GUID", arrData[6]), "CheckApplication");
                        continue;
                    }
                    bIsVersion = oConfig.CheckUninstallVerGuid(arrData[13], sNVer);
                }

                arrData[0] = "D";
                // Hidden and history key: "D|" + normalised version, then install file and size,
                // each followed by the separator.
                sbCheckForHiddenOrHistory.Append("D|" + sNVer + oConfig.SSYMBOL_SPLIT);

                if (oNode_Item.Attributes["InstallFile"] == null)
                    continue;

                installFile = oNode_Item.Attributes["InstallFile"].Value.Trim();

                if (installFile == string.Empty)
                    continue;
                sbCheckForHiddenOrHistory.Append(oNode_Item.Attributes["InstallFile"].Value.Trim() + oConfig.SSYMBOL_SPLIT);

                arrData[2] = installFile;

                if (oNode_Item.Attributes["FileSize"] == null || oNode_Item.Attributes["FileSize"].Value == string.Empty)
                    continue;
                fileSize = oNode_Item.Attributes["FileSize"].Value.Trim();
                sbCheckForHiddenOrHistory.Append(fileSize + oConfig.SSYMBOL_SPLIT);

                arrData[3] = fileSize;

                if (oConfig.CheckHidden_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS)) == true)
                    continue;

                oConfig.CheckHistory_forChk(sbCheckForHiddenOrHistory.ToString().ToUpper(Common.stCultureInfo_enUS));

                isExisted = oConfig.CheckFileExist(installFile, fileSize);
                if (isExisted != string.Empty)
                {
                    arrData[11] = isExisted;
                }

                // The match and newer-local checks come after the hidden, history and file checks,
                // so those calls run even for items skipped here.
                if (bIsVersion == true)
                {
                    LogNRegistry.Log2File("", "Driver Match = True, SKIP IT", "CheckDriver()");
                    continue;
                }
                if (bNewer == true)
                {
                    LogNRegistry.Log2File("", "Local driver is newer than xml one, SKIP IT", "CheckDriver()");
                    continue;
                }
                if (oNode_Item.Attributes["Publisher"] != null)
                    sProductPublisher = oNode_Item.Attributes["Publisher"].Value.Trim();
                // Class is always non-empty at this point, so the publisher decides. With one, the
                // name is class, space, sDriverStr, " - ", publisher; without one, the Name
                // attribute is used, and with neither the slot keeps its earlier value.
                if ((szClass != string.Empty) && (sProductPublisher != string.Empty))
                    arrData[6] = String.Format("{0} {1} - {2}", szClass, oConfig.sDriverStr, sProductPublisher);
                else if (oNode_Item.Attributes["Name"] != null)
                    arrData[6] = oNode_Item.Attributes["Name"].Value.Trim();

                if (oNode_Item.Attributes["ExecuteCmd"] != null)
                    arrData[7] = oNode_Item.Attributes["ExecuteCmd"].Value;
                if (oNode_Item.Attributes["Reboot"] != null)
                    arrData[4] = oNode_Item.Attributes["Reboot"].Value;
                if (oNode_Item.Attributes["Description"] != null)
                    arrData[9] = oNode_Item.Attributes["Description"].Value.Trim();
                arrData[8] = sInstallType;
                arrData[10] = oConfig.sCurrentUser;
                alDiffItem.Add(arrData);
            }
        }

    }
}
