using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SolneRen
{
    /// <summary>
    /// Helpers shared by the core and the window: versions, hashes, records and the server ping.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Upper- and lower-casing with a fixed culture keeps comparisons the same on every locale.
        /// </summary>
        public static readonly CultureInfo stCultureInfo_enUS = new CultureInfo("en-US", false);

        /// <summary>
        /// Drops leading zeros from every part ("1.0.0.0001" gives "1.0.0.1"). An empty or
        /// non-numeric part makes the whole result empty.
        /// </summary>
        public static string FormatVersion(string sVersion)
        {
            string[] saParts = sVersion.Split('.');
            try
            {
                for (int i = 0; i < saParts.Length; i++)
                {
                    saParts[i] = Convert.ToInt32(saParts[i]).ToString();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return string.Join(".", saParts);
        }

        /// <summary>
        /// A driver version may carry its date first, as an INF's DriverVer does
        /// ("06/21/2011,8.15.10.2342"); only the version after the comma counts.
        /// </summary>
        public static string FormatVersion_Driver(string sVersion)
        {
            return FormatVersion(sVersion.Substring(sVersion.LastIndexOf(',') + 1).Trim());
        }

        /// <summary>
        /// True when sNew is a higher version than sOld, part by part; a missing part counts as 0.
        /// </summary>
        public static bool IsVersionNewer(string sNew, string sOld)
        {
            string[] saNew = sNew.Split('.');
            string[] saOld = sOld.Split('.');
            for (int i = 0; i < Math.Max(saNew.Length, saOld.Length); i++)
            {
                long lNew = i < saNew.Length ? ToNumber(saNew[i]) : 0;
                long lOld = i < saOld.Length ? ToNumber(saOld[i]) : 0;
                if (lNew != lOld)
                {
                    return lNew > lOld;
                }
            }
            return false;
        }

        private static long ToNumber(string sPart)
        {
            long lValue;
            return long.TryParse(sPart.Trim(), out lValue) ? lValue : 0;
        }

        /// <summary>
        /// A size for people to read: "512 Bytes", "1.5 KB", "23.4 MB".
        /// </summary>
        public static string ConvertBytes(double dBytes)
        {
            string[] saUnits = { "Bytes", "KB", "MB", "GB", "TB" };
            int nUnit = 0;
            while (dBytes >= 1024 && nUnit < saUnits.Length - 1)
            {
                dBytes /= 1024;
                nUnit++;
            }
            return (nUnit == 0 ? dBytes.ToString("0") : dBytes.ToString("0.0")) + " " + saUnits[nUnit];
        }

        /// <summary>
        /// ConvertBytes of a size in bytes given as text (commas allowed); text that is no number
        /// is shown as it is.
        /// </summary>
        public static string DisplayBytes(string sBytes)
        {
            double dBytes;
            if (double.TryParse(sBytes.Replace(",", string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out dBytes))
            {
                return ConvertBytes(dBytes);
            }
            return sBytes;
        }

        public static byte[] GetStringSHA1HashCode(string sText)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(Encoding.UTF8.GetBytes(sText));
            }
        }

        /// <summary>
        /// The SHA-1 of a file as upper-case hex in sHash; false when the file cannot be read.
        /// </summary>
        public static bool GetFileSHA1HashCode(string sPath, ref string sHash)
        {
            try
            {
                using (SHA1 sha1 = SHA1.Create())
                using (FileStream fs = File.OpenRead(sPath))
                {
                    sHash = BitConverter.ToString(sha1.ComputeHash(fs)).Replace("-", string.Empty);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The program's own version.
        /// </summary>
        public static string GetVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Fills every field of a record with the empty string.
        /// </summary>
        public static void InitStringArray(ref string[] saRecord)
        {
            for (int i = 0; i < saRecord.Length; i++)
            {
                saRecord[i] = string.Empty;
            }
        }

        /// <summary>
        /// True when the two records hold the same fields.
        /// </summary>
        public static bool SA_Equals(ref string[] saA, ref string[] saB)
        {
            if (saA == null || saB == null || saA.Length != saB.Length)
            {
                return false;
            }
            for (int i = 0; i < saA.Length; i++)
            {
                if (saA[i] != saB[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the list holds a record equal to saRecord.
        /// </summary>
        public static bool SAAL_Contains_SA(ref ArrayList alRecords, ref string[] saRecord)
        {
            foreach (object oItem in alRecords)
            {
                string[] saItem = oItem as string[];
                if (SA_Equals(ref saItem, ref saRecord))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the update server answers on its host ("host" or "host:port", port 80 by
        /// default) within three seconds.
        /// </summary>
        public static bool PingServer(string sHost)
        {
            string[] saHost = sHost.Split(':');
            int nPort = saHost.Length > 1 ? Convert.ToInt32(saHost[1]) : 80;
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    IAsyncResult ar = client.BeginConnect(saHost[0], nPort, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(3000))
                    {
                        return false;
                    }
                    client.EndConnect(ar);
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Splits a command line into the program (up to the first space after its extension) and
        /// its arguments: "pnputil.exe -i -a x.inf" gives "pnputil.exe" and "-i -a x.inf".
        /// </summary>
        public static string SplitFileCmd(string sCmdLine, out string sArgs)
        {
            sCmdLine = sCmdLine.Trim();
            int nEnd = sCmdLine.IndexOf(' ', Math.Max(0, sCmdLine.IndexOf('.')));
            if (nEnd < 0)
            {
                sArgs = string.Empty;
                return sCmdLine;
            }
            sArgs = sCmdLine.Substring(nEnd + 1).Trim();
            return sCmdLine.Substring(0, nEnd);
        }
    }
}
