/*
 * Drives the GlacialList control on a real form with synthetic window messages. NewList builds a
 * list shaped like the updater window's, Send hands a message straight to the control's WndProc by
 * reflection, and Pump runs the message loop until a condition holds or five seconds pass. The
 * tests cover sub-items read past the column count, press-then-click order, embedded check boxes
 * under scrolling and clearing, and items added from a worker thread with cross-thread checks on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GlacialComponents.Controls;
using Xunit;

namespace ALU.Tests
{
    public class GlacialListTests
    {
        /// <summary>A list as frmUpdater.Designer.cs configures glList_S1_Diff: a 20-px header, 20-px rows, 221 px high.</summary>
        static GlacialList NewList(Form form, int columns)
        {
            // A 221-px list with a 20-px header leaves (221 − 20) / 20 = 10 whole rows visible.
            // Columns 0 and 1 are 20 px wide and the rest 100 px.
            var list = new GlacialList { HeaderHeight = 20, ItemHeight = 20, HeaderVisible = true, Selectable = true, Size = new Size(542, 221) };
            var cols = new GLColumn[columns];
            for (int i = 0; i < columns; i++)
                cols[i] = new GLColumn { Width = i < 2 ? 20 : 100, Text = "c" + i };
            list.Columns.AddRange(cols);
            form.Controls.Add(list);
            return list;
        }

        /// <summary>Hands a window message to the control as the message loop would.</summary>
        internal static void Send(Control c, int msg, int wParam, int x, int y)
        {
            // lParam packs y into the high 16 bits and x into the low 16 bits; for example x 60
            // and y 45 give 0x002D003C.
            Message m = Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | (x & 0xffff)));
            // Calling WndProc directly skips the message queue, so the control handles the message
            // before Send returns.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { m });
        }

        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            // The condition is tested first, so Pump returns at once if it already holds;
            // otherwise pending messages are processed every 10 ms.
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void AnItemAddedByItsRecordHasEmptySubItemsForEveryIndexRead()
        {
            using (var form = new Form())
            {
                GlacialList list = NewList(form, 5);
                // A string containing '|' becomes the item text as it is, and is not split into
                // sub-items.
                list.Items.Add("name|1.0|3 MB");
                GLItem item = list.Items[0];
                Assert.Equal("name|1.0|3 MB", item.Text);
                Assert.Equal("", item.SubItems[1].Text);
                // Index 5 lies past the five columns 0–4, yet it yields a usable empty text
                // instead of throwing.
                Assert.Equal("", item.SubItems[5].Text.Replace("x", "y"));
                Assert.Equal(-1, item.SubItems[4].ImageIndex);
                // The Items indexer, unlike SubItems, throws past its end.
                Assert.Throws<ArgumentOutOfRangeException>(() => list.Items[1]);
            }
        }

        [Fact]
        public void AMousePressFocusesTheRowAndReportsItBeforeClick()
        {
            using (var form = new Form { ClientSize = new Size(600, 300) })
            {
                GlacialList list = NewList(form, 4);
                for (int i = 0; i < 3; i++)
                    list.Items.Add("row" + i);
                var events = new List<string>();
                list.SelectedIndexChanged += (s, e) => events.Add("selected " + e.ItemIndex + (list.FocusedItem == list.Items[e.ItemIndex] ? " focused" : ""));
                list.Click += (s, e) => events.Add("click " + ((MouseEventArgs)e).Button);
                form.Show();
                Application.DoEvents();
                // y 45 is 20 for the header plus 20 for row 0 plus 5, so it falls inside row 1; x
                // 60 falls in column 2, which spans 40 to 140.
                Send(list, 0x201, 1, 60, 20 + 20 + 5);   // WM_LBUTTONDOWN on the second row
                Send(list, 0x202, 0, 60, 20 + 20 + 5);   // WM_LBUTTONUP
                // SelectedIndexChanged must fire with the row already focused, before Click, and
                // Click carries the left button.
                Assert.Equal(new[] { "selected 1 focused", "click Left" }, events);
                // y 10 lies in the header, so focus stays on row 1.
                Send(list, 0x201, 1, 60, 10);            // the header selects nothing
                Assert.Same(list.Items[1], list.FocusedItem);
            }
        }

        [Fact]
        public void AnEmbeddedCheckBoxSitsInItsCellAndMovesWithScrolling()
        {
            using (var form = new Form { ClientSize = new Size(600, 300) })
            {
                GlacialList list = NewList(form, 4);
                var boxes = new CheckBox[15];
                for (int i = 0; i < boxes.Length; i++)
                {
                    list.Items.Add("row" + i);
                    list.Items[i].SubItems[1].Control = boxes[i] = new CheckBox { Text = "" };
                }
                form.Show();
                Application.DoEvents();
                Assert.Same(list, boxes[0].Parent);
                // Column 1 starts at x 20 and row 0 at y 20, so the 13×13 box sits 3 px inside its
                // cell.
                Assert.Equal(new Rectangle(23, 23, 13, 13), boxes[0].Bounds);
                Assert.True(boxes[0].Visible);
                Assert.False(boxes[12].Visible);        // rows 10.. are below the visible 10

                // The −120 delta goes in the high word of wParam. One notch scrolls 3 rows, so row
                // 3 takes row 0's place and rows 3–12 are visible.
                Send(list, 0x20A, -120 << 16, 60, 60);  // WM_MOUSEWHEEL one notch down: 3 rows
                Application.DoEvents();
                Assert.False(boxes[0].Visible);
                Assert.Equal(new Rectangle(23, 23, 13, 13), boxes[3].Bounds);
                Assert.True(boxes[12].Visible);

                // Clearing the items must detach the embedded boxes from the list and leave no
                // focused item.
                list.Items.Clear();
                Application.DoEvents();
                Assert.Null(boxes[3].Parent);
                Assert.Null(list.FocusedItem);
            }
        }

        [Fact]
        public void ItemsAddedFromAnotherThreadAppear()
        {
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // The flag is static, so it is turned on for this test and restored in finally. The
            // worker's calls must all finish without an error under it.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (var form = new Form { ClientSize = new Size(600, 300) })
                {
                    GlacialList list = NewList(form, 6);
                    form.Show();
                    Application.DoEvents();
                    Exception error = null;
                    var worker = new Thread(() =>
                    {
                        try
                        {
                            list.Items.Clear();
                            for (int i = 0; i < 12; i++)
                            {
                                list.Items.Add("row" + i);
                                list.Items[i].SubItems[5].ImageIndex = 1;
                            }
                        }
                        catch (Exception e) { error = e; }
                    });
                    worker.Start();
                    worker.Join();
                    // Ui.Field reads the control's private vertical scroll bar.
                    VScrollBar scroll = Ui.Field<VScrollBar>(list, "m_VScroll");
                    // The worker has finished, but its updates may still be waiting in the message
                    // loop, so the loop runs until the scroll bar shows.
                    Pump(() => scroll.Visible);
                    Assert.Null(error);
                    Assert.True(scroll.Visible);
                    // With 12 rows and 10 visible, Maximum must be 11, the last row index.
                    Assert.Equal(11, scroll.Maximum);
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
        }
    }
}
