/*
 * Drives the updater program's Main end to end and checks what its windows do. The cases are the
 * licence prompt on first start, the listed updates after agreeing, the saved auto-check period,
 * the brand's title and banner, and a background start that shows nothing. RunMain invokes the
 * entry point under a locale on an STA thread. A WinForms timer on that same thread hands the open
 * forms to a test's drive callback every 200 ms. Drive records what it sees in captured locals and
 * closes the window when done. Assertions run after the thread ends, and errors from drive or Main
 * are rethrown on the test thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorsaTo;
using SolneRen;
using Xunit;

namespace ALU.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Runs ALU's Main as the program starts, on a thread of its own (a thread's message loop
        /// ends for good with Application.Exit); every 200 ms drive() looks at the open windows
        /// and acts on them. Fails when Main has not ended after a minute.
        /// </summary>
        internal static void RunMain(string[] args, Action<Form[]> drive, string locale = "en_US.UTF-8")
        {
            bool timedOut = false;
            Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                // Mono marshals every thread's BackgroundWorker completions through one control
                // made by the first thread that used WinForms: give that role to this thread.
                var marshal = new Control();
                // CreateControl makes the control's handle on this thread, so work marshalled
                // through it runs in this thread's message loop.
                marshal.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, marshal);
                var timer = new Timer { Interval = 200 };
                // The one-minute limit falls inside the 70-second Join. The timer therefore closes
                // the windows and lets Main return before the outer wait gives up.
                DateTime end = DateTime.Now.AddSeconds(60);
                int windowless = 0;
                timer.Tick += (s, e) =>
                {
                    Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                    // On a test's thread Mono now and then keeps the message loop running after
                    // the main window has closed (in about one run in five): a program with no
                    // window has ended, so end the loop as a closing main window does.
                    windowless = open.Length == 0 ? windowless + 1 : 0;
                    // windowless counts consecutive ticks with no open form and resets on any tick
                    // that has one, so this fires after five empty ticks, about one second.
                    if (windowless == 5)
                    {
                        // MWFThread's Context holds the thread's ApplicationContext. Making a
                        // throwaway form its MainForm and closing that form ends the loop the way
                        // a closing main window does.
                        Type thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
                        object current = thread.GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null, null);
                        var context = (ApplicationContext)thread.GetProperty("Context", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(current, null);
                        var last = new Form { ShowInTaskbar = false };
                        context.MainForm = last;
                        last.Show();
                        last.Close();
                    }
                    // On timeout, the timer stops and the open windows close so Main can return;
                    // timedOut then fails the test after Join.
                    if (DateTime.Now > end)
                    {
                        timedOut = true;
                        timer.Stop();
                        foreach (Form f in open)
                            f.Close();
                        return;
                    }
                    // A failed assertion inside drive stops the timer and closes the windows,
                    // which ends Main. The exception is rethrown after Join wrapped as "the window
                    // failed".
                    try { drive(open); }
                    catch (Exception ex) { error = ex; timer.Stop(); foreach (Form f in open) f.Close(); }
                };
                timer.Start();
                try
                {
                    // Main is the entry point of the assembly holding frmUpdater and is called
                    // through reflection, so its exceptions arrive wrapped in
                    // TargetInvocationException before being kept in error.
                    Ui.WithLocale(locale, () => typeof(frmUpdater).Assembly.EntryPoint.Invoke(null, new object[] { args }));
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Dispose();
            });
            // The apartment state must be set before Start, and WinForms needs STA for its forms.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            // Marking the thread as background lets the test process exit even if this thread is
            // still hung when Join gives up.
            thread.IsBackground = true;
            thread.Start();
            // A Main that hangs fails its test instead of holding up the run.
            timedOut |= !thread.Join(TimeSpan.FromSeconds(70));
            // Join orders the thread's writes to error and timedOut before these reads.
            if (error != null)
                throw new Exception("the window failed", error);
            Assert.False(timedOut, "Main did not end");
        }

        internal static T Of<T>(Form[] open) where T : Form
        {
            return open.OfType<T>().FirstOrDefault();
        }

        /// <summary>The updater window once its check has listed the four demo updates.</summary>
        internal static frmUpdater Listed(Form[] open)
        {
            frmUpdater updater = Of<frmUpdater>(open);
            // Returns null until the list holds exactly four rows, so callers act only once the
            // check has finished listing.
            return updater != null && Ui.Field<GlacialComponents.Controls.GlacialList>(updater, "glList_S1_Diff").Items.Count == 4 ? updater : null;
        }

        [Fact]
        public void TheFirstStartAsksForTheLicenceAndDisagreeEndsIt()
        {
            using (new CoreMachine())
            {
                // sawEula keeps Disagree from being clicked again on later ticks while the licence
                // form closes.
                bool sawEula = false, sawUpdater = false;
                RunMain(new string[0], open =>
                {
                    sawUpdater |= Of<frmUpdater>(open) != null;
                    frmEULA eula = Of<frmEULA>(open);
                    if (eula != null && eula.Visible && !sawEula)
                    {
                        sawEula = true;
                        Ui.Field<Button>(eula, "btn_Disagree").PerformClick();
                    }
                });
                Assert.True(sawEula);
                // Disagreeing must end the program before the updater window ever opens, and it
                // must leave the EULA flag unset.
                Assert.False(sawUpdater);
                Assert.False(LogNRegistry.GetRegistry_EULA());
            }
        }

        [Fact]
        public void AfterAgreeTheWindowChecksAndListsTheUpdates()
        {
            using (var m = new CoreMachine())
            {
                // The service must answer the window's pipe request, and the last line of its log
                // ending in ALU_NP_REQ_1 shows that the request was sent.
                m.StartService();
                string title = null;
                int rows = 0;
                RunMain(new string[0], open =>
                {
                    frmEULA eula = Of<frmEULA>(open);
                    // Agree is clicked on each tick that finds the licence form visible; once it
                    // closes, Listed waits for the four rows.
                    if (eula != null && eula.Visible)
                        Ui.Field<Button>(eula, "btn_Agree").PerformClick();
                    frmUpdater updater = Listed(open);
                    if (updater != null)
                    {
                        title = Ui.Field<Label>(updater, "lab_S1_Title").Text;
                        rows = 4;
                        updater.Close();
                    }
                });
                Assert.True(LogNRegistry.GetRegistry_EULA());
                Assert.Equal(4, rows);
                Assert.Equal("Software/Driver Updates:DX4860 (4 available)", title);
                Assert.EndsWith(" ALU_NP_REQ_1", File.ReadAllText(m.ServiceLog).Trim());
            }
        }

        [Fact]
        public void TheAutoCheckChoiceIsSavedAndChosenAgain()
        {
            using (var m = new CoreMachine())
            {
                // With the EULA flag already set, no licence window appears and the updater opens
                // directly.
                LogNRegistry.SetRegistry_EULA();
                RunMain(new string[0], open =>
                {
                    frmUpdater updater = Listed(open);
                    if (updater != null)
                    {
                        Ui.Field<RadioButton>(updater, "rad_Set_Week").PerformClick();
                        updater.Close();
                    }
                });
                // The click must be saved in the service's ini as a 7-day period, and the second
                // run must read it back and check the week button.
                string ini = File.ReadAllText(Path.Combine(CoreMachine.Data, "_UpdaterService_CFG.ini"));
                Assert.Contains("CheckPeriodInDays=7", ini);
                bool week = false;
                RunMain(new string[0], open =>
                {
                    frmUpdater updater = Listed(open);
                    if (updater != null)
                    {
                        week = Ui.Field<RadioButton>(updater, "rad_Set_Week").Checked;
                        updater.Close();
                    }
                });
                Assert.True(week);
            }
        }

        [Fact]
        public void TheBrandChangesTitleAndBanner()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                CoreMachine.Set(CoreMachine.LiveUpdater, "BrandName", "Gateway");
                string text = null;
                Color banner = Color.Empty;
                RunMain(new string[0], open =>
                {
                    frmUpdater updater = Listed(open);
                    if (updater != null)
                    {
                        text = updater.Text;
                        // The banner image is sampled at one fixed pixel, whose colour must match
                        // the expected grey for this brand.
                        banner = ((Bitmap)Ui.Field<PictureBox>(updater, "picALU").Image).GetPixel(5, 455);
                        updater.Close();
                    }
                });
                Assert.Equal("Gateway Live Update", text);
                Assert.Equal(Color.FromArgb(0x5a, 0x5a, 0x5a).ToArgb(), banner.ToArgb());
            }
        }

        [Fact]
        public void ABackgroundStartChecksFromTheTrayAndEndsWhenNothingIsNew()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // The catalog is replaced with a one-entry document, and the background run must
                // then end on its own with status "0".
                File.WriteAllText(m.Catalog, "<Root><Driver Msg=\"?SN=\" /></Root>");
                bool shown = false;
                RunMain(new[] { "-background" }, open =>
                {
                    frmUpdater updater = Of<frmUpdater>(open);
                    // shown latches true if, on any tick, the updater appears in the taskbar or is
                    // visible and not minimized.
                    if (updater != null)
                        shown |= updater.ShowInTaskbar || (updater.Visible && updater.WindowState != FormWindowState.Minimized);
                });
                Assert.False(shown);
                Assert.Equal("0", CoreMachine.Status());
                Assert.True(File.Exists(Path.Combine(CoreMachine.Data, "ServerInfo_Local.xml_ori.xml")));
            }
        }
    }
}
