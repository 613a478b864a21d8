/*
 * Builds and removes one demo machine per test. The static constructor copies the registry once
 * per run to a temp folder and points Mono's registry path and PATH at it. Each instance then
 * makes a temp root holding the WMI data, the served content, and an installed folder whose
 * ALU_Config.xml points at this instance's port, and starts the update server there. Tests call
 * Load and then Check, reading results through StatusFile, and Dispose stops the server and any
 * service process and deletes the data folders and the root. Registry values and environment
 * variables are shared across the process, so each constructor resets the ones it relies on.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using NorsaTo;
using SolneRen;

namespace ALU.Tests
{
    /// <summary>
    /// The demo machine of stubs/machine for the core running in the test process: its registry
    /// (a copy made once per run), WMI data, the program's data folder, an installed folder with
    /// ALU_Config.xml and the help pages, and an update server stand-in on a port of its own.
    /// </summary>
    internal sealed class CoreMachine : IDisposable
    {
        /// <summary>
        /// Five levels up from the test binaries' folder is taken as the repository root, which
        /// holds the stubs folder.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public static readonly string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alririo");
        /// <summary>The program's data folder for the default brand.</summary>
        public static readonly string Data = Path.Combine(DataDir, "Alririo Updater");
        /// <summary>
        /// CleanData deletes each of these folders beside DataDir, so no brand's data is left over
        /// from an earlier test.
        /// </summary>
        static readonly string[] BrandDirs = { "Alririo", "Gateway", "Calmelix Bell", "pelraVo" };
        public const string LiveUpdater = @"SOFTWARE\Alririo\Live Updater";
        public const string DriverKey = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}\0000";
        public const string ToolKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{6F1C2A3B-4D5E-4F60-8172-93A4B5C6D7E8}";

        static CoreMachine()
        {
            // A fresh folder per run means registry writes made by the tests never reach the
            // repository's copy.
            string registry = Path.Combine(Path.GetTempPath(), "alu-tests-registry-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(Repo, "stubs/machine/registry"), registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            // stubs/bin goes first in PATH, joined with the Unix ':' separator, so programs there
            // are found before the system's.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo, "stubs/bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public readonly string Root = Path.Combine(Path.GetTempPath(), "alu-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string Content;
        public readonly int Port = FreePort();
        public string WmiData { get { return Path.Combine(Root, "wmi.xml"); } }
        /// <summary>The demo model's English catalog, as the update server serves it.</summary>
        public string Catalog { get { return Path.Combine(Content, "ServerInfo/EN/DX4860/DX4860_XXX_EN.xml"); } }
        private UpdateServer.UpdateServer server;
        private Process service;
        public string ServiceLog { get { return Path.Combine(Root, "service.log"); } }

        public CoreMachine()
        {
            Content = Path.Combine(Root, "content");
            Directory.CreateDirectory(Root);
            // WMI_DATA names this instance's copy, and the WMI classes read it on every query, so
            // a test may edit it.
            File.Copy(Path.Combine(Repo, "stubs/machine/wmi.xml"), WmiData);
            Environment.SetEnvironmentVariable("WMI_DATA", WmiData);
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "content"), Content);
            string installed = Path.Combine(Root, "installed");
            Directory.CreateDirectory(installed);
            File.WriteAllText(Path.Combine(installed, "ALU_Config.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ALU_Config.xml")).Replace("127.0.0.1:8089", "127.0.0.1:" + Port));
            CleanData();
            // The whole HKCU updater key is removed, and so are the EULA and BrandName values
            // under HKLM, so each test starts without them; false means no error when they are
            // missing.
            Registry.CurrentUser.DeleteSubKeyTree(LiveUpdater, false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LiveUpdater))
            {
                key.DeleteValue("EULA", false);
                key.DeleteValue("BrandName", false);
            }
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), Path.Combine(installed, "Help"));
            // Demo state: the driver 8.15.10.2342 is below the catalog's 8.15.10.2400 and the tool
            // 2.0 is below 2.1, so the default check offers both.
            Set(LiveUpdater, "InstalledPath", installed);
            Set(DriverKey, "DriverVersion", "8.15.10.2342");
            Set(ToolKey, "DisplayVersion", "2.0");
            // The server starts last, once the content folder it serves exists.
            server = new UpdateServer.UpdateServer(Port, Content);
        }

        public static void Set(string hklmKey, string name, string value)
        {
            // CreateSubKey opens the HKLM key, creating it if missing, before the string value is
            // written.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(hklmKey))
                key.SetValue(name, value);
        }

        /// <summary>Runs the service stand-in until the machine is disposed, once its pipe is there.</summary>
        public void StartService()
        {
            string pipe = Path.Combine(Path.GetTempPath(), "ALUServicePipe");
            // Deleting a leftover pipe file makes the wait below see only the one the new process
            // creates. The wait lasts at most 100 × 100 ms and then returns either way.
            File.Delete(pipe);
            service = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ALUService.exe") + "\" \"" + ServiceLog + "\"") { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(pipe); i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>The updater's status, as it keeps it in HKCU.</summary>
        public static string Status()
        {
            // Gives null when the value is missing or is not a string; the key itself must exist.
            return Registry.CurrentUser.OpenSubKey(LiveUpdater).GetValue("CurrentStatus") as string;
        }

        public void StopServer()
        {
            server.Dispose();
        }

        /// <summary>Loads the configuration as the window does, in English.</summary>
        public Config Load()
        {
            Config config = null;
            // The configuration is loaded under the en_US locale so its texts come out in English.
            Ui.WithLocale("en_US.UTF-8", () =>
            {
                config = new Config();
                config.LoadConfig(BrandName.ALRIRIO);
            });
            return config;
        }

        /// <summary>Checks for updates as the window's worker does; null when no list was made.</summary>
        public ArrayList Check(Config config, ServerInfo info)
        {
            ArrayList list = null;
            // CheckforUpdate fills the list through ref; it stays null when no list was made.
            info.CheckforUpdate(ref config, ref list);
            return list;
        }

        public string StatusFile(Config config)
        {
            // The status file of index 0, inside the config's sStatusDir.
            return Path.Combine(config.sStatusDir, "ALU_Status_0.txt");
        }

        static void CleanData()
        {
            foreach (string brand in BrandDirs)
            {
                string dir = Path.Combine(Path.GetDirectoryName(DataDir), brand);
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system choose a free port, which is read and then
            // released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void Copy(string from, string to)
        {
            // Every subfolder is created first by swapping the source prefix for the target. The
            // target itself is then created, in case the source has no subfolders, and files are
            // copied over any existing ones.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }

        public void Dispose()
        {
            // Stops the server and kills the service process if one was started, then deletes the
            // brand data folders and the temp root.
            server.Dispose();
            if (service != null)
                service.Kill();
            CleanData();
            Directory.Delete(Root, true);
        }
    }
}
