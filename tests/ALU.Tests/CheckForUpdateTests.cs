/*
 * Runs the core's update check against the demo machine and reads the result from the status file,
 * one record per line with fields split on '|'. Each test starts a fresh CoreMachine, loads the
 * configuration, and may change the registry, the served catalog or the loaded Config. It then
 * calls Check and asserts on the returned list, the ServerInfo flags and the file. By default the
 * check yields four records in the order D, B, M, A: a driver, a BIOS, a document and an
 * application.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using NorsaTo;
using SolneRen;
using Xunit;

namespace ALU.Tests
{
    public class CheckForUpdateTests
    {
        /// <summary>
        /// Each line becomes one string array whose field 0 is the record kind.
        /// </summary>
        static string[][] Records(string statusFile)
        {
            return File.ReadAllLines(statusFile, Encoding.UTF8).Select(l => l.Split('|')).ToArray();
        }

        [Fact]
        public void TheDemoCheckListsADriverABiosADocumentAndAnApplication()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                var info = new ServerInfo();
                m.Check(c, info);
                Assert.True(info._Success);
                string[][] r = Records(m.StatusFile(c));
                Assert.Equal(new[] { "D", "B", "M", "A" }, r.Select(f => f[0]));
                // Every record has 17 fields, whatever its kind.
                Assert.All(r, f => Assert.Equal(17, f.Length));
                string[] driver = r[0];
                // Driver fields in order are the version, the package file name, the size in
                // bytes, a Y flag, the category, the display name and the install command; field
                // 15 holds 1 here, 2 for the BIOS and 0 for the document.
                Assert.Equal("8.15.10.2400", driver[1]);
                Assert.Equal("VGA_8.15.10.2400.zip", driver[2]);
                // The size field must equal the length in bytes of the package in the served
                // GDFiles folder, written as decimal text.
                Assert.Equal(new FileInfo(Path.Combine(m.Content, "GDFiles", driver[2])).Length.ToString(), driver[3]);
                Assert.Equal("Y", driver[4]);
                Assert.Equal("VGA", driver[5]);
                Assert.Equal("VGA Driver - Intel", driver[6]);
                Assert.Equal("pnputil.exe -i -a igdlh.inf", driver[7]);
                Assert.Equal("1", driver[15]);
                // The BIOS record has no install command, so that field shows "-".
                Assert.Equal(new[] { "01-A3", "Y", "-", "2" }, new[] { r[1][1], r[1][4], r[1][7], r[1][15] });
                Assert.Equal(new[] { "1.1", "DX4860 User Manual", "0" }, new[] { r[2][1], r[2][6], r[2][15] });
                // For the application, field 13 holds the same GUID that names the uninstall entry
                // at CoreMachine.ToolKey.
                Assert.Equal(new[] { "2.1", "Demo Tool", "setup.exe -s", "{6F1C2A3B-4D5E-4F60-8172-93A4B5C6D7E8}" }, new[] { r[3][1], r[3][6], r[3][7], r[3][13] });
                // On this machine the check leaves szAlririoMsg as "?SN=".
                Assert.Equal("?SN=", c.szAlririoMsg);
            }
        }

        [Fact]
        public void AnInstalledDriverAtOrAboveTheCatalogVersionIsNotOffered()
        {
            using (var m = new CoreMachine())
            {
                // The machine starts at 8.15.10.2342, below the catalog's 8.15.10.2400. Both an
                // equal and a newer installed version must drop the D record, and Config is
                // reloaded on each pass so the new registry value is read.
                foreach (string installed in new[] { "8.15.10.2400", "8.15.10.2500" })
                {
                    CoreMachine.Set(CoreMachine.DriverKey, "DriverVersion", installed);
                    Config c = m.Load();
                    m.Check(c, new ServerInfo());
                    Assert.DoesNotContain("D", Records(m.StatusFile(c)).Select(f => f[0]));
                }
            }
        }

        [Fact]
        public void AnApplicationInstalledAtTheCatalogVersionIsNotOffered()
        {
            using (var m = new CoreMachine())
            {
                // 2.0 is installed by default. Setting 2.1, the catalog version, removes only the
                // A record.
                CoreMachine.Set(CoreMachine.ToolKey, "DisplayVersion", "2.1");
                Config c = m.Load();
                m.Check(c, new ServerInfo());
                Assert.Equal(new[] { "D", "B", "M" }, Records(m.StatusFile(c)).Select(f => f[0]));
            }
        }

        [Fact]
        public void AHiddenItemIsLeftOutAndStaysHidden()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                ArrayList first = m.Check(c, new ServerInfo());
                string[] bios = first.Cast<string[]>().Single(f => f[0] == "B");
                // The BIOS record goes into the hidden list of the same Config. The second check
                // must leave it out of both the returned list and the status file, and the hidden
                // list must still hold that very array, neither duplicated nor replaced.
                c.g_lst_HiddenItems.Add(bios);
                ArrayList second = m.Check(c, new ServerInfo());
                Assert.Equal(new[] { "D", "M", "A" }, second.Cast<string[]>().Select(f => f[0]));
                Assert.Equal(new[] { "D", "M", "A" }, Records(m.StatusFile(c)).Select(f => f[0]));
                Assert.Same(bios, c.g_lst_HiddenItems.Cast<string[]>().Single());
            }
        }

        [Fact]
        public void WithTheServerDownTheNetworkIsReportedMissing()
        {
            using (var m = new CoreMachine())
            {
                // The server is stopped before Load. The check must then report no network and no
                // success, and write no status file.
                m.StopServer();
                Config c = m.Load();
                var info = new ServerInfo();
                m.Check(c, info);
                Assert.False(info._bNetwork);
                Assert.False(info._Success);
                Assert.False(File.Exists(m.StatusFile(c)));
            }
        }

        [Fact]
        public void ACatalogThatDoesNotParseLeavesNoList()
        {
            using (var m = new CoreMachine())
            {
                // An unclosed element makes the check return null instead of a partial list.
                File.WriteAllText(m.Catalog, "<Root><Driver>");
                Config c = m.Load();
                var info = new ServerInfo();
                Assert.Null(m.Check(c, info));
                Assert.False(info._Success);
                Assert.False(File.Exists(m.StatusFile(c)));
            }
        }

        [Fact]
        public void ARedirectMovesTheCheckToTheNamedServer()
        {
            using (var m = new CoreMachine())
            {
                string other = Path.Combine(m.Root, "other");
                // Copies the served content to a second folder, which a second server on a free
                // port serves.
                CoreMachine.Copy(m.Content, other);
                // With this file beside the catalog holding "3", the check must end with szReSEQ
                // "3" and its server base switched to the address stored under key "3" of
                // slALUServers. The full four records must come from that second server.
                File.WriteAllText(m.Catalog + ".rseq", "3");
                int port = CoreMachine.FreePort();
                using (new UpdateServer.UpdateServer(port, other))
                {
                    Config c = m.Load();
                    c.slALUServers["3"] = "127.0.0.1:" + port;
                    var info = new ServerInfo();
                    m.Check(c, info);
                    Assert.True(info._Success);
                    Assert.Equal("3", c.szReSEQ);
                    Assert.Equal("http://127.0.0.1:" + port + "/ServerInfo", c.sAlririoHttpServer);
                    Assert.Equal(4, Records(m.StatusFile(c)).Length);
                }
            }
        }

        [Fact]
        public void AnEmptyCatalogGivesNoListAndTheNextCheckStillReachesTheServer()
        {
            using (var m = new CoreMachine())
            {
                byte[] text = File.ReadAllBytes(m.Catalog);
                // The first check on the empty catalog returns null. After the bytes are restored,
                // the same Config with a fresh ServerInfo must succeed, so the failure leaves
                // nothing that blocks the retry.
                File.WriteAllText(m.Catalog, "");
                Config c = m.Load();
                var info = new ServerInfo();
                Assert.Null(m.Check(c, info));
                Assert.False(info._Success);
                File.WriteAllBytes(m.Catalog, text);
                info = new ServerInfo();
                m.Check(c, info);
                Assert.True(info._Success);
                Assert.Equal(4, Records(m.StatusFile(c)).Length);
            }
        }

        [Fact]
        public void WithLocalFilesAnEmptyDriverListStillOffersTheDeployedApplication()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                // In local mode the driver list is read from a file beside sServerInfo, with
                // _Local inserted before .xml; here that file is empty.
                c.bLocalXmlVersion = true;
                Directory.CreateDirectory(Path.GetDirectoryName(c.sServerInfo));
                File.WriteAllText(c.sServerInfo.Replace(".xml", "_Local.xml"), "");
                string catalog = File.ReadAllText(m.Catalog);
                // The deploy file is the catalog text from its first <Application> element onward,
                // wrapped in a new <Root>, with InstallType 1 changed to U. The list must then
                // hold only the Demo Tool record.
                File.WriteAllText(c.sAppDeployInfo, "<Root>" + catalog.Substring(catalog.IndexOf("<Application>")).Replace("InstallType=\"1\"", "InstallType=\"U\""));
                var info = new ServerInfo();
                ArrayList list = m.Check(c, info);
                Assert.True(info._Success);
                Assert.Equal(new[] { "Demo Tool" }, list.Cast<string[]>().Select(f => f[6]));
            }
        }

        [Fact]
        public void WithoutTheUpdaterKeyTheProgramFolderIsTakenFromTheCurrentFolder()
        {
            using (var m = new CoreMachine())
            {
                // Deleting the HKLM updater key removes InstalledPath, so Load falls back to the
                // current folder joined with the relative program path, backslash included.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(CoreMachine.LiveUpdater);
                Config c = m.Load();
                Assert.Equal(Path.Combine(System.Environment.CurrentDirectory, "Alririo\\Alririo Updater"), c.sInstalledDir);
            }
        }
    }
}
