/*
 * Handlers for the updater form's hidden-updates list, history list, left-side navigation labels
 * and window messages, plus writers for the history and fix-pack result records. Restoring a
 * hidden update removes it from oConfig.g_lst_HiddenItems, may queue it in alStatus, and then
 * redraws the hidden and main pages. AddHistoryRecord appends to oConfig.g_al_HistoryRecords, logs
 * the entry, writes a fix-pack result for "P" entries and rebuilds the history list. Many handlers
 * branch on oConfig._CurrentStatus; statuses "2" and "3" block closing the window, the second
 * navigation label and queueing a restored item.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Xml;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater
        : System.Windows.Forms.Form
    {
        /// <summary>
        /// A right-button click sets bRight and fakes a left press and release, so this handler
        /// runs again as a left click and then shows the restore menu at the pointer.
        /// </summary>
        private void glList_Hidden_Click(object sender, System.EventArgs e)
        {
            if (((System.Windows.Forms.MouseEventArgs)(e)).Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (((GlacialComponents.Controls.GlacialList)sender).FocusedItem != null)
                {
                    // Sub-item 4 holds the detail text with "^nl;" standing for line breaks; for
                    // example "a^nl;b" becomes two lines.
                    string tmp = ((GlacialComponents.Controls.GlacialList)sender).FocusedItem.SubItems[4].Text;
                    tmp = tmp.Replace("^nl;", "\r\n");
                    this.txt_Hide_Detail.Text = tmp;

                    // Saves the hot item's index before any restore menu appears.
                    this.iIndexSel = ((GlacialComponents.Controls.GlacialList)sender).HotItemIndex;
                    if (bRight)
                    {
                        System.Windows.Forms.MouseEventArgs me = (System.Windows.Forms.MouseEventArgs)e;
                        Point ptTemp = new Point(me.X, me.Y);
                        ContextMenu contextMenu = new ContextMenu();
                        contextMenu.MenuItems.Add(0, new MenuItem(_msg_RestoreHidden, new EventHandler(this.RestoreUpdate_Click)));
                        // Cleared before the menu is shown, so later left clicks only update the
                        // detail text.
                        bRight = false;
                        contextMenu.Show((GlacialComponents.Controls.GlacialList)sender, ptTemp);
                    }
                }
            }
            else
            {
                bRight = true;
                // Synthesizes a left button press and release for the second pass described above.
                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
                mouse_event(MOUSEEVENTF_LEFTUP | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Restores the focused hidden item after the user confirms with OK; Cancel changes
        /// nothing.
        /// </summary>
        protected void RestoreUpdate_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(this, _msg_RestoreHidden, _frm_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK)
            {
                // The item text is the whole record joined with '|', so splitting it rebuilds the
                // field array used for matching.
                string tmpItem = glList_Hidden.FocusedItem.Text;
                glList_S1_Diff.Items.Add(tmpItem);
                string[] oldHide = tmpItem.Split(new char[] { '|' });
                ArrayList newHide = new ArrayList();
                // Keeps every hidden entry whose fields differ from the restored one, so duplicate
                // matching entries are all dropped.
                for (int i = 0; i < oConfig.g_lst_HiddenItems.Count; i++)
                {
                    string[] temp = oConfig.g_lst_HiddenItems[i] as string[];
                    if (Common.SA_Equals(ref oldHide, ref temp) == false)
                    {
                        newHide.Add(temp);
                    }
                }
                oConfig.g_lst_HiddenItems.Clear();
                oConfig.g_lst_HiddenItems = newHide.Clone() as ArrayList;

                //Add to unhide
                if (oConfig._CurrentStatus != "2" && oConfig._CurrentStatus != "3")
                {
                    // A local file path that no longer exists is blanked before the record is
                    // queued.
                    if (oldHide[(int)COL_Index.LocalFile] != "" && System.IO.File.Exists(oldHide[(int)COL_Index.LocalFile]) == false)
                    {
                        oldHide[(int)COL_Index.LocalFile] = "";
                    }
                    alStatus.Add(oldHide);   //show in the to install list
                }
                // The flag is set before the hidden page and main view are redrawn.
                _bAddHidden = true;
                UpdateHiddenPage();
                RefreshMain();
            }
        }

        private void glList_Hidden_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                //Hide detail
                this.txt_Hide_Detail.Text = String.Empty;
            }
        }

        /// <summary>
        /// Shows the same '^nl;'-expanded detail text as a mouse click does; negative indexes are
        /// ignored.
        /// </summary>
        private void glList_Hidden_SelectedIndexChanged(object source, GlacialComponents.Controls.ClickEventArgs e)
        {
            if (e.ItemIndex >= 0)
            {
                string tmp = ((GlacialComponents.Controls.GlacialList)source).FocusedItem.SubItems[4].Text;
                tmp = tmp.Replace("^nl;", "\r\n");
                this.txt_Hide_Detail.Text = tmp;
            }
        }

        private void frmUpdater_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Puts the current time in the title bar and pumps pending messages on every tick.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            this.Text = System.DateTime.Now.ToString();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Appends one result element per call to the shared fix-pack result XML file.
        /// </summary>
        public void AddFixpackResult(string[] _NodeInformation, string _returnCode)
        {
            // The named mutex serializes writers of the result file across processes as well as
            // threads; the finally block releases and closes it even if loading or saving throws.
            Mutex oMutex = new Mutex(false, "ALU_FPRESULT");
            oMutex.WaitOne();
            try
            {
                XmlDocument oDoc = new XmlDocument();
                // With no resolver set, the document does not fetch external resources while
                // loading.
                oDoc.XmlResolver = null;
                XmlTextWriter oXMLWriter;

                try
                {
                    oDoc.Load(oConfig.sFPResultFile);
                }
                catch (FileNotFoundException)
                {
                    // When the file is missing, it is created with an empty Result root and loaded
                    // again.
                    oXMLWriter = new XmlTextWriter(oConfig.sFPResultFile, System.Text.Encoding.UTF8);
                    oXMLWriter.Formatting = System.Xml.Formatting.Indented;
                    oXMLWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    oXMLWriter.WriteStartElement("Result");
                    oXMLWriter.Close();
                    oDoc.Load(oConfig.sFPResultFile);
                }

                XmlNode root = oDoc.DocumentElement;

                XmlElement oParentNode = oDoc.CreateElement("AlririoLiveUpdate");
                oParentNode.SetAttribute("SN", oConfig.sSerialNo);
                oParentNode.SetAttribute("SIID", oConfig.sSIID);

                // Index 2 of the record supplies the URL attribute, and the Switch field supplies
                // STATUS.
                XmlElement oNode = oDoc.CreateElement("Node");
                oNode.SetAttribute("GUID", _NodeInformation[(int)COL_Index.GUID]);
                oNode.SetAttribute("URL", _NodeInformation[2]);
                oNode.SetAttribute("STATUS", _NodeInformation[(int)COL_Index.Switch]);

                // An empty return code leaves the Node element with no text.
                if (_returnCode != String.Empty)
                {
                    XmlText oTXT = oDoc.CreateTextNode(_returnCode);
                    oNode.AppendChild(oTXT);
                }

                oParentNode.AppendChild(oNode);
                root.AppendChild(oParentNode);
                oDoc.Save(oConfig.sFPResultFile);
            }
            finally
            {
                oMutex.ReleaseMutex();
                oMutex.Close();
            }
        }

        /// <summary>
        /// Records an install operation in memory, in the log and, for "P" entries, in the fix-pack
        /// result file, then redraws the history page.
        /// </summary>
        public void AddHistoryRecord(string[] _NodeInformation, bool _bResinstallable, int _returnCode)
        {
            string strComm = String.Join("|", _NodeInformation);

            //Add to g_al_HistoryRecords
            HistoryRec aRec = new HistoryRec();

            // The record keeps a clone, so later changes to the caller's array do not reach the
            // history entry.
            aRec.m_saNodeInfo = _NodeInformation.Clone() as string[];
            // The short date goes to the list column; the detailed timestamp goes to the log line.
            // The "/" in these formats is the current culture's date separator.
            aRec.m_szOpDate = DateTime.Now.ToString("MM/dd/yyyy");
            aRec.m_szOpDateDetail = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
            aRec.m_szLocalFilePath = _NodeInformation[(int)COL_Index.LocalFile];

            if (_bResinstallable)
                aRec.m_szReInstallable = "Y";
            else
                aRec.m_szReInstallable = "N";

            oConfig.g_al_HistoryRecords.Add(aRec);

            string str = string.Empty;
            // The log line is the '|'-joined record, then the timestamp and the Y/N reinstall
            // flag, separated by commas.
            LogNRegistry.Log2File(str, strComm + "," + aRec.m_szOpDateDetail + "," + aRec.m_szReInstallable, "AddHistoryRecord");
            _bHasUpdate = true;
            if (_NodeInformation[(int)COL_Index.Dependency] == "P")
            {
                // The integer return code is written as text, for example 0 becomes "0".
                AddFixpackResult(_NodeInformation, _returnCode.ToString());
            }
            UpdateHistoryPage();
        }

        /// <summary>
        /// Rebuilds the history list from scratch, so list item i always matches record i.
        /// </summary>
        public void UpdateHistoryPage()
        {
            glList_History.Items.Clear();

            for (int i = 0; i < oConfig.g_al_HistoryRecords.Count; i++)
            {
                HistoryRec aRec = oConfig.g_al_HistoryRecords[i] as HistoryRec;
                string[] data = aRec.m_saNodeInfo;
                glList_History.Items.Add(String.Join("|", data));

                // A "Y" in field 4 puts an image, offset by m_nDpiShift, on the first column.
                if (data[4] == "Y")
                    glList_History.Items[i].SubItems[0].ImageIndex = m_nDpiShift;

                glList_History.Items[i].SubItems[(int)COL_Index_Static.Name].Text = data[(int)COL_Index.Name];
                glList_History.Items[i].SubItems[(int)COL_Index_Static.Version].Text = data[(int)COL_Index.Version];
                glList_History.Items[i].SubItems[(int)COL_Index_Static.Dt].Text = aRec.m_szOpDate;
                glList_History.Items[i].SubItems[(int)COL_Index_Static.Size].Text = data[(int)COL_Index.Size];
                glList_History.Items[i].SubItems[4].Text = data[9];

                // Status image indexes before the m_nDpiShift offset: 6 for a switched-on "D"
                // category entry, 4 for other switched-on entries, and 5 otherwise.
                if (data[(int)COL_Index.Switch] == "Y")
                {
                    if (data[(int)COL_Index.Category] == "D")
                        glList_History.Items[i].SubItems[5].ImageIndex = 6 + m_nDpiShift;
                    else
                        glList_History.Items[i].SubItems[5].ImageIndex = 4 + m_nDpiShift;
                }
                else
                {
                    glList_History.Items[i].SubItems[5].ImageIndex = 5 + m_nDpiShift;
                }
            }
        }

        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            #region Trap those personal keys messages and not send them to default wndproc

            switch (m.Msg)
            {
                // Message 0x0010 is dropped without reaching the base procedure while status is
                // "2" or "3".
                case 0x0010:
                    if (oConfig._CurrentStatus == "2" || oConfig._CurrentStatus == "3")
                        return;
                    break;

                // Custom message 0x5010 restores the window from the tray. It stops the tray icon
                // timer, hides the icon, shows the window normal and focused, and greys the system
                // Close item during status "2" or "3".
                case 0x5010:
                    this.Show();
                    this.ShowInTaskbar = true;
                    this.timer_TrayIcon.Stop();
                    this.m_notifyicon.Visible = false;
                    this.Show();
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.Activate();
                    this.Focus();
                    if (oConfig._CurrentStatus == "2" || oConfig._CurrentStatus == "3")
                        EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED);
                    break;

                default:
                    break;
            }
            #endregion  msg

            // All other messages, and the handled ones above, still go to the default procedure.
            base.WndProc(ref m);
        }

        private void labelFn1_Click(object sender, System.EventArgs e)
        {
            this.iSelFunc = 1;
            // Chooses the tab from status: "0"→1, "1"→2, "2"→3, "3"→5, "4"→6, "7"→1 and anything
            // else→0.
            if (oConfig._CurrentStatus == "0")
                tabCoALU.SelectedIndex = 1;
            else if (oConfig._CurrentStatus == "1")
                tabCoALU.SelectedIndex = 2;
            else if (oConfig._CurrentStatus == "2")
                tabCoALU.SelectedIndex = 3;
            else if (oConfig._CurrentStatus == "3")
                tabCoALU.SelectedIndex = 5;
            else if (oConfig._CurrentStatus == "4")
                tabCoALU.SelectedIndex = 6;
            else
            {
                if (oConfig._CurrentStatus == "7")
                {
                    tabCoALU.SelectedIndex = 1;
                }
                else
                {
                    tabCoALU.SelectedIndex = 0;
                }
            }
            // Redraws the left-side images for the selection just stored in iSelFunc.
            ShowLeftPic();
        }

        private void labelFn2_Click(object sender, System.EventArgs e)
        {
            // Ignored while status is "2" or "3"; neither the tab nor the selection changes.
            if (oConfig._CurrentStatus == "2" || oConfig._CurrentStatus == "3")
            {
                return;
            }
            
            this.tabCoALU.SelectedIndex = 4;
            this.iSelFunc = 2;
            ShowLeftPic();
        }

        private void labelFn3_Click(object sender, System.EventArgs e)
        {
            this.tabCoALU.SelectedIndex = 0;
            // Selects the radio button for the auto-update interval: "30" month, "7" week, "1"
            // day, any other value the "Not" option.
            if (oConfig.sAutoUpdate == "30")
            {
                rad_Set_Month.Checked = true;
            }
            else if (oConfig.sAutoUpdate == "7")
            {
                rad_Set_Week.Checked = true;
            }
            else if (oConfig.sAutoUpdate == "1")
            {
                rad_set_Day.Checked = true;
            }
            else
            {
                rab_set_Not.Checked = true;
            }
            this.lbl_Line.BackColor = System.Drawing.Color.FromArgb(191, 205, 219);

            this.iSelFunc = 3;
            ShowLeftPic();
        }

        private void labelFn4_Click(object sender, System.EventArgs e)
        {
            this.tabCoALU.SelectedIndex = 7;
            // The hidden list is rebuilt each time this tab is opened.
            UpdateHiddenPage();
            this.iSelFunc = 4;
            ShowLeftPic();
        }

        private void labelFn5_Click(object sender, System.EventArgs e)
        {
            this.tabCoALU.SelectedIndex = 8;
            this.iSelFunc = 5;
            ShowLeftPic();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Chooses the background image for the GATEWAY brand or the default brand, then builds the
        /// form's controls.
        /// </summary>
        private void InitComponentBr(BrandName br)
        {
            if (br == BrandName.GATEWAY)
                this.picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_GTW;
            else
                this.picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG;
            InitializeComponent();
        }

        #endregion

    }
}
