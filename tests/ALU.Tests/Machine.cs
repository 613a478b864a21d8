/*
 * Gives a test its own temporary root folder, holding a home folder, a registry folder and a
 * wmi.xml path. SetValue and GetValue read and write registry values in a values.xml file per key,
 * under registry/LocalMachine. Run starts a built executable under mono, with environment
 * variables pointing the registry, HOME and WMI data at this root. Dispose deletes the root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ALU.Tests
{
    /// <summary>A state folder of a test's own: Mono's file registry, WMI data, and a program run on them.</summary>
    public sealed class Machine : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form, 32 hex digits with no dashes, makes each instance's root distinct.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "alu-test-" + Guid.NewGuid().ToString("N"));

        public Machine()
        {
            Directory.CreateDirectory(Path.Combine(Root, "home"));
            Directory.CreateDirectory(Path.Combine(Root, "registry"));
        }

        /// <summary>
        /// Only a path: the file exists after Wmi has been called.
        /// </summary>
        public string WmiData { get { return Path.Combine(Root, "wmi.xml"); } }

        public void Wmi(string instances)
        {
            // Wraps the given instance elements in a single WMI root element, replacing any
            // earlier content.
            File.WriteAllText(WmiData, "<WMI>" + instances + "</WMI>");
        }

        string ValuesFile(string hklmKey)
        {
            // The key is lowercased and split on backslashes. For example, "SOFTWARE\Vendor" maps
            // to Root/registry/LocalMachine/software/vendor/values.xml.
            return Path.Combine(new[] { Root, "registry", "LocalMachine" }.Concat(hklmKey.ToLowerInvariant().Split('\\')).Concat(new[] { "values.xml" }).ToArray());
        }

        public void SetValue(string hklmKey, string name, string value)
        {
            string file = ValuesFile(hklmKey);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            XElement values = File.Exists(file) ? XElement.Load(file) : new XElement("values");
            // Each call appends a new string-typed value element, even when the name is already
            // there; GetValue returns the first element with the name.
            values.Add(new XElement("value", new XAttribute("name", name), new XAttribute("type", "string"), value));
            values.Save(file);
        }

        public string GetValue(string hklmKey, string name)
        {
            string file = ValuesFile(hklmKey);
            // A key folder without a values file yields null, the same as a missing name.
            if (!File.Exists(file))
                return null;
            XElement v = XElement.Load(file).Elements("value").FirstOrDefault(e => (string)e.Attribute("name") == name);
            return v == null ? null : v.Value;
        }

        public int Run(string exe, string args = "")
        {
            // The executable is looked up in the test's base directory and quoted; args are
            // appended as given.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args)
            {
                UseShellExecute = false,
                WorkingDirectory = Root,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
            psi.EnvironmentVariables["HOME"] = Path.Combine(Root, "home");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["WMI_DATA"] = WmiData;
            using (Process p = Process.Start(psi))
            {
                // A run longer than 60 seconds is killed and reported as a TimeoutException rather
                // than hanging the test.
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    throw new TimeoutException(exe + " did not end");
                }
                return p.ExitCode;
            }
        }

        public void Dispose()
        {
            // An IOException while deleting, such as a file still held open, is ignored so that
            // cleanup does not fail the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
