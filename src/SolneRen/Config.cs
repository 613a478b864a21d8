/*
 * Collects what the updater knows about the local machine and its own settings: brand-specific
 * folders, hardware model, serial, BIOS, OS and disk data from WMI, server addresses, the user's
 * UI culture, installed device drivers and uninstall entries from the registry, and the check
 * period from an INI file. A LoadConfig overload must run first, because it fills every path, list
 * and server field that the other methods read. The matching methods use these snapshots to decide
 * whether an offered driver or application is already present: CheckHWID, then CheckInfVersion or
 * CheckInfVersion_2, and CheckUninstallVer. Run status is kept as strings in the current user's
 * hive through SetStatus.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using System.Security.Principal;
using System.Globalization;
using System.Security.AccessControl;
using System.Collections;
using System.Collections.Generic;

using Microsoft.Win32;
using System.Management;
using NorsaTo;

namespace SolneRen
{
    /// <summary>
    /// One instance holds all of this state in mutable fields and reads it back from them, so a
    /// change to the load order below changes what later calls see.
    /// </summary>
    class Config
    {
        /// <summary>
        /// Opened once, when the type is first used. If this machine-wide key exists and carries
        /// the UAT_VALUE value, GetALUServers swaps every built-in host for an alternate one.
        /// </summary>
        static private RegistryKey UatKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Alririo\\SolneRen");
        static private string UAT_VALUE = "UAT";
        public string szAlririoMsg = string.Empty;
        public string sSIID = string.Empty;
        public string FUBDLRString = string.Empty;
        public string sCulture_Country = string.Empty;
        public string sAppDeployInfo = string.Empty;
        public string sFPResultFile = string.Empty;

        private const string KEY_VERSION = "Mfg";
        private const string KEY_CLASS = "Class";
        private const string KEY_CURRENTSTATUS = "CurrentStatus";
        private const string KEY_PRESTATUS = "PreStatus";
        private const string KEY_DRIVER = "Driver";
        private const string KEY_BASEPATH = "InstalledPath";
        private const string LOCALDRIVERS = "SYSTEM\\CurrentControlSet\\Enum";
        private const string SYSTEM_CCS_CONTROL_CLS = "SYSTEM\\CurrentControlSet\\Control\\Class";
        public const string UNINSTALL = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
        public const string UNINSTALL64 = "SOFTWARE\\WOW6432NODE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
        private const string REBOOTRUN = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
        private const string JOB_DIR = "JobLog";
        private const string HISTORY_FILE = "ALU_History.xml";
        public const string SERVER_FILE = "ServerInfo.xml";
        public const string SERVER_FILE_LOCAL = "ServerInfo_Local.xml";
        private const string ALUDATA_FILE = "ALU_Config.xml";
        private const string INFO_DIR = "Info";
        private const string HIDDEN_FILE = "ALU_Hidden.xml";
        private const string APPDEPLOY_FILE = "AppDeployInfo.xml";
        private const string FPRESULT_FILE = "FixPackResult.xml";
        private const string SIID_KEY = "Software\\Alririo\\ALU SIID";

        public string SSYMBOL_SPLIT = "|";
        public char   SSYMBOL_SPLIT_XML = '§';
        public char   CSYMBOL_SPLIT = '|';
        public string TEMPDIR = "ExcuteNow";

        private string ACERALU = "Alririo\\Alririo Updater";
        private string REG_ALU = "SOFTWARE\\Alririo\\Live Updater";

        public BrandName brand;
        private string APPDATA_PATH = string.Empty;
        private const string INI_FILE = "_UpdaterService_CFG.ini";
        public string STATUS_STR = "ALU_Status_";

        private string sINIPath = string.Empty;
        public string sJobDir = string.Empty;
        public string sHistoryFile = string.Empty;
        public string sServerInfo = string.Empty;
        public string sCurrentFile = string.Empty;
        public string sDownloadTmpPath = string.Empty;
        public string sStatusDir = string.Empty;
        public string sHiddenFile = string.Empty;
        public string szBaseDir = string.Empty;
        public string szUnzipTmpDir = string.Empty;

        public bool bLocalXmlVersion = false;
        public bool bUseSavedServerInfo = false;
        public string sInstalledDir = string.Empty;
        private string sDataFile = string.Empty;
        public string sLog_Exception = string.Empty;

        public string sSystemModel = string.Empty;
        public string sSerialNo = string.Empty;
        private string sOS = string.Empty;
        private string sOSSku = string.Empty;
        public string szManufacturer = string.Empty;
        public string szDiskFreeSpace = string.Empty;

        /// <summary>
        /// Upper-case class names taken from the ExcludeClass section of the data file by
        /// GetExcludeClass and read by IsExcludeClass; an entry containing "*" matches by
        /// substring, any other entry matches "NODECLASS\INFCLASS" exactly.
        /// </summary>
        public ArrayList alExClasses = new ArrayList();
        public string szAlgorithVersion = "1";
        public string szReSEQ = string.Empty;      
        
        public string sAlririoHttpServer = "";
        public string sAlririoHttpServer_ping = "";
        public string sAlririoDownloadServer = "";
        public string sAutoUpdate = "0";
        public string sOriAutoUpdate = "0";
        public string sCulture_F = string.Empty;
        public string sCulture_T = string.Empty;
        public string sDriverXML = string.Empty;

        public string sCurrentJob = string.Empty;
        private string sWebServerFile = string.Empty;
        public string sALUVersion = string.Empty;
        public string sBIOSVersion = string.Empty;
        public string sCurrentUser = string.Empty;
        /// <summary>
        /// Upper-case "ENUMERATOR\DEVICEID" strings, one per device key under the Enum tree, with
        /// no duplicates; filled by GetLocalHWID and searched by substring by IsLocalHwId and
        /// CheckHWID.
        /// </summary>
        private ArrayList alLocalHWID = new ArrayList();
        /// <summary>
        /// Top-level enumerator names under the Enum tree, ROOT excluded, in registry order;
        /// IsLocalHwId prefixes them to ids that start with "*".
        /// </summary>
        public ArrayList alLocalHWCLASS = new ArrayList();
        /// <summary>
        /// Maps a formatted DisplayVersion to an ArrayList of upper-case "DISPLAYNAME|PUBLISHER"
        /// strings, drawn from both the native and the 32-bit uninstall roots.
        /// </summary>
        public SortedList slUninstall = new SortedList();
        /// <summary>
        /// Maps an upper-case uninstall subkey name to its formatted DisplayVersion; read by
        /// CheckUninstallVerGuid.
        /// </summary>
        public SortedList slUninstallGuid = new SortedList();
        private ArrayList alHistory = new ArrayList();

        /// <summary>
        /// The local device ids matched by the most recent CheckHWID call; CheckInfVersion walks
        /// this list, so its answer depends on that earlier call.
        /// </summary>
        private ArrayList alCurrentHWID = new ArrayList();
        /// <summary>
        /// Upper-case class-type name from the data file mapped to the upper-case device class it
        /// must match in the registry. GetExcludeClass and GetServerMapping replace it with an
        /// empty list, so GetClassMapping has to run after them.
        /// </summary>
        private SortedList slClassMapping = new SortedList();
        public ArrayList alHidden = new ArrayList();
        /// <summary>
        /// Region key ("0" to "4", and "99" for downloads) mapped to host name; the first call of
        /// GetALUServers fills it, and later calls add no key that is already present.
        /// </summary>
        public SortedList slALUServers = new SortedList();

        /// <summary>
        /// Both status values are strings mirrored in the current user's hive under REG_ALU;
        /// SetStatus writes the registry and these fields together.
        /// </summary>
        public string _CurrentStatus = "0";
        public string _PreStatus = "0";

        public ArrayList alAddHistory = new ArrayList();

        public string sDriverStr = "Driver";

        private ArrayList alUpdateHWID = new ArrayList();

        //enable self-update
        public bool bSelfUpdate = false;
        public string[] saSelfUpdate;

        public bool bIsRunExist = false;

        public int Sum_Success = 0;
        public int Sum_Fail = 0;
        public int Sum_Remain = 0;
        public int Sum_DownloadOnly = 0;
        public int Sum_Hidden = 0;
        public int Sum_S1_Sum = 0;

        public ArrayList g_lst_HiddenItems = new ArrayList();
        //g_al_HistoryRecords (HistoryRec object array) : history records
        public ArrayList g_al_HistoryRecords = new ArrayList();

        // Determine if reinstall
        public bool bReinstall = false;

        /// <summary>
        /// Returns the LANGID of the user's UI language; the primary language sits in its low bits
        /// and the sublanguage in its high bits.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultUILanguage", SetLastError = true)]
        public static extern ushort GetUserDefaultUILanguage();

        /// <summary>
        /// Imported by ordinal from shlwapi; BuildXpOSStr passes it fixed selector numbers.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "#437", SetLastError = true)]
        public static extern bool IsOS(uint dwOS);

        /// <summary>
        /// Writes one key of one section of an INI file, creating the section or key when absent.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Copies the INI value into retVal, or the default string when the section or key is
        /// missing; size caps the characters copied, so values past 255 are cut.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The length of the empty record that FindLastInHistory returns when nothing matches.
        /// </summary>
        public const int TotalFields = 17;

        /// <summary>
        /// Sets sCulture_F (a full culture tag) and sCulture_T (the upper-case code used in server
        /// paths), and switches this thread's UI and formatting cultures to match. Any failure is
        /// swallowed, which leaves both strings as they were.
        /// </summary>
        private void _GetSupportedLangID()
        {
            try
            {
                ushort nFullLangID = GetUserDefaultUILanguage();

                // Masking with 0xff keeps the primary language. For example 0x0804 & 0xff is 0x04,
                // so the Chinese branch runs. Every primary language not listed, such as 0x09,
                // falls through to the last else, which gives English.
                ushort nPrimaryLangID = (ushort)(nFullLangID & 0xff);
                // English
                if (nPrimaryLangID == 0x09)
                {
                    sCulture_F = "en-US";
                    sCulture_T = "EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }

                // Korean
                if (nPrimaryLangID == 0x12)
                {
                    sCulture_F = "ko-KR";
                    sCulture_T = "KO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
                }

                //Bulgarian 
                else if (nPrimaryLangID == 0x02)
                {
                    sCulture_F = "bg-BG";
                    sCulture_T = "BG";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
                }

                //Chinese
                else if (nPrimaryLangID == 0x04)
                {
                    // 简体
                    if (nFullLangID == 0x04 || nFullLangID == 0x0804)
                    {
                        // Within Chinese only the full LANGID decides the script: 0x0804 or the
                        // bare 0x04 gives simplified, and any other Chinese id (0x0404, for
                        // example) gives traditional.
                        sCulture_F = "zh-CN";
                        sCulture_T = "ZH-CHS";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    }

                    // 繁體
                    else
                    {
                        sCulture_F = "zh-TW";
                        sCulture_T = "ZH-CHT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-TW");
                    }

                }

                //Czech
                else if (nPrimaryLangID == 0x05)
                {
                    sCulture_F = "cs-CZ";
                    sCulture_T = "CS";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
                }

                //Danish 
                else if (nPrimaryLangID == 0x06)
                {
                    sCulture_F = "da-DK";
                    sCulture_T = "DA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("da-DK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("da-DK");
                }

                //German
                else if (nPrimaryLangID == 0x07)
                {
                    sCulture_F = "de-DE";
                    sCulture_T = "DE";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                }

                // Greek
                else if (nPrimaryLangID == 0x08)
                {
                    sCulture_F = "el-GR";
                    sCulture_T = "EL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("el-GR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
                }

                // Spanish
                else if (nPrimaryLangID == 0x0a)
                {
                    sCulture_F = "es-CO";
                    sCulture_T = "ES";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-CO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-CO");
                }

                // Finnish 
                else if (nPrimaryLangID == 0x0b)
                {
                    sCulture_F = "fi-FI";
                    sCulture_T = "FI";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fi-FI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
                }

                // French
                else if (nPrimaryLangID == 0x0c)
                {
                    sCulture_F = "fr-FR";
                    sCulture_T = "FR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                }

                //Hungarian
                else if (nPrimaryLangID == 0x0e)
                {
                    sCulture_F = "hu-HU";
                    sCulture_T = "HU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hu-HU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
                }

                //Italian
                else if (nPrimaryLangID == 0x10)
                {
                    sCulture_F = "it-IT";
                    sCulture_T = "IT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                }

                //Japanese
                else if (nPrimaryLangID == 0x11)
                {
                    sCulture_F = "ja-JP";
                    sCulture_T = "JA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                }

                //Dutch
                else if (nPrimaryLangID == 0x13)
                {
                    sCulture_F = "nl-NL";
                    sCulture_T = "NL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("nl-NL"); 
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
                }

                //Norwegian
                else if (nPrimaryLangID == 0x14)
                {
                    sCulture_F = "nb-NO";
                    sCulture_T = "NO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
                }

                //Polish
                else if (nPrimaryLangID == 0x15)
                {
                    sCulture_F = "pl-PL";
                    sCulture_T = "PL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
                }

                //Portuguese
                else if (nPrimaryLangID == 0x16)
                {
                    sCulture_F = "pt-PT";
                    sCulture_T = "PT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
                }

                //Romanian
                else if (nPrimaryLangID == 0x18)
                {
                    sCulture_F = "ro-RO";
                    sCulture_T = "RO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ro-RO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
                }

                // Russian
                else if (nPrimaryLangID == 0x19)
                {
                    sCulture_F = "ru-RU";
                    sCulture_T = "RU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                }

                // Croatian 
                else if (nPrimaryLangID == 0x1a)
                {
                    sCulture_F = "hr-HR";
                    sCulture_T = "HR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hr-HR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hr-HR");
                }

                // Slovak 
                else if (nPrimaryLangID == 0x1b)
                {
                    sCulture_F = "sk-SK";
                    sCulture_T = "SK";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sk-SK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                }

                //Swedish
                else if (nPrimaryLangID == 0x1d)
                {
                    sCulture_F = "sv-SE";
                    sCulture_T = "SV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sv-SE");
                }

                //Turkish
                else if (nPrimaryLangID == 0x1f)
                {
                    sCulture_F = "tr-TR";
                    sCulture_T = "TR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                }

                //Slovenian
                else if (nPrimaryLangID == 0x24)
                {
                    sCulture_F = "sl-SI";
                    sCulture_T = "SL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sl-SI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sl-SI");
                }

                //Estonian
                else if (nPrimaryLangID == 0x25)
                {
                    sCulture_F = "et-EE";
                    sCulture_T = "ET";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("et-EE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("et-EE");
                }

                //Latvian
                else if (nPrimaryLangID == 0x026)
                {
                    sCulture_F = "lv-LV";
                    sCulture_T = "LV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lv-LV");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lv-LV");
                }

                //Lithuanian
                else if (nPrimaryLangID == 0x027)
                {
                    sCulture_F = "lt-LT";
                    sCulture_T = "LT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lt-LT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lt-LT");
                }

                else
                {
                    // The default pair, also reached for English because the chain below the
                    // English check starts with a separate if.
                    sCulture_F = "en-US";
                    sCulture_T = "EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Does nothing; a LoadConfig overload must be called before any path, list or server field
        /// is used.
        /// </summary>
        public Config()
        {

        }

        ~Config()
        {

        }

        /// <summary>
        /// Full start-up load for a brand. Order matters: the paths must exist before the INI file
        /// is touched; the culture, servers, data file and OS SKU must all be known before
        /// sDriverXML is built; class mapping must run after GetServerMapping and GetExcludeClass,
        /// which clear it; and the status must be read before the reboot check. Most steps sit in
        /// their own catch-all, so a failure leaves defaults and loading goes on.
        /// </summary>
        public void LoadConfig(BrandName _brand)
        {
            // Only the folder name changes with the brand; every branch keeps the same registry
            // key, and any other brand keeps the field defaults.
            if (_brand == BrandName.GATEWAY)
            {
                this.ACERALU = @"Gateway\Gateway Updater";
                this.REG_ALU = @"SOFTWARE\Alririo\Live Updater";
            }
            else if (_brand == BrandName.CALMELIXBELL)
            {
                this.ACERALU = @"Calmelix Bell\Calmelix Bell Updater";
                this.REG_ALU = @"SOFTWARE\Alririo\Live Updater";
            }
            else if (_brand == BrandName.PELRAVO)
            {
                this.ACERALU = @"pelraVo\pelraVo Updater";
                this.REG_ALU = @"SOFTWARE\Alririo\Live Updater";
            }
            // WMI namespace path on the local machine by name; the three classes below are read
            // through it.
            String strMachineName =  @"\\" + System.Environment.MachineName + @"\root\cimv2";

            //Model & manufacturer
            ManagementClass mgClass = new ManagementClass(strMachineName + ":" + "Win32_ComputerSystem");
            ManagementObjectCollection mqC = mgClass.GetInstances();
            foreach (ManagementObject mqI in mqC)
            {
                // When several instances come back, the last one's values are kept.
                sSystemModel = mqI.Properties["Model"].Value.ToString();
                szManufacturer = mqI.Properties["Manufacturer"].Value.ToString();
            }

            mgClass = new ManagementClass(strMachineName + ":" + "Win32_BIOS");
            mqC = mgClass.GetInstances();
            string sBios = string.Empty;

            //bios ver
            try
            {
                // Any failure reading BIOS data resets the serial to empty and the version to
                // "v1.0.0", which the trimming below turns into "1.0.0".
                foreach (ManagementObject mqI in mqC)
                {
                    sBios = mqI.Properties["SMBIOSBIOSVersion"].Value.ToString();
                    sSerialNo = mqI.Properties["SerialNumber"].Value.ToString();
                }
               
            }
            catch 
            {
                sSerialNo = string.Empty;
                sBios = "v1.0.0";
            }
            // An empty or all-space serial is replaced by a fixed placeholder, so later uses of
            // sSerialNo never receive an empty value.
            sSerialNo = sSerialNo.Trim();
            if (sSerialNo == string.Empty)
            {
                sSerialNo = "AlririoLiveUpdateFakeSNHAHA";
            }

            // Drops the first character of the BIOS version: "v1.0.0" becomes "1.0.0". A
            // one-character value is kept unchanged.
            if (sBios.Length > 1)
            {
                sBios = sBios.Substring(1);
            }

            //OS
            mgClass = new ManagementClass(strMachineName + ":" + "Win32_OperatingSystem");
            mqC = mgClass.GetInstances();

            try
            {
                foreach (ManagementObject mqI in mqC)
                {
                	// The SKU number is later matched as text against the SKU attribute in
                	// GetOSCode; on failure it becomes "", which only a mapping entry with an
                	// empty SKU matches.
                	sOS = mqI.Properties["Caption"].Value.ToString().Trim();
                    sOSSku = mqI.Properties["OperatingSystemSKU"].Value.ToString().Trim();
                }
            }
            catch
            {
                sOSSku = "";
            }
            
            //freespace
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            // Get fetches the instance before its property is read; FreeSpace is the byte count of
            // drive C as a decimal string.
            disk.Get();
            szDiskFreeSpace = disk["FreeSpace"].ToString();

            try
            {
                //Get current config
                object obj = Registry.LocalMachine.OpenSubKey(REG_ALU)?.GetValue(KEY_BASEPATH);
                // The install folder comes from InstalledPath under REG_ALU when it is set,
                // otherwise from the brand folder under the process's current directory. The data
                // file path depends on it, so GetOSCode, GetExcludeClass, GetClassMapping and
                // GetServerMapping all read from there.
                if (obj != null)
                {
                    sInstalledDir = obj.ToString();
                }
                else
                {
                    sInstalledDir = Path.Combine(Environment.CurrentDirectory, ACERALU);
                }
                // This overload always turns the local XML flag off; the parameterless LoadConfig
                // reads it from the LocalVersion value instead.
                bLocalXmlVersion = false;

                sDataFile = Path.Combine(sInstalledDir, Config.ALUDATA_FILE);
                sLog_Exception = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ACERALU);
            }
            catch (Exception)
            {
            }

            // All working files live in the brand folder under the common application-data
            // directory; only sLog_Exception uses the per-user local folder.
            string sBaseDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ACERALU);
            szBaseDir = sBaseDir;
            szUnzipTmpDir = Path.Combine(sBaseDir, "UnzipTemp");
            sDownloadTmpPath = Path.Combine(sBaseDir, "Download");
            sJobDir = Path.Combine(sBaseDir, JOB_DIR);
            sHistoryFile = Path.Combine(sBaseDir, HISTORY_FILE);
            sServerInfo = Path.Combine(sBaseDir, SERVER_FILE_LOCAL);
            sAppDeployInfo = Path.Combine(sBaseDir, APPDEPLOY_FILE);
            sFPResultFile = Path.Combine(sBaseDir, FPRESULT_FILE);
            sStatusDir = Path.Combine(sBaseDir, INFO_DIR);
            sHiddenFile = Path.Combine(sBaseDir, HIDDEN_FILE);
            sINIPath = Path.Combine(sBaseDir, INI_FILE);

            // A missing base folder means a first run on this machine, so the status is reset to
            // "0" before the folder is created.
            if (!Directory.Exists(sBaseDir))
            {
                SetStatus("0");
                Directory.CreateDirectory(sBaseDir);
            }

            if (!Directory.Exists(sDownloadTmpPath))
            {
                Directory.CreateDirectory(sDownloadTmpPath);
            }

            //Create service configuration file
            if (!File.Exists(sINIPath))
            {
                // A new INI file gets a single comment line; its TIMER keys are absent until
                // SetAutoUpdate writes them.
                using (StreamWriter sw = new StreamWriter(sINIPath, false, Encoding.ASCII))
                {
                    sw.WriteLine(";ALU Service configuration file");
                    //Close the file
                    sw.Close();
                }

                // Adds a full-control rule for the running account to the new file, when
                // VistaSecurity.IsVistaOrHigher reports true; SetAutoUpdate adds the same rule
                // before each write.
                if (VistaSecurity.IsVistaOrHigher())
                {
                    FileSecurity fs = File.GetAccessControl(sINIPath);
                    fs.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(sINIPath, fs);
                }
            }

            //check lang
            _GetSupportedLangID();
            // The part after the first hyphen: "en-US" gives "US". With no hyphen, IndexOf returns
            // -1 and the whole string is kept.
            sCulture_Country = sCulture_F.Substring(sCulture_F.IndexOf('-') + 1);

            //get alu servers
            GetALUServers();     
            // Runs after GetALUServers, so each Xml, Download or Ping attribute found in the data
            // file overrides the built-in host.
            GetServerMapping();

            // Builds the driver list URL from the XML server, the culture code and the trimmed
            // model, ending in "EN/X1/X1_A7_EN.xml" for culture EN, model X1 and OS code A7; when
            // no OS mapping matches, the code part is "XXX".
            sDriverXML = Path.Combine(sAlririoHttpServer, string.Format("{0}/{1}", this.sCulture_T, sSystemModel.Trim())) + string.Format("/{0}_{1}_{2}.xml", sSystemModel.Trim(), GetOSCode(), this.sCulture_T);
            sBIOSVersion = sBios;
            sCurrentUser = WindowsIdentity.GetCurrent().Name;

            GetExcludeClass();

            try
            {
                //Get ALC Timer
                StringBuilder szInfo = new StringBuilder(255);

                // With no CheckPeriodInDays key, the "Error" default comes back; sOriAutoUpdate
                // keeps that raw value, so SetAutoUpdate later sees a difference and writes the
                // key.
                GetPrivateProfileString("TIMER", "CheckPeriodInDays", "Error", szInfo, 255, sINIPath);
                sAutoUpdate = szInfo.ToString();
                sOriAutoUpdate = szInfo.ToString();
                // The comparison uses the en-US upper-casing; a missing period becomes one day
                // here, while the parameterless overload uses seven.
                if (sAutoUpdate.ToUpper(Common.stCultureInfo_enUS) == "ERROR")
                {
                    sAutoUpdate = "1";
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // These steps share one catch, so an exception in one skips the steps after it,
                // including the status read.
                GetClassMapping();
                GetLocalHWID();
                GetLocalUninstall();
                GetLocalUninstall64();
                GetLocalUninstallGuid();

                //Get Status
                GetCurrentStatus();
            }
            catch (Exception)
            {
            }

            try
            {
                // No key or no SIID value throws, and the catch leaves sSIID empty.
                sSIID = Registry.LocalMachine.OpenSubKey(SIID_KEY).GetValue("SIID").ToString();
            }
            catch (Exception)
            {
            }

            try
            {
                //reboot
                if (this._CurrentStatus == "3")
                {
                    // Status "3" together with the "ALU" value in the machine Run key sets
                    // bIsRunExist and resets the status to "0"; without that value the status
                    // stays "3".
                    RegistryKey rkRun = Registry.LocalMachine.OpenSubKey(REBOOTRUN);
                    object objALU = rkRun.GetValue("ALU");
                    if (objALU != null)
                    {
                        bIsRunExist = true;
                        SetStatus("0");
                    }
                    else
                    {
                        bIsRunExist = false;
                    }
                    rkRun.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Re-reads the free bytes of drive C into szDiskFreeSpace, the same query LoadConfig runs.
        /// </summary>
        public void GetFreeDiskSpace()
        {
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            szDiskFreeSpace = disk["FreeSpace"].ToString();
       }

        /// <summary>
        /// Loads without a brand, keeping the current folder and key defaults. It differs from the
        /// brand overload: there is no try around the BIOS or OS queries, it reads the LocalVersion
        /// flag, it skips GetServerMapping, SIID, AppDeployInfo and FixPackResult paths and the OS
        /// SKU, it creates an empty INI file, and a missing period defaults to "7".
        /// </summary>
        public void LoadConfig()
        {
            String strMachineName =  @"\\" + System.Environment.MachineName + @"\root\cimv2";

            //Model & manufacturer
            ManagementClass mgClass = new ManagementClass(strMachineName + ":" + "Win32_ComputerSystem");
            ManagementObjectCollection mqC = mgClass.GetInstances();
            foreach (ManagementObject mqI in mqC)
            {
                sSystemModel = mqI.Properties["Model"].Value.ToString();
                szManufacturer = mqI.Properties["Manufacturer"].Value.ToString();
            }

            mgClass = new ManagementClass(strMachineName + ":" + "Win32_BIOS");
            mqC = mgClass.GetInstances();
            string sBios = string.Empty;
            //bios ver &sn

            foreach (ManagementObject mqI in mqC)
            {
                sSerialNo = mqI.Properties["SerialNumber"].Value.ToString();
                sBios = mqI.Properties["SMBIOSBIOSVersion"].Value.ToString();
            }

            // Drops the first character of the BIOS version, as in the brand overload, but here
            // without a length check.
            sBios = sBios.Substring(1);

            //OS
            mgClass = new ManagementClass(strMachineName + ":" + "Win32_OperatingSystem");
            mqC = mgClass.GetInstances();

            foreach (ManagementObject mqI in mqC)
            {
                sOS = mqI.Properties["Caption"].Value.ToString().Trim();
            }

            //freespace
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            szDiskFreeSpace = disk["FreeSpace"].ToString();

            try
            {
                //Get current config
                object obj = Registry.LocalMachine.OpenSubKey(REG_ALU)?.GetValue(KEY_BASEPATH);
                if (obj != null)
                {
                    sInstalledDir = obj.ToString();
                }
                else
                {
                    sInstalledDir = Path.Combine(Environment.CurrentDirectory, ACERALU);
                }

                // LocalVersion set to the string "1" under REG_ALU turns bLocalXmlVersion on; any
                // other value, or none, leaves it as it was.
                object objXmlVersion = Registry.LocalMachine.OpenSubKey(REG_ALU)?.GetValue("LocalVersion");
                if (objXmlVersion != null && objXmlVersion.ToString() == "1")
                {
                    bLocalXmlVersion = true;
                }

                sDataFile = Path.Combine(sInstalledDir, Config.ALUDATA_FILE);
                sLog_Exception = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ACERALU);
            }
            catch (Exception)
            {
            }

            string sBaseDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ACERALU);
            szBaseDir = sBaseDir;
            szUnzipTmpDir = Path.Combine(sBaseDir, "UnzipTemp");
            sDownloadTmpPath = Path.Combine(sBaseDir, "Download");
            sJobDir = Path.Combine(sBaseDir, JOB_DIR);
            sHistoryFile = Path.Combine(sBaseDir, HISTORY_FILE);
            sServerInfo = Path.Combine(sBaseDir, SERVER_FILE_LOCAL);
            sStatusDir = Path.Combine(sBaseDir, INFO_DIR);
            sHiddenFile = Path.Combine(sBaseDir, HIDDEN_FILE);
            sINIPath = Path.Combine(sBaseDir, INI_FILE);

            if (!Directory.Exists(sBaseDir))
            {
                SetStatus("0");
                Directory.CreateDirectory(sBaseDir);
            }

            if (!Directory.Exists(sDownloadTmpPath))
            {
                Directory.CreateDirectory(sDownloadTmpPath);
            }

            //Create service configuration file
            if (File.Exists(sINIPath) == false)
            {
                // Creates a zero-length INI file and closes the handle at once so the profile API
                // can open it later; no access rule is added here.
                File.Create(sINIPath).Close();
            }

            //check lang
            _GetSupportedLangID();

            //get alu servers
            GetALUServers();

            sDriverXML = Path.Combine(sAlririoHttpServer, string.Format("{0}/{1}", this.sCulture_T, sSystemModel.Trim())) + string.Format("/{0}_{1}_{2}.xml", sSystemModel.Trim(), GetOSCode(), this.sCulture_T);
            sBIOSVersion = sBios;
            sCurrentUser = WindowsIdentity.GetCurrent().Name;

            GetExcludeClass();

            try
            {
                //Get ALC Timer
                StringBuilder szInfo = new StringBuilder(255);

                GetPrivateProfileString("TIMER", "CheckPeriodInDays", "Error", szInfo, 255, sINIPath);
                sAutoUpdate = szInfo.ToString();
                sOriAutoUpdate = szInfo.ToString();
                if (sAutoUpdate.ToUpper(Common.stCultureInfo_enUS) == "ERROR")
                {
                    sAutoUpdate = "7";
                }


            }
            catch (Exception)
            {
            }
            try
            {
                GetClassMapping();
                GetLocalHWID();
                GetLocalUninstall();
                GetLocalUninstall64();
                GetLocalUninstallGuid();

                //Get Status
                GetCurrentStatus();
            }
            catch (Exception)
            {
            }

            try
            {
                //reboot
                if (this._CurrentStatus == "3")
                {
                    RegistryKey rkRun = Registry.LocalMachine.OpenSubKey(REBOOTRUN);
                    object objALU = rkRun.GetValue("ALU");
                    if (objALU != null)
                    {
                        bIsRunExist = true;
                        SetStatus("0");
                    }
                    else
                    {
                        bIsRunExist = false;
                    }
                    rkRun.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        ////////////////////////////////////////////////////////////////////
        //AutoUpdate = 0 no age
        //AutoUpdate = 1 everyday
        //AutoUpdate = 7 one week
        //AutoUpdate = 30 one month
        ////////////////////////////////////////////////////////////////////

        private void GetLocalHWID()
        {
            // Rebuilds both device lists from the Enum tree: each enumerator key except ROOT is
            // recorded, and each device key below it becomes "ENUMERATOR\DEVICEID" in upper case.
            // Instance keys one level deeper are not listed; CheckInfVersion opens them.
            alLocalHWID.Clear();
            alLocalHWCLASS.Clear();
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(LOCALDRIVERS);
            string sCompareStr = string.Empty;
            foreach (string szHarwareClassName in rk.GetSubKeyNames())
            {
                if (szHarwareClassName.ToUpper(Common.stCultureInfo_enUS) != "ROOT")
                {
                    alLocalHWCLASS.Add(szHarwareClassName);
                    RegistryKey sub = rk.OpenSubKey(szHarwareClassName);
                    foreach (string szHWID in sub.GetSubKeyNames())
                    {
                        // Path.Combine joins with a backslash, so "PCI" and "VEN_1&DEV_2" give
                        // "PCI\VEN_1&DEV_2"; ids repeated across enumerators are kept once.
                        sCompareStr = Path.Combine(szHarwareClassName, szHWID).ToUpper(Common.stCultureInfo_enUS);
                        if (alLocalHWID.Contains(sCompareStr) == false)
                        {
                            alLocalHWID.Add(sCompareStr);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks one id from the update XML against alLocalHWID by case-insensitive substring and,
        /// on a hit, replaces the caller's string with the first matching local entry. That
        /// rewritten "ENUMERATOR\DEVICEID" form is what the registry lookups expect. An exception,
        /// such as a null id, gives false.
        /// </summary>
        public bool IsLocalHwId(ref string _HwId)
        {
            // This function is to check xml node _HwId != null exist in PC _alLocalHW
            // and return its full driver name in Windows directory

            try
            {
                // Ids read from XML may still carry the escaped ampersand; unescaping makes
                // "VEN_1&amp;DEV_2" comparable with the registry's "VEN_1&DEV_2".
                _HwId = _HwId.Replace("&amp;", "&");

                // A leading "*" means any enumerator: "*VEN_1" is tried as "PCI\VEN_1",
                // "USB\VEN_1" and so on, in the order of alLocalHWCLASS, and the first local entry
                // that contains one of them wins.
                if (_HwId.StartsWith("*"))
                {
                    foreach (string _szHardwareClassName in alLocalHWCLASS)
                    {
                        string _szHardwareClassInstanceID = _szHardwareClassName + "\\" + _HwId.Substring(1);

                        foreach (string szLocalHWID in alLocalHWID)
                        {
                            if (szLocalHWID.ToUpper(Common.stCultureInfo_enUS).Contains(_szHardwareClassInstanceID.ToUpper(Common.stCultureInfo_enUS)))
                            {
                                _HwId = szLocalHWID;
                                return true;
                            }
                        }
                    }

                }
                else
                {
                    foreach (string szLocalHWID in alLocalHWID)
                    {
                        if (szLocalHWID.ToUpper(Common.stCultureInfo_enUS).Contains(_HwId.ToUpper(Common.stCultureInfo_enUS)))
                        {
                            _HwId = szLocalHWID;
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Replaces alCurrentHWID with every local device id that contains any of the given ids,
        /// compared without case after unescaping "&amp;amp;". Blank ids are skipped, and each
        /// local id is added once even when several inputs hit it. Returns true when at least one
        /// matched; an exception gives false and leaves the list partly filled.
        /// </summary>
        public bool CheckHWID(ref string[] saHWID)
        {
            try
            {
                alCurrentHWID = new ArrayList();

                string szCompareStr = string.Empty;
                foreach (string szHWID in saHWID)
                {
                    if (szHWID.Trim() != string.Empty)
                    {
                        szCompareStr = szHWID.Replace("&amp;", "&");

                        foreach (string szLocalHWID in alLocalHWID)
                        {
                            // A substring test, so a short id such as "VEN_1" matches every device
                            // whose key contains it.
                            if (szLocalHWID.ToUpper(Common.stCultureInfo_enUS).Contains(szCompareStr.ToUpper(Common.stCultureInfo_enUS)) && !alCurrentHWID.Contains(szLocalHWID))
                            {
                                alCurrentHWID.Add(szLocalHWID);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (alCurrentHWID.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as any exclude entry matches; an empty list gives false. A wildcard
        /// entry matches when it contains the node class, so "NET*" excludes node class "NET"; an
        /// empty node class is contained in every wildcard entry. Any other entry must equal
        /// "NODE\INF" in upper case, as in "NET\NETWORK".
        /// </summary>
        public bool IsExcludeClass(string _szNodeClass, string _szInfClass)
        {
            bool bExclude = false;

            foreach (string szEx in alExClasses)
            {
                if (szEx.Contains("*"))
                {
                    if (szEx.ToUpper(Common.stCultureInfo_enUS).Contains(_szNodeClass.ToUpper(Common.stCultureInfo_enUS)))
                    {
                        bExclude = true;
                        break;
                    }
                    else
                    {
                        bExclude = false;
                    }
                }
                else
                {
                    if (szEx.ToUpper(Common.stCultureInfo_enUS) == _szNodeClass.ToUpper(Common.stCultureInfo_enUS) + "\\" + _szInfClass.ToUpper(Common.stCultureInfo_enUS))
                    {
                        bExclude = true;
                        break;
                    }
                    else
                    {
                        bExclude = false;
                    }
                }

            }

            return bExclude;

        }

        /// <summary>
        /// Walks the devices chosen by the last CheckHWID and returns true when one of them has the
        /// mapped class and a driver whose formatted version equals sVersion exactly. A device
        /// instance with no Class value sets bForceDownload and is skipped, and the flag can be set
        /// even when true is returned later.
        /// </summary>
        public bool CheckInfVersion(string sClassType, string sVersion, out bool bForceDownload)
        {
            bForceDownload = false;

            //classtype-build in and xml
            string sClassCheck = string.Empty;

            string[] saHWMapping = null;

            // For each device key only the first instance subkey is examined; a device with no
            // instances is passed over.
            foreach (string str in alCurrentHWID)
            {
                RegistryKey rkDevice = Registry.LocalMachine.OpenSubKey(LOCALDRIVERS).OpenSubKey(str);
                sClassCheck = string.Empty;
                saHWMapping = rkDevice.GetSubKeyNames();

                if (saHWMapping.Length > 0)
                {
                    if (rkDevice.OpenSubKey(saHWMapping[0]).GetValue(KEY_CLASS) == null)
                    {
                        bForceDownload = true;
                        continue;
                    }

                    // The class type is upper-cased here to match the keys built by
                    // GetClassMapping; an unmapped type skips every device, giving false.
                    if (slClassMapping.ContainsKey(sClassType.ToUpper(Common.stCultureInfo_enUS)) == false)
                        continue;

                    sClassCheck = (string)(slClassMapping[sClassType.ToUpper(Common.stCultureInfo_enUS)]);

                    if (rkDevice.OpenSubKey(saHWMapping[0]).GetValue(KEY_CLASS).ToString().ToUpper(Common.stCultureInfo_enUS) == sClassCheck)
                    {
                        if (rkDevice.OpenSubKey(saHWMapping[0]).GetValue(KEY_DRIVER) != null)
                        {

                            // The Driver value has the form "{class GUID}\index"; only a value
                            // that splits into exactly two parts is followed to the DriverVersion
                            // under the Control\Class tree.
                            string[] saTmp = rkDevice.OpenSubKey(saHWMapping[0]).GetValue(KEY_DRIVER).ToString().Split('\\');

                            if (saTmp.Length == 2)
                            {
                                RegistryKey rkDriver = Registry.LocalMachine.OpenSubKey(SYSTEM_CCS_CONTROL_CLS).OpenSubKey(saTmp[0]);
                                string sVer = rkDriver.OpenSubKey(saTmp[1]).GetValue("DriverVersion").ToString();
                                sVer = Common.FormatVersion(sVer);

                                if (sVer == sVersion)
                                {
                                    rkDriver.Close();
                                    return true;
                                }
                                else
                                {
                                    rkDriver.Close();
                                }
                            }
                        }
                    }
                }
                rkDevice.Close();
            }

            return false;
        }

        /// <summary>
        /// Turns "driver package -> hardware ids" into "hardware id -> versions offered for it",
        /// the versions newest first, in the order the ids are first seen.
        /// </summary>
        public void NormalizeInfItemList(ref List<PrimitiveInfItem> lstPrimitive, ref List<NormInfItem> lstNorm)
        {
            // The output list is cleared first, so repeated calls do not pile up items. Each id
            // gets one item the first time it appears, and each version is added to it once. For
            // example, package A 1.2 with ids X and Y, then package B 1.5 with id X, give X with
            // [1.5, 1.2] and Y with [1.2].
            lstNorm.Clear();
            foreach (PrimitiveInfItem oInf in lstPrimitive)
            {
                foreach (string szHwId in oInf.slHwIds)
                {
                    // A linear search per id, so the work grows with ids times distinct ids.
                    NormInfItem oNorm = lstNorm.Find(delegate(NormInfItem o) { return o.szHwId == szHwId; });
                    if (oNorm == null)
                    {
                        oNorm = new NormInfItem();
                        oNorm.szHwId = szHwId;
                        lstNorm.Add(oNorm);
                    }
                    if (!oNorm.slVersion.Contains(oInf.szVersion))
                    {
                        oNorm.slVersion.Add(oInf.szVersion);
                    }
                }
            }
            foreach (NormInfItem oNorm in lstNorm)
            {
                // The comparer puts the newer of two versions first and treats versions where
                // neither is newer as equal, so slVersion[0] is the newest one, which
                // CheckInfVersion_2 relies on.
                oNorm.slVersion.Sort(delegate(string a, string b) { return Common.IsVersionNewer(a, b) ? -1 : (Common.IsVersionNewer(b, a) ? 1 : 0); });
            }
        }

        /// <summary>
        /// The registry walk of CheckInfVersion for the normalized items: true (and bExact) when a
        /// device of the mapped class has the newest offered version installed; bNewer when it
        /// has a newer one.
        /// </summary>
        public bool CheckInfVersion_2(ref List<NormInfItem> lstNorm, string sClassType, out bool bExact, out bool bNewer)
        {
            bExact = false;
            bNewer = false;
            // The class type is looked up as given, while the keys are upper case, so callers must
            // pass it already upper-cased; an unmapped type returns false without touching the
            // outputs.
            if (slClassMapping.ContainsKey(sClassType) == false)
                return false;
            string sClassCheck = (string)slClassMapping[sClassType];

            foreach (NormInfItem oItem in lstNorm)
            {
                try
                {
                    // szHwId is used as a path under the Enum tree, so it must be in the
                    // "ENUMERATOR\DEVICEID" form that IsLocalHwId writes back; a missing key or
                    // value throws, and the per-item catch moves on to the next item.
                    RegistryKey rkDevice = Registry.LocalMachine.OpenSubKey(LOCALDRIVERS).OpenSubKey(oItem.szHwId);
                    string[] saHWMapping = rkDevice.GetSubKeyNames();
                    if (saHWMapping.Length == 0)
                        continue;
                    RegistryKey rkInstance = rkDevice.OpenSubKey(saHWMapping[0]);
                    object oClass = rkInstance.GetValue(KEY_CLASS);
                    object oDriver = rkInstance.GetValue(KEY_DRIVER);
                    if (oClass == null || oDriver == null || oClass.ToString().ToUpper(Common.stCultureInfo_enUS) != sClassCheck)
                        continue;
                    string[] saTmp = oDriver.ToString().Split('\\');
                    if (saTmp.Length != 2)
                        continue;
                    string sVer = Common.FormatVersion_Driver(Registry.LocalMachine.OpenSubKey(SYSTEM_CCS_CONTROL_CLS).OpenSubKey(saTmp[0]).OpenSubKey(saTmp[1]).GetValue("DriverVersion").ToString());
                    // Only slVersion[0], the newest offered version, counts; an installed match
                    // with an older offered version is neither exact nor newer.
                    if (sVer == oItem.slVersion[0])
                    {
                        bExact = true;
                        return true;
                    }
                    // bNewer keeps its value across items, so it can be true when the method
                    // returns false.
                    if (Common.IsVersionNewer(sVer, oItem.slVersion[0]))
                        bNewer = true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Makes szAlririoMsg, the download URL's query start, valid again in a process that did
        /// not check: the Msg of the saved server XML's first section, else "?SN=".
        /// </summary>
        public void regainAlririoMsg()
        {
            // An already set message is kept, so only the first call in a process reads the file.
            if (szAlririoMsg != string.Empty)
                return;
            // The fallback is set before loading, so a missing file, empty document or absent Msg
            // attribute all leave "?SN=".
            szAlririoMsg = "?SN=";
            try
            {
                XmlDocument objXml = new XmlDocument();
                objXml.Load(sServerInfo);
                string sMsg = objXml.DocumentElement.ChildNodes[0].Attributes["Msg"].Value;
                if (sMsg != string.Empty)
                    szAlririoMsg = sMsg;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties only the device id list; alLocalHWCLASS and alCurrentHWID keep their contents.
        /// </summary>
        public void CleanHWID()
        {
            this.alLocalHWID.Clear();
        }

        /// <summary>
        /// Rebuilds alHidden from the hidden-items XML: each child of the root becomes
        /// "TYPE|VERSION|DOWNLOAD|SIZE|" in upper case, kept once. No file leaves an empty list;
        /// there is no catch here, so a malformed file or a child lacking one of these four
        /// attributes throws to the caller.
        /// </summary>
        public void GetHidden_forChk()
        {
            alHidden = new ArrayList();

            if (File.Exists(sHiddenFile) == false)
            {
                return;
            }

            FileStream fs = new FileStream(sHiddenFile, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string xmlContents = sr.ReadToEnd();
            sr.Close();

            XmlDocument objXml = new XmlDocument();
            objXml.LoadXml(xmlContents);
            XmlElement objRoot = objXml.DocumentElement;

            StringBuilder szReg = new StringBuilder();

            for (int i = 0; i < objRoot.ChildNodes.Count; i++)
            {
                szReg = new StringBuilder();
                XmlNode objNode = objRoot.ChildNodes[i];
                szReg.Append(objNode.Attributes["Type"].Value + "|");
                szReg.Append(objNode.Attributes["Version"].Value + "|");
                szReg.Append(objNode.Attributes["Download"].Value + "|");
                szReg.Append(objNode.Attributes["Size"].Value + "|");

                if (alHidden.Contains(szReg.ToString().ToUpper(Common.stCultureInfo_enUS)) == false)
                {
                    alHidden.Add(szReg.ToString().ToUpper(Common.stCultureInfo_enUS));
                }
            }
        }

        public bool CheckHidden_forChk(string sCompareStr)
        {
            return false;
        }

        public void CleanHidden_forChk()
        {
            alHidden.Clear();
        }

        /// <summary>
        /// Fills slUninstallGuid from the native and the 32-bit uninstall roots, keyed by
        /// upper-case subkey name. Entries without DisplayVersion, or whose version contains "/",
        /// are left out, and so are those whose formatted version is empty. The scan runs inside a
        /// catch-all, which ends it at the first exception.
        /// </summary>
        private void GetLocalUninstallGuid()
        {
            slUninstallGuid.Clear();

            RegistryKey[] rkuninstall = new RegistryKey[2];
            rkuninstall[0] = Registry.LocalMachine.OpenSubKey(UNINSTALL);
            rkuninstall[1] = Registry.LocalMachine.OpenSubKey(UNINSTALL64);
            RegistryKey rkApp = null;

            try
            {
                for (int i = 0; i < 2; i++)
                {
                    if (rkuninstall[i] != null)
                    {
                        foreach (string str in rkuninstall[i].GetSubKeyNames())
                        {
                            rkApp = rkuninstall[i].OpenSubKey(str);

                            string sDisplayVersion = string.Empty;
                            if (rkApp.GetValue("DisplayVersion") != null)
                            {
                                sDisplayVersion = rkApp.GetValue("DisplayVersion").ToString().Trim();

                                if (sDisplayVersion.Contains("/"))
                                {
                                    continue;
                                }

                                sDisplayVersion = Common.FormatVersion(sDisplayVersion);
                            }

                            if (sDisplayVersion != string.Empty)
                            {
                                slUninstallGuid.Add(str.ToUpper(Common.stCultureInfo_enUS), sDisplayVersion);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds slUninstall from the native uninstall root. An entry counts only with a
        /// DisplayName, a DisplayVersion without "/", a Publisher and a non-empty formatted
        /// version. GetLocalUninstall64 adds to the same list without clearing it, so it must run
        /// after this method.
        /// </summary>
        private void GetLocalUninstall()
        {
            RegistryKey rkuninstall = Registry.LocalMachine.OpenSubKey(UNINSTALL);
            RegistryKey rkApp = null;

            string sDisplayName = string.Empty;
            string sDisplayVersion = string.Empty;
            string sPublisher = string.Empty;
            ArrayList alValues = new ArrayList();

            string szValue = string.Empty;
            slUninstall.Clear();

            foreach (string str in rkuninstall.GetSubKeyNames())
            {
                rkApp = rkuninstall.OpenSubKey(str);
                if (rkApp.GetValue("DisplayName") != null)
                {
                    sDisplayName = rkApp.GetValue("DisplayName").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                    if (rkApp.GetValue("DisplayVersion") != null)
                    {
                        szValue = rkApp.GetValue("DisplayVersion").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                        if (szValue.Contains("/"))
                        {
                            continue;
                        }

                        sDisplayVersion = Common.FormatVersion(szValue);
                        if (rkApp.GetValue("Publisher") != null)
                        {
                            sPublisher = rkApp.GetValue("Publisher").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                            if (sDisplayVersion != string.Empty)
                            {
                                // Name and publisher are both trimmed and upper-cased, so "Tool"
                                // by "Maker" is stored as "TOOL|MAKER" under its version key; the
                                // same pair under the same version is stored once.
                                szValue = sDisplayName + "|" + sPublisher;

                                if (slUninstall.ContainsKey(sDisplayVersion) == false)
                                {
                                    alValues = new ArrayList();
                                    alValues.Add(szValue);
                                    slUninstall.Add(sDisplayVersion, alValues);
                                }
                                else
                                {
                                    //sortedlist
                                    alValues = (ArrayList)slUninstall[sDisplayVersion];
                                    if (alValues.Contains(szValue) == false)
                                    {
                                        alValues.Add(szValue);
                                        slUninstall[sDisplayVersion] = alValues;
                                    }
                                }
                                alValues = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the 32-bit uninstall entries to slUninstall with the same rules as
        /// GetLocalUninstall; on a system without that root it returns at once and adds nothing.
        /// </summary>
        private void GetLocalUninstall64()
        {
            RegistryKey rkuninstall = Registry.LocalMachine.OpenSubKey(UNINSTALL64);
            if (rkuninstall == null)
            {
                return;
            }

            RegistryKey rkApp = null;

            string sDisplayName = string.Empty;
            string sDisplayVersion = string.Empty;
            string sPublisher = string.Empty;
            ArrayList alValues = new ArrayList();

            string szValue = string.Empty;
            foreach (string str in rkuninstall.GetSubKeyNames())
            {
                rkApp = rkuninstall.OpenSubKey(str);
                if (rkApp.GetValue("DisplayName") != null)
                {
                    sDisplayName = rkApp.GetValue("DisplayName").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                    if (rkApp.GetValue("DisplayVersion") != null)
                    {
                        szValue = rkApp.GetValue("DisplayVersion").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                        if (szValue.Contains("/"))
                        {
                            continue;
                        }

                        sDisplayVersion = Common.FormatVersion(szValue);
                        if (rkApp.GetValue("Publisher") != null)
                        {
                            sPublisher = rkApp.GetValue("Publisher").ToString().Trim().ToUpper(Common.stCultureInfo_enUS);
                            if (sDisplayVersion != string.Empty)
                            {
                                szValue = sDisplayName + "|" + sPublisher;

                                if (slUninstall.ContainsKey(sDisplayVersion) == false)
                                {
                                    alValues = new ArrayList();
                                    alValues.Add(szValue);
                                    slUninstall.Add(sDisplayVersion, alValues);
                                }
                                else
                                {
                                    //sortedlist
                                    alValues = (ArrayList)slUninstall[sDisplayVersion];
                                    if (alValues.Contains(szValue) == false)
                                    {
                                        alValues.Add(szValue);
                                        slUninstall[sDisplayVersion] = alValues;
                                    }
                                }
                                alValues = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the installed list holds this exact version key with the name and publisher
        /// pair, compared in upper case. The version is looked up as given, so it must already be
        /// in the same form that FormatVersion gives.
        /// </summary>
        public bool CheckUninstallVer(string sDisplayVersion, string sDisplayName, string sPublisher)
        {
            if (slUninstall.ContainsKey(sDisplayVersion))
            {
                ArrayList alValues = (ArrayList)slUninstall[sDisplayVersion];
                string szValue = sDisplayName + "|" + sPublisher;

                if (alValues.Contains(szValue.ToUpper(Common.stCultureInfo_enUS)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The key is trimmed and upper-cased, as stored; the version is compared exactly, without
        /// formatting, against the formatted DisplayVersion.
        /// </summary>
        public bool CheckUninstallVerGuid(string _szGuid, string _szVersion)
        {
            _szGuid = _szGuid.Trim().ToUpper(Common.stCultureInfo_enUS);
            if (slUninstallGuid.ContainsKey(_szGuid))
            {
                string szValue = slUninstallGuid[_szGuid] as string;

                if (szValue == _szVersion)
                {
                    return true;
                }
            }
            return false;
        }

        public void CleanUninstallVer()
        {
            slUninstall.Clear();
        }

        /// <summary>
        /// Builds alHistory from the history XML in the same "TYPE|VERSION|DOWNLOAD|SIZE|"
        /// upper-case form as GetHidden_forChk, with the same missing-file and no-catch behaviour.
        /// </summary>
        public void GetHistory_forChk()
        {
            alHistory = new ArrayList();

            if (File.Exists(sHistoryFile) == false)
            {
                return;
            }

            FileStream fs = new FileStream(sHistoryFile, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string xmlContents = sr.ReadToEnd();
            sr.Close();

            XmlDocument objXml = new XmlDocument();
            objXml.LoadXml(xmlContents);
            XmlElement objRoot = objXml.DocumentElement;

            StringBuilder szReg = new StringBuilder();

            for (int i = 0; i < objRoot.ChildNodes.Count; i++)
            {
                szReg = new StringBuilder();
                XmlNode objNode = objRoot.ChildNodes[i];
                szReg.Append(objNode.Attributes["Type"].Value + "|");
                szReg.Append(objNode.Attributes["Version"].Value + "|");
                szReg.Append(objNode.Attributes["Download"].Value + "|");
                szReg.Append(objNode.Attributes["Size"].Value + "|");

                if (alHistory.Contains(szReg.ToString().ToUpper(Common.stCultureInfo_enUS)) == false)
                {
                    alHistory.Add(szReg.ToString().ToUpper(Common.stCultureInfo_enUS));
                }
            }
        }

        /// <summary>
        /// Scans every history record and keeps the last one whose fields 0 and 2 equal the item's,
        /// so later records win. The record's own array is returned, not a copy; with no match the
        /// result is a new array of TotalFields nulls. The item must have at least three fields.
        /// </summary>
        public string[] FindLastInHistory(ref string[] _saItemToFind)
        {
            string[] saDummy = new string[TotalFields];

            for (int i = 0; i < this.g_al_HistoryRecords.Count; i++)
            {
                string[] saHistoryRecord_NodeInfo = ((HistoryRec)g_al_HistoryRecords[i]).m_saNodeInfo;
                if ((_saItemToFind[0] == saHistoryRecord_NodeInfo[0]) && (_saItemToFind[2] == saHistoryRecord_NodeInfo[2]))
                {
                    saDummy = saHistoryRecord_NodeInfo;
                }
            }

            return saDummy;
        }

        public bool CheckHistory_forChk(string sCompareStr)
        {

            return false;
        }

        public void CleanHistory_forChk()
        {
            alHistory.Clear();
        }

        /// <summary>
        /// Adds a full-control rule for the running account to the INI file, then writes the period
        /// and the next launch time, only when the period differs from the value read at load. A
        /// missing file or denied access throws, and the catch skips every write.
        /// </summary>
        public void SetAutoUpdate()
        {
            try
            {
                if (VistaSecurity.IsVistaOrHigher())
                {
                    FileSecurity fs = File.GetAccessControl(sINIPath);
                    fs.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(sINIPath, fs);
                }

                if (sOriAutoUpdate != sAutoUpdate)
                {
                    WritePrivateProfileString("TIMER", "CheckPeriodInDays", sAutoUpdate, sINIPath);

                    DateTime dtNextTime = DateTime.UtcNow;
                    // "1" adds one day, "7" seven and "30" thirty; "0" or any other value leaves
                    // the next launch at the current UTC time.
                    if (sAutoUpdate == "1")
                    {
                        dtNextTime = dtNextTime.AddDays(1.0);
                    }
                    if (sAutoUpdate == "7")
                    {
                        dtNextTime = dtNextTime.AddDays(7.0);
                    }
                    else if (sAutoUpdate == "30")
                    {
                        dtNextTime = dtNextTime.AddDays(30.0);
                    }
                    // Twelve digits, in UTC: four for the year, then two each for month, day, hour
                    // and minute.
                    string sExecuteTime = string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}", dtNextTime.Year, dtNextTime.Month, dtNextTime.Day, dtNextTime.Hour, dtNextTime.Minute);
                    WritePrivateProfileString("TIMER", "NextTimeToLaunch", sExecuteTime, sINIPath);
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// True when the INI file has a NextTimeToLaunch key. A stored value of "error" in any case
        /// reads the same as a missing key.
        /// </summary>
        private bool CheckNextTimeToLaunch()
        {
            try
            {
                //Get ALC Timer
                StringBuilder szInfo = new StringBuilder(255);

                GetPrivateProfileString("TIMER", "NextTimeToLaunch", "Error", szInfo, 255, sINIPath);
                if (szInfo.ToString().ToUpper(Common.stCultureInfo_enUS) == "ERROR")
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks IsOS for four XP editions in a fixed order and returns the first that matches; on
        /// any other system it returns "". GetOSCode compares the result with the OS attribute of
        /// the pre-Vista mapping.
        /// </summary>
        public string BuildXpOSStr()
        {
            if (IsOS(19))
                return "Microsoft Windows XP Home Edition";
            if (IsOS(20))
                return "Microsoft Windows XP Professional";
            if (IsOS(35))
                return "Microsoft Windows XP MCE";
            if (IsOS(33))
                return "Microsoft Windows XP Tablet PC Edition";
            return "";
        }

        /// <summary>
        /// Looks up the OS code for the driver list name in the data file, matching on the bitness
        /// of this process and on the OS version, plus the SKU on newer systems. Any missing file,
        /// section or attribute throws into the catch, and "XXX" comes back, as it does when no
        /// entry matches.
        /// </summary>
        public string GetOSCode()
        {
            string szRet = "XXX";
            try
            {
                string szType = string.Empty;

                // Pointer size gives the bitness of this process, not of the OS, so a 32-bit
                // process on a 64-bit system looks for Type "32".
                if (System.IntPtr.Size == 8)
                {
                    szType = "64";
                }
                else
                {
                    szType = "32";
                }

                FileStream fs = new FileStream(sDataFile, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string xmlContents = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(xmlContents);
                XmlElement objRoot = objXml.DocumentElement;

                if (VistaSecurity.IsVistaOrHigher())
                {
                    XmlNode xmlOSMapping = objRoot.SelectSingleNode("OSMapping_VistaHigher");
                    // sOS is overwritten with "major.minor" as reported to this process, for
                    // example "6.1"; that text must equal a MajorMinor attribute, and Type and SKU
                    // must match too.
                    sOS = Environment.OSVersion.Version.Major.ToString() + "." + Environment.OSVersion.Version.Minor.ToString();
                    foreach (XmlNode node in xmlOSMapping.ChildNodes)
                    {
                        if (node.Attributes["MajorMinor"].Value != null && node.Attributes["MajorMinor"].Value == sOS && node.Attributes["Type"].Value != null && node.Attributes["Type"].Value == szType && node.Attributes["SKU"].Value != null && node.Attributes["SKU"].Value == sOSSku)
                        {
                            szRet = node.InnerText;
                            break;
                        }
                    }
                }
                else
                {
                    XmlNode xmlOSMapping = objRoot.SelectSingleNode("OSMapping");
                    // Before Vista, sOS becomes the edition name from BuildXpOSStr, matched
                    // against the OS attribute.
                    sOS = BuildXpOSStr();
                    foreach (XmlNode node in xmlOSMapping.ChildNodes)
                    {
                        if (node.Attributes["Type"].Value != null && node.Attributes["Type"].Value == szType && node.Attributes["OS"].Value != null && node.Attributes["OS"].Value == sOS)
                        {
                            szRet = node.InnerText;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return szRet;
        }
        /// <summary>
        /// Reloads alExClasses from the Type attribute of each child of the ExcludeClass section,
        /// trimmed and upper-cased. A missing file or section leaves the list empty; a child
        /// without Type throws and ends the loop, keeping the entries read before it.
        /// </summary>
        private void GetExcludeClass()
        {
            alExClasses.Clear();

            try
            {
                FileStream fs = new FileStream(sDataFile, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string xmlContents = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                // Clearing the class mapping here is why GetClassMapping must run after this
                // method.
                slClassMapping = new SortedList();

                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(xmlContents);
                XmlElement objRoot = objXml.DocumentElement;
                XmlNode objClassesLine = objRoot.SelectSingleNode("ExcludeClass");

                foreach (XmlNode node in objClassesLine.ChildNodes)
                {
                    xmlContents = string.Empty;
                    if (node.Attributes["Type"].Value != null)
                    {
                        xmlContents = node.Attributes["Type"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                        alExClasses.Add(xmlContents);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds slClassMapping from the ClassMapping section: the trimmed upper-case Name maps
        /// to the trimmed upper-case inner text. Blank texts are skipped, and on a repeated name
        /// the first one wins. A child without Name throws, and the catch keeps what was read so
        /// far.
        /// </summary>
        private void GetClassMapping()
        {
            try
            {
                FileStream fs = new FileStream(sDataFile, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string xmlContents = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                slClassMapping = new SortedList();

                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(xmlContents);
                XmlElement objRoot = objXml.DocumentElement;
                XmlNode objClassesLine = objRoot.SelectSingleNode("ClassMapping");

                foreach (XmlNode node in objClassesLine.ChildNodes)
                {
                    xmlContents = string.Empty;
                    if (node.Attributes["Name"].Value != null)
                    {
                        xmlContents = node.Attributes["Name"].Value.Trim().ToUpper(Common.stCultureInfo_enUS);
                        if (node.InnerText.Trim() != string.Empty && slClassMapping.ContainsKey(xmlContents) == false)
                        {
                            slClassMapping.Add(xmlContents, node.InnerText.Trim().ToUpper(Common.stCultureInfo_enUS));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void GetALUServers()
        {
            try
            {
                string[] sRegion_0 = { "0", "re.gtm.example" };
                string[] sRegion_1 = { "1", "wstw.gtm.example" };
                string[] sRegion_2 = { "2", "wsemea.gtm.example" };
                string[] sRegion_3 = { "3", "wspa.gtm.example" };
                string[] sRegion_4 = { "4", "wscn.gtm.example" };
                string[] sRegion_Download = { "99", "global-download.example" };

                // When the static key exists and has a value named by UAT_VALUE, every host in the
                // table is replaced before anything is registered.
                if (UatKey != null)
                {
                    if (UatKey.GetValue(UAT_VALUE) != null)
                    {
                        sRegion_0.SetValue("10.36.141.72", 1);
                        sRegion_1.SetValue("10.36.141.73", 1);
                        sRegion_2.SetValue("10.36.141.73", 1);
                        sRegion_3.SetValue("10.36.141.73", 1);
                        sRegion_4.SetValue("10.36.141.73", 1);
                        sRegion_Download.SetValue("10.36.141.74", 1);
                    }
                }

                if (slALUServers.ContainsKey(sRegion_0[0]) == false)
                {
                    slALUServers.Add(sRegion_0[0], sRegion_0[1]);
                    sAlririoHttpServer = "http://" + sRegion_0[1].Trim().ToLower(Common.stCultureInfo_enUS) + "/ServerInfo";
                    sAlririoHttpServer_ping = sRegion_0[1].Trim().ToLower(Common.stCultureInfo_enUS);
                }

                if (slALUServers.ContainsKey(sRegion_1[0]) == false)
                {
                    slALUServers.Add(sRegion_1[0], sRegion_1[1]);
                }
                if (slALUServers.ContainsKey(sRegion_2[0]) == false)
                {
                    slALUServers.Add(sRegion_2[0], sRegion_2[1]);
                }
                if (slALUServers.ContainsKey(sRegion_3[0]) == false)
                {
                    slALUServers.Add(sRegion_3[0], sRegion_3[1]);
                }
                if (slALUServers.ContainsKey(sRegion_4[0]) == false)
                {
                    slALUServers.Add(sRegion_4[0], sRegion_4[1]);
                }
                if (slALUServers.ContainsKey(sRegion_Download[0]) == false)
                {
                    slALUServers.Add(sRegion_Download[0], sRegion_Download[1]);
                    sAlririoDownloadServer = "http://" + sRegion_Download[1].ToLower(Common.stCultureInfo_enUS) + "/GDFiles";
                }
             }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads the Servers section of the data file; for each child, the Xml, Download and Ping
        /// attributes replace the current server strings, so with several children the last one
        /// wins. A child missing any of the three throws, and the values already copied stay. It
        /// also clears the class mapping, like GetExcludeClass.
        /// </summary>
        private void GetServerMapping()
        {
            try
            {
                FileStream fs = new FileStream(sDataFile, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string xmlContents = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                slClassMapping = new SortedList();

                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(xmlContents);
                XmlElement objRoot = objXml.DocumentElement;
                XmlNode objClassesLine = objRoot.SelectSingleNode("Servers");
                foreach (XmlNode node in objClassesLine.ChildNodes)
                {
                    xmlContents = string.Empty;
                    if (node.Attributes["Xml"].Value != null)
                    {
                        sAlririoHttpServer = node.Attributes["Xml"].Value.Trim();
                    }
                    if (node.Attributes["Download"].Value != null)
                    {
                        sAlririoDownloadServer = node.Attributes["Download"].Value.Trim();
                    }
                    if (node.Attributes["Ping"].Value != null)
                    {
                        sAlririoHttpServer_ping = node.Attributes["Ping"].Value.Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the status pair from the current user's hive. With no REG_ALU key nothing is read
        /// and both stay "0". With the key but no CurrentStatus, only PreStatus "0" is written. A
        /// stored "1" or "4" is reset to "0"; for example, stored "4" leaves CurrentStatus "0" and
        /// PreStatus "4".
        /// </summary>
        private void GetCurrentStatus()
        {
            object obj = Registry.CurrentUser.OpenSubKey(REG_ALU);
            if (obj != null)
            {
                if (Registry.CurrentUser.OpenSubKey(REG_ALU).GetValue(KEY_CURRENTSTATUS) != null)
                {
                    _CurrentStatus = Registry.CurrentUser.OpenSubKey(REG_ALU).GetValue(KEY_CURRENTSTATUS).ToString();
                    if (Registry.CurrentUser.OpenSubKey(REG_ALU).GetValue(KEY_PRESTATUS) != null)
                    {
                        _PreStatus = Registry.CurrentUser.OpenSubKey(REG_ALU).GetValue(KEY_PRESTATUS).ToString();
                    }
                    else
                    {
                        _PreStatus = "0";
                    }
                }
                else
                {
                    RegistryKey rk = Registry.CurrentUser.CreateSubKey(REG_ALU);
                    rk.SetValue(KEY_PRESTATUS, "0");

                    _CurrentStatus = "0";
                    _PreStatus = "0";
                }
            }

            // Goes through SetStatus, so the old value moves to PreStatus in the registry before
            // the current one becomes "0".
            if (_CurrentStatus == "4" || _CurrentStatus == "1")
            {
                SetStatus("0");
                _CurrentStatus = "0";
            }
        }

        /// <summary>
        /// Shifts the current status into PreStatus, in the registry and in the fields, then stores
        /// the new one: with current "2", SetStatus("3") leaves PreStatus "2" and current "3". The
        /// key is created if missing.
        /// </summary>
        public void SetStatus(string sStatus)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(REG_ALU);
            rk.SetValue(Config.KEY_PRESTATUS, _CurrentStatus);
            rk.SetValue(Config.KEY_CURRENTSTATUS, sStatus);
            rk.Close();

            this._PreStatus = this._CurrentStatus; //Store the pre status
            this._CurrentStatus = sStatus; //Set new status
        }

        /// <summary>
        /// Sets both values as given, without taking the previous current status into account.
        /// </summary>
        public void SetStatus(string sStatus, string sPreStatus)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(REG_ALU);
            rk.SetValue(Config.KEY_PRESTATUS, sPreStatus);
            rk.SetValue(Config.KEY_CURRENTSTATUS, sStatus);
            rk.Close();
            this._PreStatus = sPreStatus;
            this._CurrentStatus = sStatus; //Set new status
        }

        /// <summary>
        /// Registers "&lt;install folder&gt;\ALU.exe -r" as the "ALU" value of the machine Run key;
        /// LoadConfig looks for this value when the status is "3". Writing under the local machine
        /// hive can be denied, and such failures are swallowed.
        /// </summary>
        public void AddALUinRun()
        {
            try
            {
                RegistryKey rkRun = Registry.LocalMachine.CreateSubKey(REBOOTRUN);
                rkRun.SetValue("ALU", (Path.Combine(sInstalledDir, "ALU.exe") + " -r"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the "ALU" Run value when it exists; CreateSubKey is used to get a writable
        /// handle, and failures are swallowed.
        /// </summary>
        public void DeleteALUinRun()
        {
            try
            {
                RegistryKey rkRun = Registry.LocalMachine.CreateSubKey(REBOOTRUN);
                if (rkRun.GetValue("ALU") != null)
                {
                    rkRun.DeleteValue("ALU");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the full path of a file in the download folder when it exists and its length
        /// equals the given size; otherwise it returns an empty string.
        /// </summary>
        public string CheckFileExist(string sFile, string sSize)
        {
            try
            {
                string sPath = Path.Combine(sDownloadTmpPath, sFile);
                if (File.Exists(sPath))
                {
                    FileInfo fiTmp = new FileInfo(sPath);
                    // Commas are stripped before parsing, so "1,048,576" matches a file of 1048576
                    // bytes; text that does not parse throws, and the catch returns an empty
                    // string.
                    if (fiTmp.Length == Convert.ToInt64(sSize.Replace(",", string.Empty)))
                    {
                        return sPath;
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
