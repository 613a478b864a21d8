using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace SolneRen
{
    /// <summary>
    /// The program's log file, its event-log entries, the values it keeps in the registry under
    /// REG_ASL, and the writers of the status files in Info.
    /// </summary>
    public static class LogNRegistry
    {
        /// <summary>
        /// The program's key under HKLM; the brand setup sets it.
        /// </summary>
        public static string REG_ASL = @"Software\Alririo\Live Updater";

        /// <summary>
        /// The program's log folder.
        /// </summary>
        public static string LogDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alririo\Alririo Updater\JobLog");

        private const string LOG_FILE = "ALU.log";
        private static readonly object oLogLock = new object();

        /// <summary>
        /// Appends a line to ALU.log. sDir is a folder to log in, or a tag (a class name, or empty)
        /// for the program's log folder. Logging never throws.
        /// </summary>
        public static void Log2File(string sDir, string sMessage, string sWhere)
        {
            try
            {
                bool bFolder = sDir != null && Path.IsPathRooted(sDir);
                string sFolder = bFolder ? sDir : LogDir;
                string sTag = bFolder || string.IsNullOrEmpty(sDir) ? string.Empty : sDir + ".";
                lock (oLogLock)
                {
                    Directory.CreateDirectory(sFolder);
                    File.AppendAllText(Path.Combine(sFolder, LOG_FILE),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}{2}] {3}{4}", DateTime.Now, sTag, sWhere, sMessage, Environment.NewLine), Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void Log2File(string sDir, Exception ex, string sWhere)
        {
            Log2File(sDir, ex.ToString(), sWhere);
        }

        /// <summary>
        /// Writes an entry to the Application event log; where there is none, to the log file.
        /// </summary>
        public static void LogEvent(string sMessage, EventLogEntryType type, string sWhere)
        {
            try
            {
                EventLog.WriteEntry("ALU", sWhere + ": " + sMessage, type);
            }
            catch (Exception)
            {
                Log2File("", type + ": " + sMessage, sWhere);
            }
        }

        /// <summary>
        /// Writes the update records (string[] of 17 fields), one line each with the fields
        /// joined by "|".
        /// </summary>
        public static void SaveDataFile(string sPath, ref ArrayList alRecords)
        {
            ArrayList alLines = new ArrayList();
            foreach (string[] saRecord in alRecords)
            {
                alLines.Add(string.Join("|", saRecord));
            }
            SaveDataFile_S(sPath, ref alLines);
        }

        /// <summary>
        /// Writes records that are already joined, one line each.
        /// </summary>
        public static void SaveDataFile_S(string sPath, ref ArrayList alLines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllLines(sPath, (string[])alLines.ToArray(typeof(string)), Encoding.UTF8);
        }

        /// <summary>
        /// Keeps the running download ("job name|row") in its record file.
        /// </summary>
        public static void SaveDownloadRecord(string sPath, ref string sLine)
        {
            ArrayList alLines = new ArrayList();
            alLines.Add(sLine);
            SaveDataFile_S(sPath, ref alLines);
        }

        private static string GetValue(string sName, string sDefault)
        {
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(REG_ASL))
            {
                object oValue = rk == null ? null : rk.GetValue(sName);
                return oValue == null ? sDefault : oValue.ToString();
            }
        }

        private static void SetValue(string sName, string sValue)
        {
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(REG_ASL))
            {
                rk.SetValue(sName, sValue);
            }
        }

        /// <summary>
        /// Records that the user agreed to the licence.
        /// </summary>
        public static void SetRegistry_EULA()
        {
            SetValue("EULA", "1");
        }

        /// <summary>
        /// True once the user agreed to the licence.
        /// </summary>
        public static bool GetRegistry_EULA()
        {
            return GetValue("EULA", string.Empty) == "1";
        }

        /// <summary>
        /// How many updates the last check listed.
        /// </summary>
        public static string GetRegistry_MainCount()
        {
            return GetValue("MainCount", "0");
        }

        public static void SetRegistry_MainCount(string sCount)
        {
            SetValue("MainCount", sCount);
        }

        /// <summary>
        /// The updater window's handle, for the programs that signal it.
        /// </summary>
        public static void SetRegistry_WindowHandle(string sHandle)
        {
            SetValue("WindowHandle", sHandle);
        }

        /// <summary>
        /// The error text a fix-pack installer left, or the empty string.
        /// </summary>
        public static string GetRegistry_FixPackError()
        {
            return GetValue("FixPackError", string.Empty);
        }
    }
}
