/*
 * Drives the updater window in-process through download, install, finish, self-update and fix-pack
 * runs. Each test builds a CoreMachine, edits its catalog or files, and calls RunMain with a
 * callback that receives the open forms. The callback advances a local step counter, so each
 * action fires once and only after the effect of the previous action shows on screen. Values read
 * inside the callback are kept in locals and asserted after RunMain returns, together with files
 * the run left under CoreMachine.Data, the service log and the WMI call record. The last test
 * skips the window and calls AddFixpackResult on a bare frmUpdater to check the named mutex.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorsaTo;
using SolneRen;
using Xunit;
using static ALU.Tests.PagesTests;
using static ALU.Tests.WindowTests;

namespace ALU.Tests
{
    /// <summary>Download, install, finish, self-update and fix-pack, driven through the window.</summary>
    public class InstallTests
    {
        /// <summary>
        /// Rewrites the catalog in place with whatever the edit returns. The callers use string
        /// Replace, so if the searched text is absent the catalog stays unchanged and the test runs
        /// on the stock catalog.
        /// </summary>
        static void EditCatalog(CoreMachine m, Func<string, string> edit)
        {
            File.WriteAllText(m.Catalog, edit(File.ReadAllText(m.Catalog)));
        }

        /// <summary>
        /// Looks the Label up by its field name as a string through Ui.Field and returns its
        /// current text.
        /// </summary>
        static string Label(frmUpdater u, string name)
        {
            return Ui.Field<Label>(u, name).Text;
        }

        [Fact]
        public void InstallDownloadsAndInstallsTheCheckedItemsThenSumsUpAndReboots()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // Swapping every setup.exe -s command for a pnputil call on an .inf that does not
                // exist makes the DemoTool install fail. That gives the single failure in the sums
                // and the FAIL_INSTALL history row.
                EditCatalog(m, c => c.Replace("ExecuteCmd=\"setup.exe -s\"", "ExecuteCmd=\"pnputil.exe -i -a missing.inf\""));
                string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Removed up front so that the later File.Exists check can only pass if this run
                // installed the manual.
                File.Delete(Path.Combine(documents, "Manual.txt"));
                string home = Environment.GetEnvironmentVariable("HOME"), notified = Path.Combine(home, "ALU_Notify.log");
                // Deleted so that the polling loop below waits for a write from this run, not one
                // left by an earlier run.
                File.Delete(notified);
                // The service must be running before RunMain, because the test later expects its
                // log to hold exactly two request lines in order.
                m.StartService();
                int step = 0;
                string progress = null;
                string[] sums = null, history = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Listed(open);
                    // Row 0, the driver, is left as it comes; the second test unchecks it to avoid
                    // the reboot. Rows 1 and 2 are ticked here, so four items go in once the tool
                    // is counted.
                    if (step == 0 && u != null)
                    {
                        ((CheckBox)List(u, "glList_S1_Diff").Items[1].SubItems[1].Control).Checked = true;   // the BIOS
                        ((CheckBox)List(u, "glList_S1_Diff").Items[2].SubItems[1].Control).Checked = true;   // the manual
                        // The install starts from the Install button, and the step moves on so
                        // that the ticks and click happen only once.
                        Ui.Field<Button>(u, "btn_S1_Install").PerformClick();
                        step = 1;
                    }
                    else if (step == 1 && (u = Of<frmUpdater>(open)) != null && CoreMachine.Status() == "4" && open.Any(f => f.GetType().Name == "MessageBoxForm"))
                    {
                        // These labels are read while the box is still open, before the answer
                        // lets the run go on.
                        progress = Label(u, "lab_S2_Status");
                        sums = new[] { "label_Sum_Success_Count", "label_Sum_Fail_Count", "label_Sum_Remain_Count", "label_Sum_DownloadOnly_Count" }.Select(n => Label(u, n)).ToArray();
                        var rows = List(u, "glList_History").Items;
                        // Each history row's Text is split on '|'. Field 2 is the package file
                        // name and field 12 its result, giving entries such as
                        // "VGA_8.15.10.2400.zip Y".
                        history = Enumerable.Range(0, rows.Count).Select(i => rows[i].Text.Split('|')).Select(f => f[2] + " " + f[12]).ToArray();
                        // The OK answer is what produces the single Reboot call that the .calls
                        // file is checked for below.
                        Answer(open, DialogResult.OK);   // reboot now
                        step = 2;
                    }
                });
                // The status label must have been left in its downloading form and must also show
                // 100% Complete.
                Assert.StartsWith("Downloading", progress);
                Assert.Contains("100% Complete", progress);
                Assert.True(File.Exists(Path.Combine(CoreMachine.Data, "Download", "VGA_8.15.10.2400.zip")));
                Assert.True(File.Exists(Path.Combine(documents, "Manual.txt")));
                Assert.Equal(new[] { "3", "1", "0", "0" }, sums);   // driver, BIOS and manual; the tool
                Assert.Contains("VGA_8.15.10.2400.zip Y", history);
                Assert.Contains("DemoTool_2.1.zip FAIL_INSTALL", history);
                // The .calls file beside the WMI data must hold exactly one entry, the Reboot call
                // produced by the OK answer.
                Assert.Equal("Win32_OperatingSystem.Reboot", File.ReadAllText(m.WmiData + ".calls").Trim());
                Assert.Contains("|VGA_8.15.10.2400.zip|", File.ReadAllText(Path.Combine(CoreMachine.Data, "ALU_History.xml")));
                // Only the last space-separated word of each service log line is compared, so
                // timestamps or prefixes do not matter; the two requests must come in this order.
                Assert.Equal(new[] { "ALU_NP_REQ_1", "ALU_NP_REQ_Report" }, File.ReadAllLines(m.ServiceLog).Select(l => l.Split(' ').Last()));
                // The poll waits at most 50 × 100 ms, that is 5 seconds, for the notifier's log to
                // appear.
                for (int i = 0; i < 50 && !File.Exists(notified); i++)   // the notifier runs on its own
                    System.Threading.Thread.Sleep(100);
                // The hint names the BIOS copy in Documents; Mono takes the backslash before its name as an escape.
                Assert.Matches(@"A BIOS update was downloaded\..*: " + System.Text.RegularExpressions.Regex.Escape(home) + @"\\?P01-A3\.zip", File.ReadAllText(notified));
            }
        }

        [Fact]
        public void APackageWhoseCommandCannotStartCountsAsFailedAfterOneThatSucceeded()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // With setup.exe -s renamed to a program that does not exist, the tool's command
                // cannot start at all.
                EditCatalog(m, c => c.Replace("ExecuteCmd=\"setup.exe -s\"", "ExecuteCmd=\"missing.exe -s\""));
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Manual.txt"));
                int step = 0;
                string failed = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Listed(open);
                    if (step == 0 && u != null)
                    {
                        ((CheckBox)List(u, "glList_S1_Diff").Items[0].SubItems[1].Control).Checked = false;   // no driver, no reboot
                        ((CheckBox)List(u, "glList_S1_Diff").Items[2].SubItems[1].Control).Checked = true;    // the manual, then the tool
                        Ui.Field<Button>(u, "btn_S1_Install").PerformClick();
                        step = 1;
                    }
                    else if (step == 1 && (u = Of<frmUpdater>(open)) != null && List(u, "glList_S4_Finish").Items.Count == 2)
                    {
                        failed = Label(u, "label_Sum_Fail_Count");
                        Ui.Field<Button>(u, "btn_S4_Finish").PerformClick();
                        step = 2;
                    }
                });
                Assert.Equal("1", failed);
                string history = File.ReadAllText(Path.Combine(CoreMachine.Data, "ALU_History.xml"));
                // [^<]* keeps the match inside one Record element, so the DemoTool name and
                // FAIL_INSTALL must belong to the same record.
                Assert.Matches(@"\|DemoTool_2\.1\.zip\|[^<]*\|FAIL_INSTALL\|", history);
            }
        }

        [Fact]
        public void TooLittleDiskSpaceIsReportedAndNothingStarts()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // Prepending digits to the VGA package's FileSize makes it at least 9×10^15 bytes,
                // more than any disk holds, so the space check must refuse the download.
                EditCatalog(m, c => c.Replace("InstallFile=\"VGA_8.15.10.2400.zip\" FileSize=\"", "InstallFile=\"VGA_8.15.10.2400.zip\" FileSize=\"9000000000000000"));
                int step = 0;
                string message = null, status = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Of<frmUpdater>(open);
                    Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                    // Step 0 waits for the title to mention "available", then starts the download
                    // through the handler the context menu would call.
                    if (step == 0 && u != null && Label(u, "lab_S1_Title").Contains("available"))
                    {
                        Choose(u, "btn_S2_Download_Click");
                        step = 1;
                    }
                    else if (step == 1 && box != null)
                    {
                        message = string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + box.Text;
                        // The status is captured while the box is still up, before the OK answer
                        // lets the window carry on; the test expects "1".
                        status = CoreMachine.Status();
                        // Setting DialogResult on the modal box closes it with that answer.
                        box.DialogResult = DialogResult.OK;
                        step = 2;
                    }
                    else if (step == 2 && u != null)
                    {
                        // An Install button that is still enabled shows that no download or
                        // install began.
                        Assert.True(Ui.Field<Button>(u, "btn_S1_Install").Enabled);
                        u.Close();
                    }
                });
                Assert.Equal("1", status);
                // The oversized package must not have been downloaded at all.
                Assert.False(File.Exists(Path.Combine(CoreMachine.Data, "Download", "VGA_8.15.10.2400.zip")));
            }
        }

        [Fact]
        public void StoppingTheDownloadAsksAndInstallsWhatIsThereOnYes()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // Replacing the server's DemoTool package with a named pipe makes any read of it
                // block. The download therefore finishes VGA and then hangs on the tool until the
                // finally block opens the pipe for writing.
                string hanging = Path.Combine(m.Content, "GDFiles", "DemoTool_2.1.zip");
                File.Delete(hanging);
                System.Diagnostics.Process.Start("mkfifo", "\"" + hanging + "\"").WaitForExit();
                int step = 0;
                try
                {
                    RunMain(new string[0], open =>
                    {
                        frmUpdater u = Of<frmUpdater>(open);
                        if (step == 0 && Listed(open) != null)
                        {
                            Ui.Field<Button>(u, "btn_S1_Install").PerformClick();
                            step = 1;
                        }
                        else if (step == 1 && File.Exists(Path.Combine(CoreMachine.Data, "Download", "VGA_8.15.10.2400.zip")) && Ui.Field<object>(u, "newJob") != null)
                        {
                            Choose(u, "btn_S2_Stop_Click");
                            step = 2;
                        }
                        else if (step == 2 && Answer(open, DialogResult.Yes))
                            step = 3;
                        else if (step == 3 && CoreMachine.Status() == "4" && Answer(open, DialogResult.Cancel))
                            step = 4;
                        else if (step == 4 && u != null && !open.Any(f => f.GetType().Name == "MessageBoxForm"))
                        {
                            // Only the VGA package was there to install, so exactly one success is
                            // expected.
                            Assert.Equal("1", Label(u, "label_Sum_Success_Count"));
                            u.Close();
                            step = 5;
                        }
                    });
                }
                finally
                {
                    // Lets the server's read of the package end; opening blocks until it reads.
                    new System.Threading.Thread(() => { using (File.OpenWrite(hanging)) { } }) { IsBackground = true }.Start();
                }
                // Reaching step 5 proves every stage ran; otherwise the callback could end early
                // and the later asserts would check nothing.
                Assert.Equal(5, step);
                Assert.Contains("|VGA_8.15.10.2400.zip|", File.ReadAllText(Path.Combine(CoreMachine.Data, "ALU_History.xml")));
            }
        }

        [Fact]
        public void ADownloadOnlyUpdateIsDownloadedButNotInstalled()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                int step = 0;
                string onlyCount = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Listed(open);
                    if (step == 0 && u != null)
                    {
                        // Selects row 3, the tool, so that the download-only action applies to it.
                        ClickRow(List(u, "glList_S1_Diff"), 3);   // the tool
                        // DownloadOnly_Click is invoked by reflection on the message loop with a
                        // fresh MenuItem as sender, as a click on the context menu item would be.
                        u.BeginInvoke(new Action(() => typeof(frmUpdater).GetMethod("DownloadOnly_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(u, new object[] { new MenuItem(), EventArgs.Empty })));
                        step = 1;
                    }
                    else if (step == 1 && u != null && List(u, "glList_S1_Diff").Items[3].ForeColor == System.Drawing.Color.Blue)
                    {
                        Ui.Field<Button>(u, "btn_S1_Install").PerformClick();
                        step = 2;
                    }
                    else if (step == 2 && CoreMachine.Status() == "4" && Answer(open, DialogResult.Cancel))
                        step = 3;
                    else if (step == 3 && !open.Any(f => f.GetType().Name == "MessageBoxForm"))
                    {
                        onlyCount = Label(Of<frmUpdater>(open), "label_Sum_DownloadOnly_Count");
                        Of<frmUpdater>(open).Close();
                        step = 4;
                    }
                });
                Assert.Equal("1", onlyCount);
                Assert.True(File.Exists(Path.Combine(CoreMachine.Data, "Download", "DemoTool_2.1.zip")));
                // No setup.log anywhere under the data folder means the tool's setup command never
                // ran.
                Assert.Empty(Directory.GetFiles(CoreMachine.Data, "setup.log", SearchOption.AllDirectories));
                // The status file line for the tool is picked by its file name in field 2. Field
                // 12 must be "Y" and field 14 "D".
                string[] tool = File.ReadAllLines(Path.Combine(CoreMachine.Data, "Info", "ALU_Status_3.txt")).Select(l => l.Split('|')).Single(f => f[2] == "DemoTool_2.1.zip");
                Assert.Equal(new[] { "Y", "D" }, new[] { tool[12], tool[14] });
            }
        }

        [Fact]
        public void AnOutOfDateMandatoryApplicationUpdatesItselfThroughSetup()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // The demo tool's zip is copied to serve as the updater's own package, and its
                // real length is used as FileSize so the size check passes.
                File.Copy(Path.Combine(m.Content, "GDFiles", "DemoTool_2.1.zip"), Path.Combine(m.Content, "GDFiles", "ALU_2.0.zip"));
                long size = new FileInfo(Path.Combine(m.Content, "GDFiles", "ALU_2.0.zip")).Length;
                // A mandatory item of InstallType "A", version 2.0, is added inside the
                // Application element.
                EditCatalog(m, c => c.Replace("</Application>", "<Item Name=\"Alririo Live Update\" InstallType=\"A\" Version=\"2.0\" Publisher=\"Alririo\" GUID=\"{0A1B2C3D-0000-4000-8000-000000000A1B}\" InstallFile=\"ALU_2.0.zip\" FileSize=\"" + size + "\" ExecuteCmd=\"setup.exe -s\" Description=\"The updater 2.0.\" /></Application>"));
                // The callback takes no action; the run is expected to reach the self-update on
                // its own.
                RunMain(new string[0], open => { });
                string log = Path.Combine(CoreMachine.Data, "Download", "ExcuteNow", "setup.log");
                // Polls for up to 100 × 100 ms, that is 10 seconds, because the setup program may
                // write its log after RunMain has returned.
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                    System.Threading.Thread.Sleep(100);
                // The log's content must be the catalog's ExecuteCmd for the new item.
                Assert.Equal("setup.exe -s", File.ReadAllText(log).Trim());
            }
        }

        [Fact]
        public void AFixPackWritesItsResult()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // The demo tool's InstallType changes from 1 to P and gains an RA attribute, which
                // turns it into a fix-pack item.
                EditCatalog(m, c => c.Replace("<Item Name=\"Demo Tool\" InstallType=\"1\"", "<Item Name=\"Demo Tool\" InstallType=\"P\" RA=\"-~-\""));
                int step = 0;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Listed(open);
                    if (step == 0 && u != null)
                    {
                        // Choosing the monthly check period is why the service config is expected
                        // to contain CheckPeriodInDays=30.
                        Ui.Field<RadioButton>(u, "rad_Set_Month").PerformClick();
                        Ui.Field<Button>(u, "btn_S1_Install").PerformClick();
                        step = 1;
                    }
                    else if (step == 1 && CoreMachine.Status() == "4" && Answer(open, DialogResult.Cancel))
                        step = 2;
                    else if (step == 2 && !open.Any(f => f.GetType().Name == "MessageBoxForm"))
                    {
                        Ui.Field<Button>(Of<frmUpdater>(open), "btn_S4_Finish").PerformClick();
                        step = 3;
                    }
                });
                Assert.Contains("|DemoTool_2.1.zip|", File.ReadAllText(Path.Combine(CoreMachine.Data, "ALU_History.xml")));
                Assert.Contains("CheckPeriodInDays=30", File.ReadAllText(Path.Combine(CoreMachine.Data, "_UpdaterService_CFG.ini")));
                var result = System.Xml.Linq.XElement.Load(Path.Combine(CoreMachine.Data, "FixPackResult.xml"));
                var node = result.Elements("AlririoLiveUpdate").Single().Element("Node");
                Assert.Equal("PTGCE02001234567", (string)result.Element("AlririoLiveUpdate").Attribute("SN"));
                // The single Node must carry the tool's GUID, its package name as URL and status
                // Y.
                Assert.Equal(new[] { "{6F1C2A3B-4D5E-4F60-8172-93A4B5C6D7E8}", "DemoTool_2.1.zip", "Y" }, new[] { (string)node.Attribute("GUID"), (string)node.Attribute("URL"), (string)node.Attribute("STATUS") });
            }
        }

        [Fact]
        public void AFixPackResultFileThatDoesNotParseLeavesTheFileFreeForTheNextWriter()
        {
            using (var m = new CoreMachine())
            {
                Config c = m.Load();
                Directory.CreateDirectory(Path.GetDirectoryName(c.sFPResultFile));
                // An unclosed root element makes loading the result file throw an XmlException.
                File.WriteAllText(c.sFPResultFile, "<Result>");
                // Creating the form without running its constructor means no window is built;
                // SuppressFinalize keeps the finalizer away from the half-built object.
                var u = (frmUpdater)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(frmUpdater));
                GC.SuppressFinalize(u);
                // oConfig is the one field given a value, holding the loaded Config with the
                // result file path.
                typeof(frmUpdater).GetField("oConfig", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(u, c);
                // Seventeen null fields are passed; the call must throw from the malformed file.
                Assert.ThrowsAny<System.Xml.XmlException>(() => u.AddFixpackResult(new string[17], "0"));
                bool free = false;
                // A separate thread is used because a mutex already owned by this thread would be
                // granted to it again. Only another thread's WaitOne shows whether the failed call
                // left ALU_FPRESULT held; if it did, the wait times out after 2 seconds.
                var other = new System.Threading.Thread(() =>
                {
                    using (var mutex = new System.Threading.Mutex(false, "ALU_FPRESULT"))
                        if (free = mutex.WaitOne(2000))
                            mutex.ReleaseMutex();
                });
                other.Start();
                other.Join();
                Assert.True(free);
            }
        }
    }
}
