/*
 * Helpers that act on the updater as a user would: clicking list rows, opening a row's context
 * menu, choosing menu items, answering message boxes and writing a history file. Most actions are
 * queued with BeginInvoke, so they run on the message loop after the current callback returns. The
 * tests cover hiding and restoring an update, which persists in ALU_Hidden.xml across two RunMain
 * calls, and opening a history record's detail to reinstall it or find Reinstall disabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GlacialComponents.Controls;
using NorsaTo;
using SolneRen;
using Xunit;
using static ALU.Tests.WindowTests;

namespace ALU.Tests
{
    /// <summary>The hidden updates page and the history page, driven as a user drives them.</summary>
    public class PagesTests
    {
        /// <summary>A press and release of the left button on a row, as the message loop hands them on.</summary>
        internal static void ClickRow(GlacialList list, int row)
        {
            // y targets 5 pixels into the row below the header. For example, with a 20-pixel
            // header and 16-pixel rows, row 2 gives 20 + 32 + 5 = 57, clicked at x = 60.
            int y = (list.HeaderVisible ? list.HeaderHeight : 0) + row * list.ItemHeight + 5;
            // A wParam of 1 is MK_LBUTTON, the left button held during the press; the release
            // carries 0.
            GlacialListTests.Send(list, 0x201, 1, 60, y);   // WM_LBUTTONDOWN
            GlacialListTests.Send(list, 0x202, 0, 60, y);   // WM_LBUTTONUP
        }

        /// <summary>Chooses a context menu item later, from the message loop, as the menu would.</summary>
        internal static void Choose(frmUpdater updater, string handler)
        {
            // The handler is found by name as a private instance method and called with a null
            // sender. BeginInvoke defers it to the loop so that it runs after the callback
            // returns.
            updater.BeginInvoke(new Action(() => typeof(frmUpdater).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(updater, new object[] { null, EventArgs.Empty })));
        }

        /// <summary>
        /// A right click on a row: the right button only sets bRight and has mouse_event click the
        /// left one, which opens the row's menu; here the list gets that left click from the loop.
        /// </summary>
        static void RightClickRow(frmUpdater updater, GlacialList list, int row)
        {
            // bRight must be set before the queued click so that the list treats the click as the
            // right-button case and opens the menu.
            typeof(frmUpdater).GetField("bRight", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, true);
            updater.BeginInvoke(new Action(() => ClickRow(list, row)));
        }

        /// <summary>The context menu open over the window, if any (Mono's menu tracker on the form).</summary>
        static Menu OpenMenu(Form form)
        {
            // ActiveTracker is a non-public Mono property that is null when no menu is open;
            // otherwise its TopMenu field holds the open menu.
            object tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form, null);
            return tracker == null ? null : (Menu)tracker.GetType().GetField("TopMenu", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(tracker);
        }

        /// <summary>Chooses an item of the open menu later, from the loop, as a click on it does.</summary>
        static void ChooseItem(Form form, Menu menu, int item)
        {
            object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu, null);
            // ExecFocusedItem runs on the loop with the menu and the chosen item, as a click on
            // the item does.
            form.BeginInvoke(new Action(() => tracker.GetType().GetMethod("ExecFocusedItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, new object[] { menu, menu.MenuItems[item] })));
        }

        /// <summary>Answers an open message box with OK.</summary>
        static bool AnswerOk(Form[] open)
        {
            return Answer(open, DialogResult.OK);
        }

        /// <summary>Answers an open message box.</summary>
        internal static bool Answer(Form[] open, DialogResult answer)
        {
            // Only a visible message box counts. Returning false lets callers keep their step
            // until a box shows up.
            Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            if (box == null)
                return false;
            // Setting DialogResult closes the modal box with that answer.
            box.DialogResult = answer;
            return true;
        }

        internal static GlacialList List(frmUpdater updater, string name)
        {
            return Ui.Field<GlacialList>(updater, name);
        }

        /// <summary>A package of the demo server in the download folder under a name, and a history of one record of it.</summary>
        static void HistoryOf(CoreMachine m, string package, string name, string reinstallable, Func<string, string[]> record)
        {
            // The package is copied from the demo server's GDFiles into the download folder under
            // the given name, which may differ from the package's own.
            string local = Path.Combine(CoreMachine.Data, "Download", name);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.Copy(Path.Combine(m.Content, "GDFiles", package), local);
            // Writes a history with a single Record whose fields are the callback's array joined
            // by '|' and whose LocalPath is the copied file.
            File.WriteAllText(Path.Combine(CoreMachine.Data, "ALU_History.xml"), "<ALU_History><Record OpDate=\"12/01/2026\" OpDateDetail=\"12/01/2026 10:20:30\" Reinstallable=\"" + reinstallable + "\" Hide=\"\" LocalPath=\"" + local + "\">"
                + string.Join("|", record(local)) + "</Record></ALU_History>");
        }

        /// <summary>
        /// Opens the detail of the history's first row as a user does, a step a tick: a right click
        /// on the row once the window has listed the updates, then the menu's first item. True for a
        /// tick that took a step.
        /// </summary>
        static bool OpeningFirstHistoryDetail(Form[] open, ref int step)
        {
            frmUpdater u = Of<frmUpdater>(open);
            // Step 0 waits for the listed window and right-clicks history row 0.
            if (step == 0 && Listed(open) != null)
            {
                RightClickRow(u, List(u, "glList_History"), 0);
                step = 1;
                return true;
            }
            // The menu is looked up on every tick; step 1 fires once it is open.
            Menu menu = u == null ? null : OpenMenu(u);
            if (step == 1 && menu != null)
            {
                ChooseItem(u, menu, 0);   // the detail
                step = 2;
                return true;
            }
            // False hands the tick to the caller's own steps, which start at step 2.
            return false;
        }

        [Fact]
        public void AHiddenUpdateLeavesTheListStaysHiddenAndCanBeRestored()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                int step = 0;
                string left = null, title = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Of<frmUpdater>(open);
                    Menu menu = u == null ? null : OpenMenu(u);
                    if (step == 0 && Listed(open) != null)
                    {
                        // Row 2 is the manual.
                        RightClickRow(u, List(u, "glList_S1_Diff"), 2);   // the manual
                        step = 1;
                    }
                    else if (step == 1 && menu != null)
                    {
                        ChooseItem(u, menu, 0);   // Hide update?
                        step = 2;
                    }
                    else if (step == 2 && AnswerOk(open))
                        step = 3;
                    else if (step == 3 && List(u, "glList_S1_Diff").Items.Count == 3)
                    {
                        // The menu must have closed by the time the list has shrunk.
                        Assert.Null(menu);
                        Assert.Equal("Manual_1.1.zip", List(u, "glList_Hidden").Items[0].Text.Split('|')[2]);
                        title = Ui.Field<Label>(u, "lab_S1_Title").Text;
                        left = Ui.Field<Label>(u, "labelFn4").Text;
                        u.Close();
                    }
                });
                Assert.Equal("Software/Driver Updates:DX4860 (3 available)", title);
                Assert.Equal("Hidden updates (1)", left.Trim());
                Assert.Contains("Manual_1.1.zip", File.ReadAllText(Path.Combine(CoreMachine.Data, "ALU_Hidden.xml")));

                // The second run reuses the same CoreMachine, so ALU_Hidden.xml from the first run
                // is still there.
                step = 0;
                int before = 0, after = 0;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Of<frmUpdater>(open);
                    Menu menu = u == null ? null : OpenMenu(u);
                    // Waits for the title to mention "available", then notes the row count before
                    // the restore.
                    if (step == 0 && u != null && Ui.Field<Label>(u, "lab_S1_Title").Text.Contains("available"))
                    {
                        before = List(u, "glList_S1_Diff").Items.Count;
                        RightClickRow(u, List(u, "glList_Hidden"), 0);
                        step = 1;
                    }
                    else if (step == 1 && menu != null)
                    {
                        ChooseItem(u, menu, 0);   // Restore
                        step = 2;
                    }
                    else if (step == 2 && AnswerOk(open))
                        step = 3;
                    else if (step == 3 && List(u, "glList_Hidden").Items.Count == 0)
                    {
                        Assert.Null(menu);
                        after = List(u, "glList_S1_Diff").Items.Count;
                        u.Close();
                    }
                });
                // Three rows before the restore and four after show that the manual came back.
                Assert.Equal(3, before);
                Assert.Equal(4, after);
            }
        }

        [Fact]
        public void TheHistoryDetailShowsTheRecordAndReinstallStartsTheSteps()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                string[] record = null;
                // The record has 17 fields; field 3 is the package's real length, and the array is
                // kept to compare with the queued status line later.
                HistoryOf(m, "DemoTool_2.1.zip", "DemoTool_2.1.zip", "Y", package => record = new[] { "A", "2.1", "DemoTool_2.1.zip", new FileInfo(package).Length.ToString(), "N", "", "Demo Tool", "setup.exe -s", "1",
                    "Demo Tool 2.1 fixes the start-up check.", "root", package, "Y", "{6F1C2A3B-4D5E-4F60-8172-93A4B5C6D7E8}", "N", "1", "" });
                int step = 0;
                string[] detail = null;
                string description = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Of<frmUpdater>(open);
                    frmHistoryDetail d = Of<frmHistoryDetail>(open);
                    // The shared helper takes steps 0 and 1; this callback carries on from step 2.
                    if (OpeningFirstHistoryDetail(open, ref step))
                        return;
                    if (step == 2 && d != null && d.Visible)
                    {
                        // The description is read from the updater's own text box, not from the
                        // detail form.
                        description = Ui.Field<TextBox>(u, "txt_history_Description").Text;
                        detail = new[] { "label_DisplayName", "label_Version", "label_Date", "label_Status", "label_Type" }.Select(n => Ui.Field<Label>(d, n).Text).ToArray();
                        Ui.Field<Button>(d, "button_Reinstall").PerformClick();
                        step = 3;
                    }
                    else if (step == 3 && u != null && CoreMachine.Status() == "4")
                    {
                        Assert.Null(OpenMenu(u));
                        u.Close();
                    }
                });
                Assert.Equal("Demo Tool 2.1 fixes the start-up check.", description);
                Assert.Equal(new[] { "Demo Tool", "2.1", "Installation Date : 12/01/2026 10:20:30" }, detail.Take(3));
                Assert.Contains("Installation Status : ", detail[3]);
                Assert.Equal("Update Type : Application", detail[4]);
                string[] queued = File.ReadAllLines(Path.Combine(CoreMachine.Data, "Info", "ALU_Status_1.txt"))[0].Split('|');
                // The queued line must match the record's first 14 fields, and field 14 must be
                // empty.
                Assert.Equal(record.Take(14), queued.Take(14));
                Assert.Equal("", queued[14]);
            }
        }

        [Fact]
        public void AHistoryRecordThatIsNotReinstallableCannotBeReinstalledFromItsDetail()
        {
            using (var m = new CoreMachine())
            {
                LogNRegistry.SetRegistry_EULA();
                // The record is marked Reinstallable="N"; the manual is stored under an older file
                // name.
                HistoryOf(m, "Manual_1.1.zip", "Manual_1.0.zip", "N", manual => new[] { "M", "1.0", "Manual_1.0.zip", "155", "N", "", "DX4860 User Manual", "-", "0", "The user manual, edition 1.0.", "root", manual, "Y", "", "N", "0", "" });
                int step = 0;
                bool? reinstall = null;
                RunMain(new string[0], open =>
                {
                    frmUpdater u = Of<frmUpdater>(open);
                    frmHistoryDetail d = Of<frmHistoryDetail>(open);
                    if (OpeningFirstHistoryDetail(open, ref step))
                        return;
                    if (step == 2 && d != null && d.Visible)
                    {
                        // Only the button's enabled state is read; the detail form is closed
                        // without acting.
                        reinstall = Ui.Field<Button>(d, "button_Reinstall").Enabled;
                        d.Close();
                        step = 3;
                    }
                    else if (step == 3 && d == null)
                        u.Close();
                });
                Assert.False(reinstall);
            }
        }
    }
}
