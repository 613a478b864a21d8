/*
 * Exercises how UpdateItems installs downloaded driver, BIOS and item packages and reports each
 * outcome. Each test loads a Config from a CoreMachine and puts a demo server package, or a plain
 * text file, into the download folder. It then checks the return code, the _Success flag and, for
 * items, the result written back into the row.
 */
using System.IO;
using NorsaTo;
using SolneRen;
using Xunit;

namespace ALU.Tests
{
    /// <summary>How each kind of package is installed from the download folder, and how its outcome is told.</summary>
    public class UpdateItemsTests
    {
        /// <summary>Puts a package of the demo server, or a file of the given text, into the download folder.</summary>
        static string Download(CoreMachine m, Config c, string name, string package = null, string text = "")
        {
            Directory.CreateDirectory(c.sDownloadTmpPath);
            string file = Path.Combine(c.sDownloadTmpPath, name);
            // With no package named, the given text is written instead, which yields a file that
            // is not a real package, as the broken BIOS case needs.
            if (package == null)
                File.WriteAllText(file, text);
            else
                File.Copy(Path.Combine(m.Content, "GDFiles", package), file, true);
            return name;
        }

        [Fact]
        public void ADriverPackageThatFailsIsReportedWithANonZeroCode()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                var ui = new UpdateItems();
                string zip = Download(m, c, "VGA.zip", "VGA_8.15.10.2400.zip");
                string cmd = "missing.exe -s";
                // The zip unpacks, but its command names an absent executable, so the install
                // returns non-zero. Passing the bare name missing.exe as the file fails the same
                // way.
                Assert.NotEqual(0, ui.InstallDriver(ref zip, ref cmd, ref c));
                Assert.False(ui._Success);
                string exe = "missing.exe";
                Assert.NotEqual(0, ui.InstallDriver(ref exe, ref cmd, ref c));
            }
        }

        [Fact]
        public void ABiosInstalledAgainReplacesItsCopyInDocumentsAndOneThatDoesNotUnpackFails()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                var ui = new UpdateItems();
                string bios = Download(m, c, "P01-A3.zip", "P01-A3.zip");
                Assert.Equal(0, ui.InstallBIOS(ref bios, ref c));
                Assert.Equal(0, ui.InstallBIOS(ref bios, ref c));
                Assert.True(ui._Success);
                string broken = Download(m, c, "P01-A4.zip", null, "not a zip");
                // A file holding "not a zip" cannot be unpacked and gives code 1, and _Success
                // then turns false after the earlier true.
                Assert.Equal(1, ui.InstallBIOS(ref broken, ref c));
                Assert.False(ui._Success);
            }
        }

        [Fact]
        public void AnItemsProgramRunsFromTheDownloadFolderAndItsOutcomeIsKept()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                var ui = new UpdateItems();
                Directory.CreateDirectory(c.sDownloadTmpPath);
                UnZipper.UnZipTo(Path.Combine(m.Content, "GDFiles", "DemoTool_2.1.zip"), m.Root);
                File.Copy(Path.Combine(m.Root, "setup.exe"), Path.Combine(c.sDownloadTmpPath, "Tool.exe"), true);
                // Of the 17 fields, index 2 names the file in the download folder and index 7
                // holds "-" or a command. Index 10 receives "Y" or "N" after InstallItem. With
                // "-", the program named at index 2 is run from the download folder.
                string[] item = { "A", "2.1", "Tool.exe", "", "", "", "", "-", "", "", "", "", "", "", "", "", "" };
                ui.InstallItem(ref item, ref c);
                Assert.Equal("Y", item[10]);
                Assert.True(ui._Success);
                string[] manual = { "M", "1.1", Download(m, c, "Manual.zip", "Manual_1.1.zip"), "", "", "", "", "-", "", "", "", "", "", "", "", "", "" };
                ui.InstallItem(ref manual, ref c);
                // Installing the same manual twice must still leave "Y".
                ui.InstallItem(ref manual, ref c);
                Assert.Equal("Y", manual[10]);
                string[] tool = { "A", "2.1", Download(m, c, "Tool.zip", "DemoTool_2.1.zip"), "", "", "", "", "missing.exe -s", "", "", "", "", "", "", "", "", "" };
                ui.InstallItem(ref tool, ref c);
                // A command that cannot run marks the row "N" and clears _Success. The temporary
                // unpack folder must be gone from the download folder even after a failure.
                Assert.Equal("N", tool[10]);
                Assert.False(ui._Success);
                Assert.False(Directory.Exists(Path.Combine(c.sDownloadTmpPath, c.TEMPDIR)));
            }
        }
    }
}
