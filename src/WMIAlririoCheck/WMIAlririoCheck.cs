/*
 * Decides whether the machine belongs to one of a fixed set of brands and records the answer in
 * HKLM. It reads the OEM metadata Brand value first and falls back to WMI. Main runs
 * CheckMachineType, which writes BrandName, the Alririo flag (1 for recognized, 0 for not) and,
 * for recognized machines, a SIID kept under a separate key. Finish then stamps AlririoCheckDone
 * on the Live Updater key. Both steps swallow their exceptions, so the process ends quietly even
 * without write access to HKLM.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Management;

namespace WMIAlririoCheck
{
    class WMIAlririoCheck
    {
        /// <summary>
        /// Paths are relative to HKEY_LOCAL_MACHINE, and every open below asks for write access, so
        /// the process needs rights to write there.
        /// </summary>
        private static readonly String OEMReg = "Software\\OEM\\Metadata";
        private static readonly String ALRIRIOReg = "Software\\Alririo\\Live Updater";
        private static readonly String ALUSIIDReg = "Software\\Alririo\\ALU SIID";
        private static readonly String wmiCSPClass = "Win32_ComputerSystemProduct";
        private static readonly String wmiCSClass = "Win32_ComputerSystem";
        private static bool nbSelected = true;

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        [STAThread]
        static void Main(string[] args)
        {
            // The check runs before Finish, so AlririoCheckDone is written only after the flag has
            // been attempted, and it is written even when the check threw.
            CheckMachineType();

            Finish();
        }

        /// <summary>
        /// Ensures the OEM metadata key exists by opening it writable and creating it only when the
        /// open returns null; the key is closed at once and nothing is written to it.
        /// </summary>
        private static void CreateOEMKey()
        {
            RegistryKey lmOEMKey = Registry.LocalMachine.OpenSubKey(OEMReg, true);
            if (lmOEMKey == null)
            {
                lmOEMKey = Registry.LocalMachine.CreateSubKey(OEMReg);
            }
            lmOEMKey.Close();
        }

        /// <summary>
        /// Writes BrandName and the Alririo flag under the Live Updater key and, for supported PCs,
        /// a SIID. Any exception is swallowed, so a partial run can leave BrandName set without the
        /// flag.
        /// </summary>
        private static void CheckMachineType()
        {
            try
            {
                // True means no brand has been recognized yet, and every source that identifies
                // one clears it; the Alririo flag stores the inverse, so true ends as 0.
                bool result = true;

                // Opening or creating the key first gives every later SetValue in this method a
                // key to write to; if this throws, the catch is reached and nothing is written.
                RegistryKey lmAlririoKey = Registry.LocalMachine.OpenSubKey(ALRIRIOReg, true);
                if (lmAlririoKey == null)
                {
                    lmAlririoKey = Registry.LocalMachine.CreateSubKey(ALRIRIOReg);
                }

                String ALUBrandValue = "BrandName";
                bool ALUBrandDone = false;
                RegistryKey lmOEMKey = Registry.LocalMachine.OpenSubKey(OEMReg, true);
                if (lmOEMKey != null)
                {
                    string OEMBrandValue = "Brand";
                    object oemBrandObj = lmOEMKey.GetValue(OEMBrandValue);
                    // Any non-null Brand is copied unchanged and counts as recognized whatever its
                    // text, and WMI is then not queried at all.
                    if (oemBrandObj != null)
                    {
                        ALUBrandDone = true;
                        result = false;
                        lmAlririoKey.SetValue(ALUBrandValue, oemBrandObj);
                    }
                    lmOEMKey.Close();
                }

                if (!ALUBrandDone)
                {
                    string mfname = "";
                    WqlObjectQuery query = new WqlObjectQuery("Select * from " + wmiCSClass);
                    ManagementObjectSearcher wmiSearch = new ManagementObjectSearcher(query);
                    if (wmiSearch != null)
                    {
                        // Each instance with a Manufacturer resets result, so if several instances
                        // exist the last one decides.
                        foreach (ManagementObject wmiobj in wmiSearch.Get())
                        {
                            if (wmiobj["Manufacturer"] != null)
                            {
                                // Lowercasing with a fixed en-US culture keeps "ALRIRIO" mapping
                                // to "alririo" even under a culture such as Turkish, where "I"
                                // would lower to a dotless i. Example: "Gateway Inc." becomes
                                // "gateway inc.", contains "gatewa", and BrandName becomes
                                // Gateway.
                                mfname = wmiobj["Manufacturer"].ToString().ToLower(new System.Globalization.CultureInfo("en-US", false));
                                result = false;
                                if (mfname.IndexOf("alririo") >= 0)
                                {
                                    lmAlririoKey.SetValue(ALUBrandValue, "Alririo");
                                }
                                else if (mfname.IndexOf("gatewa") >= 0)
                                {
                                    lmAlririoKey.SetValue(ALUBrandValue, "Gateway");
                                }
                                else if (mfname.IndexOf("emachi") >= 0)
                                {
                                    lmAlririoKey.SetValue(ALUBrandValue, "eMachines");
                                }
                                else if (mfname.IndexOf("packar") >= 0)
                                {
                                    lmAlririoKey.SetValue(ALUBrandValue, "PackardBell");
                                }
                                else if (mfname.IndexOf("founder") >= 0)
                                {
                                    lmAlririoKey.SetValue(ALUBrandValue, "Founder");
                                }
                                else
                                {
                                    // An unknown manufacturer leaves result true, which sends
                                    // control to the product-level Vendor query below; the same
                                    // happens when every Manufacturer is null.
                                    result = true;
                                }
                            }
                        }
                    }

                    if (result)
                    {
                        // The same query object is reworded and reassigned, so the searcher now
                        // reads the product class instead.
                        query.QueryString = "Select * from " + wmiCSPClass;
                        wmiSearch.Query = query;
                        if (wmiSearch != null)
                        {
                            foreach (ManagementObject wmiobj in wmiSearch.Get())
                            {
                                // The result guard stops matching after the first instance whose
                                // Vendor names a brand; an unmatched Vendor sets result back to
                                // true, so the next instance is still tried.
                                if (result && wmiobj["Vendor"] != null)
                                {
                                    mfname = wmiobj["Vendor"].ToString().ToLower(new System.Globalization.CultureInfo("en-US", false));
                                    result = false;
                                    // Vendor is matched by prefix for the first three brands,
                                    // while the Manufacturer check matches any substring, so
                                    // "xalririo" passes only the Manufacturer test.
                                    if (mfname.StartsWith("alririo"))
                                    {
                                        lmAlririoKey.SetValue(ALUBrandValue,"Alririo");
                                    }
                                    else if (mfname.StartsWith("gatewa"))
                                    {
                                        lmAlririoKey.SetValue(ALUBrandValue,"Gateway");
                                    }
                                    else if (mfname.StartsWith("emachi"))
                                    {
                                        lmAlririoKey.SetValue(ALUBrandValue,"eMachines");
                                    }
                                    else if (mfname.IndexOf("packar") >= 0)
                                    {
                                        lmAlririoKey.SetValue(ALUBrandValue, "PackardBell");
                                    }
                                    else if (mfname.IndexOf("found") >= 0)
                                    {
                                        // Vendor matches the shorter "found", so "foundation"
                                        // would map to Founder here but not in the Manufacturer
                                        // check.
                                        lmAlririoKey.SetValue(ALUBrandValue, "Founder");
                                    }
                                    else
                                    {
                                        result = true;
                                    }
                                }
                            }
                        }
                    }
                    // The searcher is created only on this branch, so it is released here rather
                    // than at the end of the method.
                    if (wmiSearch != null)
                    {
                        wmiSearch.Dispose();
                    }
                }
                // Example: Manufacturer and Vendor both "contoso" leave result true, so Alririo is
                // 0 and the SIID key is never touched.
                if (result)
                {
                    lmAlririoKey.SetValue("Alririo", 0);
                }
                else
                {
                    lmAlririoKey.SetValue("Alririo", 1);
                    RegistryKey lmALUKey = Registry.LocalMachine.OpenSubKey(ALUSIIDReg, true);
                    if (lmALUKey == null)
                    {
                        lmALUKey = Registry.LocalMachine.CreateSubKey(ALUSIIDReg);
                    }
                    // An existing SIID is kept, so repeated runs leave the machine with the same
                    // identifier; only a missing value gets a fresh GUID in the hyphenated
                    // 36-character form.
                    object siidObj = lmALUKey.GetValue("SIID");
                    if (siidObj == null)
                    {
                        lmALUKey.SetValue("SIID", Guid.NewGuid().ToString());
                    }
                    lmALUKey.Close();
                }
                lmAlririoKey.Close();
            }
            catch
            {
            }
        }

        private static void Finish()
        {
            try
            {
                // A missing key, for instance after CheckMachineType threw before creating it,
                // makes the method return without creating one, so AlririoCheckDone is written
                // only onto a key that already exists.
                RegistryKey lmAlririoKey = Registry.LocalMachine.OpenSubKey(ALRIRIOReg, true);
                if (lmAlririoKey == null)
                {
                    return;
                }
                lmAlririoKey.SetValue("AlririoCheckDone", 1);
                lmAlririoKey.Close();
            }
            catch
            {
            }
        }
    }
}
