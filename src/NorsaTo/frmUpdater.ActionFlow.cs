/*
 * Runs the updater window through its numbered states. ActionFlow reads oConfig._CurrentStatus and
 * hands off to one StatusN method. Most states select a tab page, read the record file named
 * STATUS_STR plus _PreStatus plus ".txt" from oConfig.sStatusDir, fill that page's list and set
 * the tray balloon text. Each line of that file splits on '|' (or CSYMBOL_SPLIT) into fields read
 * by position: 0 category, 3 size, 4, 11, 12 result and 14 "D". alStatus is rebuilt by each state
 * in file order, so list row i and alStatus[i] describe the same item. Several states change the
 * status and call ActionFlow again, so one state can run straight into another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.IO;
using System.Resources;
using System.ComponentModel;
using Microsoft.Win32;
using System.Diagnostics;
using System.Management;
using AppModule;
using AppModule.NamedPipes;
using AppModule.InterProcessComm;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater : System.Windows.Forms.Form
    {

        /// <summary>
        /// Picks the background image and then lays out the five left-panel labels. The image
        /// depends on the 120 DPI flag, then the short-height flag, then the first UI-variant flag
        /// that is set, checked in the order Gtw, Pb, Em, Fou, with a default image when none is
        /// set. The label matching iSelFunc gets the oF_S font and a "● " prefix. The other labels
        /// get oF and three spaces, so their text stays roughly aligned with the marked one.
        /// </summary>
        private void ShowLeftPic()
        {
            // Only this branch recomputes oP1..oP5, spacing them 33 base units apart. Otherwise
            // the labels keep whatever points the fields already hold. With m_dDpiFactor 1.25 the
            // second label goes to (25, 66): 20*1.25 is 25, and 53*1.25 is 66.25, which the int
            // cast cuts to 66.
            if (m_b120DPI)
            {
                oP1 = new System.Drawing.Point((int)(20 * m_dDpiFactor), (int)(20 * m_dDpiFactor));
                oP2 = new System.Drawing.Point((int)(20 * m_dDpiFactor), (int)(53 * m_dDpiFactor));
                oP3 = new System.Drawing.Point((int)(20 * m_dDpiFactor), (int)(86 * m_dDpiFactor));
                oP4 = new System.Drawing.Point((int)(20 * m_dDpiFactor), (int)(119 * m_dDpiFactor));
                oP5 = new System.Drawing.Point((int)(20 * m_dDpiFactor), (int)(152 * m_dDpiFactor));

                // The short images are assigned without changing SizeMode, so whatever mode the
                // PictureBox already has still applies to them.
                if (m_bHeight600Short)
                {
                    if (m_bGtwUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_GTW_120_short;
                    else if (m_bPbUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_PB_120_short;
                    else if (m_bEmUi)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_EMAC_120_short;
                    else if (m_bFouUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_Founder_120_short;
                    else
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_120_short;
                }
                else
                {
                    // Only the tall 120 DPI images are stretched. Nothing here resets SizeMode, so
                    // after one pass through this branch the PictureBox stays in StretchImage for
                    // later calls.
                    picALU.SizeMode = PictureBoxSizeMode.StretchImage;
                    if (m_bGtwUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_GTW_120;
                    else if (m_bPbUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_PB_120;
                    else if (m_bEmUi)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_EMAC_120;
                    else if (m_bFouUI)
                        picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_Founder_120;
                    else
                        picALU.Image = NorsaTo.Properties.Resources.Alririo_BG_120;
                }
            }
            else
            {
                if (m_bGtwUI)
                    picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_GTW;
                else if (m_bPbUI)
                    picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_PB;
                else if (m_bEmUi)
                    picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_EMAC;
                else if (m_bFouUI)
                    picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG_Founder;
                else
                    picALU.Image = NorsaTo.Properties.Resources.LiveUpdate_BG;
            }

            // Invalidate makes the PictureBox repaint with the image just assigned.
            picALU.Invalidate();
            Graphics g = Graphics.FromImage(picALU.Image);
            g.Dispose();

            // The fourth label is rebuilt from _frm_Func4_Ori on each call, so repeated calls do
            // not stack suffixes. For example, Sum_Hidden 3 gives the original text plus " (3)".
            string s_Sum_Hidden_Space = " (" + oConfig.Sum_Hidden.ToString() + ")";
            // Because of this, the fourth label always shows the current hidden count, even when
            // another label is selected.
            _frm_Func4 = _frm_Func4_Ori + s_Sum_Hidden_Space;
            labelFn1.Location = oP1;
            labelFn2.Location = oP2;
            labelFn3.Location = oP3;
            labelFn4.Location = oP4;
            labelFn5.Location = oP5;

            // Only one of these branches runs. Each branch writes all five labels, so no label
            // keeps a font or prefix from the previous selection.
            if (iSelFunc == 1)
            {
                labelFn1.Font = oF_S;
                labelFn1.Text = ("● " + _leftpanel_Func1);

                labelFn2.Font = oF;
                labelFn2.Text = ("   " + _frm_Func2);

                labelFn3.Font = oF;
                labelFn3.Text = ("   " + _frm_Func3);

                labelFn4.Font = oF;
                labelFn4.Text = ("   " + _frm_Func4);

                labelFn5.Font = oF;
                labelFn5.Text = ("   " + _frm_Func5);
            }
            else if (iSelFunc == 2)
            {
                labelFn1.Font = oF;
                labelFn1.Text = ("   " + _leftpanel_Func1);

                labelFn2.Font = oF_S;
                labelFn2.Text = ("● " + _frm_Func2);

                labelFn3.Font = oF;
                labelFn3.Text = ("   " + _frm_Func3);

                labelFn4.Font = oF;
                labelFn4.Text = ("   " + _frm_Func4);

                labelFn5.Font = oF;
                labelFn5.Text = ("   " + _frm_Func5);
            }
            else if (iSelFunc == 3)
            {
                labelFn1.Font = oF;
                labelFn1.Text = ("   " + _leftpanel_Func1);

                labelFn2.Font = oF;
                labelFn2.Text = ("   " + _frm_Func2);

                labelFn3.Font = oF_S;
                labelFn3.Text = ("● " + _frm_Func3);

                labelFn4.Font = oF;
                labelFn4.Text = ("   " + _frm_Func4);

                labelFn5.Font = oF;
                labelFn5.Text = ("   " + _frm_Func5);
            }
            else if (iSelFunc == 4)
            {
                labelFn1.Font = oF;
                labelFn1.Text = ("   " + _leftpanel_Func1);

                labelFn2.Font = oF;
                labelFn2.Text = ("   " + _frm_Func2);

                labelFn3.Font = oF;
                labelFn3.Text = ("   " + _frm_Func3);

                labelFn4.Font = oF_S;
                labelFn4.Text = ("● " + _frm_Func4);

                labelFn5.Font = oF;
                labelFn5.Text = ("   " + _frm_Func5);
            }
            else if (iSelFunc == 5)
            {
                labelFn1.Font = oF;
                labelFn1.Text = ("   " + _leftpanel_Func1);

                labelFn2.Font = oF;
                labelFn2.Text = ("   " + _frm_Func2);

                labelFn3.Font = oF;
                labelFn3.Text = ("   " + _frm_Func3);

                labelFn4.Font = oF;
                labelFn4.Text = ("   " + _frm_Func4);

                labelFn5.Font = oF_S;
                labelFn5.Text = ("● " + _frm_Func5);
            }
            else
            {
                // Any iSelFunc outside 1..5 (for example 0) falls here and marks the first label,
                // the same as iSelFunc 1.
                labelFn1.Font = oF_S;
                labelFn1.Text = ("● " + _leftpanel_Func1);

                labelFn2.Font = oF;
                labelFn2.Text = ("   " + _frm_Func2);

                labelFn3.Font = oF;
                labelFn3.Text = ("   " + _frm_Func3);

                labelFn4.Font = oF;
                labelFn4.Text = ("   " + _frm_Func4);

                labelFn5.Font = oF;
                labelFn5.Text = ("   " + _frm_Func5);
            }
        }

        /// <summary>
        /// Logs the status, then runs the handler for it. Any value without a case, such as "6",
        /// ends in Status5, which writes status "5". Handlers may call SetStatus and ActionFlow
        /// again, so one call can pass through several states.
        /// </summary>
        private void ActionFlow()
        {
            LogNRegistry.Log2File("", "ActionFlow(" + oConfig._CurrentStatus + ")", "ActionFlow");

            switch (oConfig._CurrentStatus)
            {
                case "0":   //Check for updates...
                    Status0();   //is the current step
                    break;
                case "1":   //who use diff file
                    Status1_V1();
                    break;
                case "2": //Step 1: after click blue button to go on.
                    Status2();
                    break;
                case "3":   //Install already download packages.
                    Status3();  //Need pending or reboot status or not, and then install right now.
                    break;
                case "4":   //Finish
                    Status4();
                    break;
                case "5": //Quit
                    Status5();
                    break;
                case "7":   //Enter Password
                    Status7();
                    break;
                case "8":   //Enter Password - Failed to Unlock to HDD password
                    Status8();
                    break;
                case "9":   //Exit because BIOS need admin's password to pass BIOS setup.
                    Status9();
                    break;
                default:
                    Status5();
                    break;
            }
        }

        /// <summary>
        /// Starts the update check. It sends one request over the local named pipe and enables the
        /// close button. It then shows tab 1, empties alStatus, deletes the old record file for the
        /// current status and hands the work to bw_DoWork on a new BackgroundWorker.
        /// bw_RunWorkerCompleted runs when that work ends.
        /// </summary>
        private void Status0()
        {
            AppModule.InterProcessComm.IInterProcessConnection ipc = null;
            string ServerResponse;
            try
            {
                // "." names the local machine, so the request goes to a pipe server on this
                // computer.
                ipc = new ClientPipeConnection("ALUServicePipe", ".");
                ipc.Connect();
                ServerResponse = "ALU_NP_REQ_1";
                ipc.Write(ServerResponse);
                // One request and one reply. The reply is only read before Close and nothing here
                // looks at its content.
                ServerResponse = ipc.Read();
                ipc.Close();
            }
            catch (Exception ex)
            {
                // A pipe failure is only logged. The check below still starts, so the state does
                // not depend on the service answering.
                LogNRegistry.Log2File("", "Failed to connect to NPServer", "Status9()");
                ipc.Dispose();
            }

            // Enable close button.
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED);

            sNotifyText = _lab_S1_Title;

            tabCoALU.SelectedIndex = 1;

            alStatus = new ArrayList();

            // This name uses _CurrentStatus, while the readers in other states use _PreStatus.
            // Deleting this file keeps an old result from being read before the new check writes
            // it.
            string WantDelOldFile = oConfig.STATUS_STR + oConfig._CurrentStatus + ".txt";
            if (File.Exists(Path.Combine(oConfig.sStatusDir, WantDelOldFile)))
            {
                File.Delete(Path.Combine(oConfig.sStatusDir, WantDelOldFile));
            }

            // A new worker is made on each entry, with both handlers attached before
            // RunWorkerAsync. WorkerSupportsCancellation lets CancelAsync be used on it.
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Builds the results list with one checkbox per update. It disables Install when the
        /// record file is missing or empty, or when its only row has category "B". The tri-state
        /// master checkbox reflects the mix: rows with category "B" start unchecked and all others
        /// start checked. Field 8 "1" forces a row checked and locks it.
        /// </summary>
        private void Status1()
        {
            tabCoALU.SelectedIndex = 2;

            // The list is cleared first because Items[i] below relies on the new item's index
            // being equal to the line index i.
            glList_S1_Diff.Items.Clear();
            txt_S1_Detail.Text = string.Empty;

            bool HasBios = false;
            string sFilePathName = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._PreStatus);
            if (File.Exists(Path.Combine(oConfig.sStatusDir, sFilePathName)) == false)
            {
                sNotifyText = _bal_Noupdates;

                btn_S1_Install.Enabled = false;
                aluChk_S1_All.Visible = false;
            }
            else
            {
                sNotifyText = _bal_Newupdates;

                string[] sLine = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sFilePathName), Encoding.UTF8);
                alStatus = new ArrayList();
                if (sLine.Length > 0)
                {
                    bool _bShowPendingPic = false;
                    string record = string.Empty;
                    string[] sItem = null;
                    for (int i = 0; i < sLine.Length; i++)
                    {
                        record = sLine[i];
                        sItem = record.Split(oConfig.CSYMBOL_SPLIT);
                        // Contains compares the arrays by reference, and Split always returns a
                        // new array. So every line is added and alStatus stays index-aligned with
                        // the list.
                        if (!alStatus.Contains(sItem))
                        {
                            alStatus.Add(sItem);
                        }

                        #region add detail item into listview to display.
                        glList_S1_Diff.Items.Add(record);
                        // Field 4 "Y" puts the first image (offset 0 plus m_nDpiShift) in column 0
                        // and shows the pending-reboot note under the list.
                        if (sItem[4] == "Y")
                        {
                            glList_S1_Diff.Items[i].SubItems[0].ImageIndex = m_nDpiShift;
                            _bShowPendingPic = true;
                        }

                        CheckBox chk = new CheckBox();
                        chk.TabIndex = 0;
                        chk.Text = string.Empty;

                        // A category "B" row starts unchecked and sets HasBios, which later
                        // controls the Install button and the master checkbox.
                        if (sItem[0] == "B")
                        {//uncheck
                            chk.Checked = false;
                            HasBios = true;
                        }
                        else
                        {//check all other items
                            chk.Checked = true;
                        }
                        chk.Click += new EventHandler(_CheckBox_Click);

                        glList_S1_Diff.Items[i].SubItems[1].Control = (Control)chk;

                        // This runs after the category check. So field 8 "1" forces even a "B" row
                        // checked, and disables its box so the user cannot clear it.
                        if (sItem[8] == "1")
                        {
                            chk.Checked = true;
                            chk.Enabled = false;
                        }

                        glList_S1_Diff.Items[i].SubItems[2].Text = sItem[6];
                        glList_S1_Diff.Items[i].SubItems[3].Text = sItem[1];
                        // Column 4 shows the size from field 3 as formatted by DisplayBytes.
                        // Column 7 keeps the raw category for later lookups.
                        glList_S1_Diff.Items[i].SubItems[4].Text = Common.DisplayBytes(sItem[3]);
                        glList_S1_Diff.Items[i].SubItems[6].Text = sItem[9];
                        glList_S1_Diff.Items[i].SubItems[7].Text = sItem[0];
                        // Any non-empty field 11 adds the icon at offset 2 in column 5. Its
                        // content is not read here.
                        if (sItem[11] != string.Empty)
                        {
                            glList_S1_Diff.Items[i].SubItems[5].ImageIndex = 2 + m_nDpiShift;
                        }

                        #endregion

                        sItem = null;
                    }


                    if (_bShowPendingPic)
                    {
                        pic_S1_reboot.Visible = true;
                        lab_S1_reboot.Visible = true;
                    }
                    else
                    {
                        pic_S1_reboot.Visible = false;
                        lab_S1_reboot.Visible = false;
                    }

                    // One line that is a "B" row disables Install. Two lines where one is "B"
                    // leave it enabled, because the other row is checked.
                    if (sLine.Length == 1 && HasBios != false)
                    {
                        btn_S1_Install.Enabled = false;
                    }
                    else
                    {
                        btn_S1_Install.Enabled = true;
                    }
                }
                else
                {
                    btn_S1_Install.Enabled = false;
                    aluChk_S1_All.Visible = false;
                }
            }

            lab_S1_Title.Text = string.Format("{0}:{1} ({2} {3})",
                                    _frm_Func1, oConfig.sSystemModel,
                                    glList_S1_Diff.Items.Count.ToString(),
                                    _lab_S2_Available);

            // Three rows with one "B" give Indeterminate (mixed checks). A single "B" row gives
            // Unchecked. No "B" rows give Checked, and that includes a missing file, where the box
            // is hidden anyway.
            if (HasBios && glList_S1_Diff.Items.Count != 1)
            {
                aluChk_S1_All.CheckState = CheckState.Indeterminate;
            }
            else if (HasBios)
            {
                aluChk_S1_All.CheckState = CheckState.Unchecked;
            }
            else
            {
                aluChk_S1_All.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Shows the results tab for state "1". It leaves with "no updates" in three cases: the
        /// record file is missing, oSI._bChkStatus is still false, or the file is empty. Otherwise
        /// it fills alStatus from the file and calls RefreshMain. Each path sets sNotifyText, shows
        /// it in a balloon with a 30000 ms timeout argument, and calls RefreshMain.
        /// </summary>
        private void Status1_V1()
        {
            // Enable close button = Enable user can do something after finish alu
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED);

            tabCoALU.SelectedIndex = 2;

            string sFilePathName = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._PreStatus);
            if (!File.Exists(Path.Combine(oConfig.sStatusDir, sFilePathName)))
            {
                sNotifyText = _bal_Noupdates;

                btn_S1_Install.Enabled = false;
                aluChk_S1_All.Visible = false;
                lab_S1_Title.Text = string.Format("{0}:{1} (0 {2})",
                                        _frm_Func1, oConfig.sSystemModel,
                                        _lab_S2_Available);

                // The balloon text gets a prefix character from the cast in front of sNotifyText,
                // the same way in every state that shows a balloon.
                m_notifyicon.BalloonTipText = (char)8237 + sNotifyText;
                m_notifyicon.ShowBalloonTip(30000);
                RefreshMain();
                return;
            }

            // already download data files, but havn't check status 1
            if (!oSI._bChkStatus)
            {
                sNotifyText = _bal_Noupdates; //View details

                btn_S1_Install.Enabled = false;
                aluChk_S1_All.Visible = false;
                lab_S1_Title.Text = string.Format("{0}:{1} (0 {2})",
                                        _frm_Func1, oConfig.sSystemModel,
                                        _lab_S2_Available);

                RefreshMain(); // ui : New updates are available : (0) Available => No updates
                // The flag is set only after this first pass. So the first entry into state "1"
                // reports no updates, and a later entry goes on to read the file.
                oSI._bChkStatus = true;
                m_notifyicon.BalloonTipText = (char)8237 + sNotifyText;
                m_notifyicon.ShowBalloonTip(30000);
                return;
            }

            sNotifyText = _lab_S1_Title;

            string[] sLine = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sFilePathName), Encoding.UTF8);
            if (sLine.Length > 0)
            {
                // A file whose first line begins with a NUL char is treated as unreadable. It is
                // deleted, the status goes back to "0", and ActionFlow reruns, which enters
                // Status0. The return stops this pass from using the lines already read.
                if (sLine[0].StartsWith("\0", StringComparison.Ordinal))
                {
                    LogNRegistry.Log2File("", "file error :" + sFilePathName, "Status1_V1()");
                    File.Delete(Path.Combine(oConfig.sStatusDir, sFilePathName));
                    alStatus.Clear();
                    oConfig.SetStatus("0", "0");
                    ActionFlow();
                    return;
                }
            }

            // ui : New updates are available : (1) Available
            alStatus = new ArrayList();
            // Here every row is added with no Contains check, and nothing is put into a list.
            // RefreshMain is called once alStatus holds all rows.
            if (sLine.Length > 0)
            {
                sNotifyText = _bal_Newupdates;

                aluChk_S1_All.Visible = true;
                string record = string.Empty;
                string[] sItem = null;
                for (int i = 0; i < sLine.Length; i++)
                {
                    record = sLine[i];
                    sItem = record.Split(oConfig.CSYMBOL_SPLIT);
                    alStatus.Add(sItem);
                }

                m_notifyicon.BalloonTipText = (char)8237 + sNotifyText;
                m_notifyicon.ShowBalloonTip(30000);
                RefreshMain();
            }
            else
            {
                btn_S1_Install.Enabled = false;
                aluChk_S1_All.Visible = false;
                sNotifyText = _bal_Noupdates; //View details
                lab_S1_Title.Text = string.Format("{0}:{1} (0 {2})",
                                        _frm_Func1, oConfig.sSystemModel,
                                        _lab_S2_Available);

                m_notifyicon.BalloonTipText = (char)8237 + sNotifyText;
                m_notifyicon.ShowBalloonTip(30000);
                RefreshMain(); // ui : New updates are available : (0) Available => No updates

            }
        }

        /// <summary>
        /// Removes one entry from the window's system menu by position. count - 1 is the last
        /// entry. The two flag values are OR'd into the flags argument, and DrawMenuBar then
        /// repaints the menu bar so the change shows.
        /// </summary>
        private void RemoveMenuItems(IntPtr window)
        {
            int menuId = 0x00000400;
            int menuId2 = 0x00000002;

            //Get systemMenu's menuid.
            int menu = GetSystemMenu(window.ToInt32(), 0);
            //Get menuItem count.
            int count = GetMenuItemCount(menu);
            //Remove close menuItem
            RemoveMenu(menu, count - 1, menuId2 | menuId);
            //Repaint menu itself.
            DrawMenuBar(window.ToInt32());
        }

        /// <summary>
        /// Starts the download stage. It disables the close button, resets the counters and reads
        /// the record file. It then lists each row and totals the count and size of rows whose
        /// field 11 is empty. Last it calls DownloadItem and starts timer1. The counters reset here
        /// are the ones the later download steps use.
        /// </summary>
        private void Status2()
        {

            // Disable close button = Force user to download all under download list.
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_DISABLED);


            tabCoALU.SelectedIndex = 3;

            glList_S2_Download.Items.Clear();

            string record = string.Empty;
            slDownload = new SortedList();
            alStatus = new ArrayList();
            alDownload = new ArrayList();

            iTotalCount = 0;
            // Size is summed as a double, so large totals do not overflow an int.
            dTotalSize = 0f;
            iCurrentIndex = 0;
            iCurrentCount = 0;
            uCurrent = 0;

            string sFilePathName;

            sFilePathName = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._PreStatus);

            if (File.Exists(Path.Combine(oConfig.sStatusDir, sFilePathName)) == false)
            {
                // With no file, only the tab changes. The code after the if still runs with zero
                // totals, then calls DownloadItem and starts the timer.
                tabCoALU.SelectedIndex = 0;
            }
            else
            {
                // The registry count is stored in Sum_S1_Sum, which Status4 uses as its starting
                // remaining count.
                oConfig.Sum_S1_Sum = Convert.ToInt32(LogNRegistry.GetRegistry_MainCount());
                string[] sLine2 = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sFilePathName), Encoding.UTF8);
                if (sLine2.Length == 0)
                {
                    tabCoALU.SelectedIndex = 0;
                }
                else
                {
                    if (sLine2.Length > 0)
                    {
                        // This NUL-start check works as in Status1_V1, except that it calls
                        // SetStatus with one argument.
                        if (sLine2[0].StartsWith("\0", StringComparison.Ordinal))
                        {
                            LogNRegistry.Log2File("", "Status 1 record file : startwith 0", "Status2()");
                            File.Delete(Path.Combine(oConfig.sStatusDir, sFilePathName));
                            alStatus.Clear();
                            oConfig.SetStatus("0");
                            ActionFlow();
                            return;
                        }
                    }

                    sNotifyText = _bal_Newupdates + "\r\n" + '\u202D' + _lab_DN_Title + "...";

                    // step 1. create a ALUDownload folder under the ALUWork path.
                    if (Directory.Exists(oConfig.sDownloadTmpPath) == false)
                    {
                        // CreateDirectory also creates any missing parent folders of the download
                        // path.
                        Directory.CreateDirectory(oConfig.sDownloadTmpPath);
                    }

                    // 生成屬性款列表
                    for (int i = 0; i < sLine2.Length; i++)
                    {
                        record = sLine2[i];

                        string[] sItem = record.Split('|');

                        double iSize = 0;
                        // As in Status1, Contains checks references, so every row is added. This
                        // keeps alStatus[i] the same array object as sItem.
                        if (!alStatus.Contains(sItem))
                        {
                            alStatus.Add(sItem);
                        }

                        // The size may carry thousands separators, so "1,048,576" becomes 1048576.
                        // A size that fails to parse counts as 0, so the row stays in the list at
                        // the same index as in alStatus.
                        try
                        {
                            //sItem[3] Size
                            iSize = Convert.ToDouble(sItem[3].Replace(",", string.Empty));
                        }
                        catch (Exception)
                        {
                        }

                        glList_S2_Download.Items.Add(record);
                        // Field 4 "Y" puts the first image in column 0. Column 6 holds field 2 and
                        // column 5 the category.
                        if (sItem[4] == "Y")
                        {
                            glList_S2_Download.Items[i].SubItems[0].ImageIndex = m_nDpiShift;
                        }

                        glList_S2_Download.Items[i].SubItems[1].Text = sItem[6];
                        glList_S2_Download.Items[i].SubItems[2].Text = sItem[1];
                        glList_S2_Download.Items[i].SubItems[3].Text = Common.ConvertBytes(iSize);
                        glList_S2_Download.Items[i].SubItems[6].Text = sItem[2];

                        // A row with non-empty field 11 gets an icon and is left out of the
                        // download totals. If its field 14 is "D", field 12 is set to "Y". That
                        // change is made through alStatus[i], which is the same array as sItem, so
                        // later steps see it.
                        if (sItem[11] != string.Empty)
                        {
                            glList_S2_Download.Items[i].SubItems[4].ImageIndex = 2 + m_nDpiShift;

                            if (sItem[14] == "D")
                            {//already see this.
                                (alStatus[i] as string[])[12] = "Y";
                            }
                        }
                        else
                        {
                            // Two rows of sizes "1,048,576" and "524,288", both with empty field
                            // 11, give iTotalCount 2 and dTotalSize 1572864.
                            iTotalCount += 1;
                            dTotalSize += iSize;
                        }
                        glList_S2_Download.Items[i].SubItems[5].Text = sItem[0];

                    }
                }
            }

            // The trailing space separates the size from the word that sDownloadCount adds after
            // it.
            s_lab_S3_TotalByte = Common.ConvertBytes(dTotalSize) + " ";

            //NOTE: change lab_S2_Status to display the Updates Count item selected in the installation process
            string sNewstring = _lab_Download.Replace("(N)", iTotalCount.ToString());
            lab_S2_Status.Text = sNewstring;
            sDownloadCount = string.Format("{0} ( {1} {2}, ", sNewstring, s_lab_S3_TotalByte, _lab_Total);

            prog_S2_Current.Maximum = 100;

            LogNRegistry.Log2File("", "Total = " + dTotalSize.ToString(), "Status2()");
            // newJob is reset before DownloadItem is called, so the download starts with no job
            // from an earlier pass.
            newJob = null;
            DownloadItem();

            // timer1 starts only after the first DownloadItem call has been made.
            timer1.Start();
        }

        /// <summary>
        /// Starts the install stage. It lists every row and counts the rows that need an install,
        /// meaning field 11 is not empty and field 14 is not "D". If any exist, bwS3 does the work
        /// in the background. If none exist, it saves alStatus to the current status file, marks
        /// unfinished rows "FAIL_PATH" with a history record, sets status "4" and runs ActionFlow,
        /// which leads to Status4.
        /// </summary>
        private void Status3()
        {
            LogNRegistry.Log2File("", "Enter Status 3", "Status3()");

            // Disable close button = Force user to install all under install list.

            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_DISABLED);

            tabCoALU.SelectedIndex = 5;

            glList_S3_Install.Items.Clear();

            // DoEvents lets the new tab and the cleared list paint before the file is read.
            System.Windows.Forms.Application.DoEvents();

            string record = string.Empty;
            alStatus = new ArrayList();
            int iInstallItemCount = 0;

            string sFilePathName = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._PreStatus);
            if (File.Exists(Path.Combine(oConfig.sStatusDir, sFilePathName)) == false)
            {
                tabCoALU.SelectedIndex = 0;
                // The status is set here but ActionFlow is not called. Execution reaches the else
                // branch below with zero rows, which saves an empty list and moves on to state
                // "4".
                oConfig.SetStatus("1", "0");
            }
            else
            {
                string[] sLine = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sFilePathName), Encoding.UTF8);
                if (sLine.Length > 0)
                {
                    if (sLine[0].StartsWith("\0", StringComparison.Ordinal))
                    {
                        LogNRegistry.Log2File("", "file error :" + sFilePathName, "Status3()");
                        File.Delete(Path.Combine(oConfig.sStatusDir, sFilePathName));
                        alStatus.Clear();
                        oConfig.SetStatus("0", "0");
                        ActionFlow();
                        return;
                    }
                }

                for (int i = 0; i < sLine.Length; i++)
                {
                    record = sLine[i];
                    string[] sItem = record.Split('|');

                    alStatus.Add(sItem);
                    glList_S3_Install.Items.Add(record);

                    if (sItem[4] == "Y")
                    {
                        glList_S3_Install.Items[i].SubItems[0].ImageIndex = m_nDpiShift;
                    }

                    glList_S3_Install.Items[i].SubItems[1].Text = sItem[6];
                    glList_S3_Install.Items[i].SubItems[2].Text = sItem[1];
                    glList_S3_Install.Items[i].SubItems[3].Text = Common.DisplayBytes(sItem[3]);

                    // Only rows with field 11 set and field 14 not "D" count toward
                    // iInstallItemCount. Rows with empty field 11 get the icon at offset 5
                    // instead.
                    if (sItem[11] != string.Empty)
                    {
                        glList_S3_Install.Items[i].SubItems[4].ImageIndex = 2 + m_nDpiShift;
                        if (sItem[14] != "D")
                        {
                            iInstallItemCount += 1;
                        }
                    }
                    else
                    {
                        glList_S3_Install.Items[i].SubItems[4].ImageIndex = 5 + m_nDpiShift;
                    }
                    glList_S3_Install.Items[i].SubItems[5].Text = sItem[0];
                }
            }

            lab_3_Title.Text = _lab_IN_Title;

            // sInstall counts every row read, not only the rows counted for install.
            sInstall = _lab_Install.Replace("(N)", alStatus.Count.ToString());

            System.Windows.Forms.Application.DoEvents();

            if (iInstallItemCount > 0)
            {
                // As with bw, a new worker is built on each entry, with DoWork and completion
                // handlers attached before the run.
                bwS3 = new BackgroundWorker();
                bwS3.WorkerSupportsCancellation = true;
                bwS3.DoWork += new DoWorkEventHandler(bwS3_DoWork);
                bwS3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwS3_RunWorkerCompleted);
                bwS3.RunWorkerAsync();
            }
            else
            {
                //install download only items and check DL start
                string WantChangeFile = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._CurrentStatus);
                LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, WantChangeFile), ref alStatus);
                for (int i = 0; i < alStatus.Count; i++)
                {
                    string[] data = alStatus[i] as string[];
                    // A row with field 14 "D" is skipped. A row with field 14 empty and field 12
                    // "N" becomes "FAIL_PATH" and gets a history record with arguments true and 0.
                    // A row already "Y" is left alone.
                    if (data[14] != "D")
                    {
                        if (data[12] != "Y")  //make sure status is not already "success"
                        {
                            data[12] = "FAIL_PATH";
                            AddHistoryRecord(data, true, 0);
                        }
                    }
                }

                glList_S3_Install.Items.Clear();
                // Tab 6 is shown first, and then status "4" runs, which fills that tab's list.
                tabCoALU.SelectedIndex = 6;
                oConfig.SetStatus("4");
                ActionFlow();
            }
        }

        /// <summary>
        /// Shows the finish summary. It sends a report request over the pipe, then resets the left
        /// panel to the first item and clears the counters. It then reads the record file to count
        /// passed, failed, download-only and remaining rows. Passed "B" rows produce the hint text
        /// for ALU_Notify.exe. A passed non-"B", non-"D" row with field 4 "Y" triggers the reboot
        /// prompt.
        /// </summary>
        private void Status4()
        {
            AppModule.InterProcessComm.IInterProcessConnection ipc = null;
            string ServerResponse;
            try
            {
                ipc = new ClientPipeConnection("ALUServicePipe", ".");
                ipc.Connect();
                ServerResponse = "ALU_NP_REQ_Report";
                ipc.Write(ServerResponse);
                ServerResponse = ipc.Read();
                ipc.Close();
            }
            catch (Exception ex)
            {
                // As in Status0, a pipe failure is only logged and the summary still runs.
                LogNRegistry.Log2File("", "Failed to connect to NPServer", "Status9()");
                ipc.Dispose();
            }
            System.Windows.Forms.Application.DoEvents();
            sNotifyText = _lab_FI_Title;

            m_notifyicon.BalloonTipText = (char)8237 + sNotifyText;
            m_notifyicon.ShowBalloonTip(30000);

            // ShowLeftPic marks the label for iSelFunc, so 1 puts the "●" on the first item.
            iSelFunc = 1;   //important to dispaly the white symbol before _frm_Func1.
            ShowLeftPic();

            // Remaining starts at Sum_S1_Sum, or at 1 for a reinstall, and each row read lowers it
            // by one. Sum_S1_Sum 5 with 3 rows leaves 2. A reinstall with one row leaves 0.
            if (bUserReinstall == true)  //used to just update DL only count
            { oConfig.Sum_Remain = 1; }
            else
            { oConfig.Sum_Remain = oConfig.Sum_S1_Sum; }
            oConfig.Sum_Success = 0;
            oConfig.Sum_Fail = 0;
            oConfig.Sum_DownloadOnly = 0;
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED);
            //update
            if (bwS3 != null)
            {
                LogNRegistry.Log2File("", "bwS3 != null", "");
                // bwS3 is disposed only when it is not busy, so a worker still running is left
                // alone.
                if (!bwS3.IsBusy)
                {
                    LogNRegistry.Log2File("", "!bwS3.IsBusy", "");
                    bwS3.Dispose();
                }
            }

            tabCoALU.SelectedIndex = 6;

            glList_S4_Finish.Items.Clear();

            string record = string.Empty;
            alStatus = new ArrayList();
            bool bPending = false;
            string sHintsValue = string.Empty;
            string sFilePathName = string.Format(oConfig.STATUS_STR + "{0}.txt", oConfig._PreStatus);
            bool bRebootRequired = false;

            if (File.Exists(Path.Combine(oConfig.sStatusDir, sFilePathName)) == false)
            {
                tabCoALU.SelectedIndex = 0;
            }
            else
            {
                string[] sLine = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sFilePathName), Encoding.UTF8);
                int itemcount = oConfig.Sum_Remain;//because of the +1 on re-install

                for (int i = 0; i < sLine.Length; i++)
                {
                    record = sLine[i];
                    string[] sItem = record.Split('|');

                    // Field 12 "Y" is a pass. It counts as download-only when field 14 is "D" and
                    // as a success otherwise. Any other value, including "FAIL_PATH", counts as
                    // failed.
                    if (sItem[12] == "Y")
                    {   //Pass
                        if (sItem[14] == "D")
                        {//just download
                            oConfig.Sum_DownloadOnly += 1;
                        }
                        else
                        {
                            oConfig.Sum_Success += 1;
                        }
                        oConfig.Sum_Remain -= 1;
                    }
                    else
                    {   //Fail
                        oConfig.Sum_Fail += 1;
                        oConfig.Sum_Remain -= 1;
                    }

                    glList_S4_Finish.Items.Add(record);
                    // The first image in column 0 is shown only for rows with field 4 "Y" that are
                    // not download-only.
                    if (sItem[4] == "Y" && sItem[14] != "D")
                    {
                        glList_S4_Finish.Items[i].SubItems[0].ImageIndex = m_nDpiShift;
                    }

                    glList_S4_Finish.Items[i].SubItems[1].Text = sItem[6];
                    glList_S4_Finish.Items[i].SubItems[2].Text = sItem[1];
                    glList_S4_Finish.Items[i].SubItems[3].Text = Common.DisplayBytes(sItem[3]);

                    if (sItem[12] == "Y")
                    {   //Status
                        if (sItem[14] == "D")
                        {
                            //last column - just download
                            glList_S4_Finish.Items[i].SubItems[4].ImageIndex = 6 + m_nDpiShift;

                        }
                        else
                        {
                            glList_S4_Finish.Items[i].SubItems[4].ImageIndex = 4 + m_nDpiShift;
                        }

                        // Non-"B" rows may require a reboot. A "B" row instead builds the hint
                        // text from field 8. If several "B" rows passed, the last one's text is
                        // used. The changes to fields 8 and 14 stay in this local array; nothing
                        // here writes them back to the file.
                        if (sItem[0] != "B")
                        { //Need NOT RUN ALU Notify.exe for BIOS updates. above.
                            if (sItem[4] == "Y" && sItem[14] != "D")
                            {
                                bRebootRequired = true;
                            }
                        }
                        else
                        {
                            //need to call ALU_Notify.exe via the following.
                            sHintsValue = string.Format("{0}: {1}", _info_BIOS_Downloaded, sItem[8].Trim());
                            LogNRegistry.Log2File("", sHintsValue, "status4()");
                            sItem[8] = "0"; //resetb, because bios to be done
                            sItem[14] = "D";
                        }
                    }
                    else
                    {
                        glList_S4_Finish.Items[i].SubItems[4].ImageIndex = 5 + m_nDpiShift;
                        bPending = true;
                    }
                }

                if (oConfig.Sum_Success < 0)
                { oConfig.Sum_Success = 0; }
                label_Sum_Success_Count.Text = oConfig.Sum_Success.ToString();
                if (oConfig.Sum_Fail < 0)
                { oConfig.Sum_Fail = 0; }
                label_Sum_Fail_Count.Text = oConfig.Sum_Fail.ToString();
                // Remaining is clamped because more rows than its start value, such as two rows on
                // a reinstall, would drive it below zero.
                if (oConfig.Sum_Remain < 0)
                { oConfig.Sum_Remain = 0; }
                label_Sum_Remain_Count.Text = oConfig.Sum_Remain.ToString();
                if (oConfig.Sum_DownloadOnly < 0) { oConfig.Sum_DownloadOnly = 0; }
                label_Sum_DownloadOnly_Count.Text = oConfig.Sum_DownloadOnly.ToString();
            }

            // Both branches prompt for a reboot only when bRebootRequired is set. They differ only
            // in whether the not-installed note is shown.
            if (bPending)
            {
                pic_S4_NotInstall.Visible = true;
                lab_S4_NotInstall.Visible = true;
                System.Windows.Forms.Application.DoEvents();
                if (bRebootRequired)
                {
                    DialogResult res = MessageBox.Show(this, _str_finish_reboot, _frm_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.OK)// call reboot for user. 
                    {
                        // Status "0" is written before the reboot so the next run begins a fresh
                        // check.
                        oConfig.SetStatus("0");
                        // EnablePrivileges lets the WMI Reboot call use the process's shutdown
                        // privilege. Reboot is called on each instance returned.
                        ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
                        mc.Scope.Options.EnablePrivileges = true;

                        foreach (ManagementObject mo in mc.GetInstances())
                        {
                            mo.InvokeMethod("Reboot", null, null);
                        }
                        mc.Dispose();
                        // Close returns, so the notifier launch below still runs after
                        // a restart is requested.
                        this.Close();
                    }
                }
            }
            else
            {
                pic_S4_NotInstall.Visible = false;
                lab_S4_NotInstall.Visible = false;
                if (bRebootRequired)
                {
                    DialogResult res = MessageBox.Show(this, _str_finish_reboot, _frm_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.OK)// call reboot for user.
                    {
                        oConfig.SetStatus("0");
                        ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
                        mc.Scope.Options.EnablePrivileges = true;

                        foreach (ManagementObject mo in mc.GetInstances())
                        {
                            mo.InvokeMethod("Reboot", null, null);
                        }
                        mc.Dispose();
                        this.Close();
                    }
                }
            }

            //Call ALU_Notify.exe for hints sp to post message to the IP cell for BIOS update notification.
            try
            {
                // The notifier runs only when a "B" row passed. It starts from the install folder
                // and gets the hint text as its arguments.
                if (sHintsValue != string.Empty)
                {
                    Process tempprocess = new Process();
                    tempprocess.StartInfo.WorkingDirectory = oConfig.sInstalledDir;
                    tempprocess.StartInfo.FileName = "ALU_Notify.exe";
                    tempprocess.StartInfo.Arguments = sHintsValue;
                    tempprocess.Start();
                    tempprocess.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A failure to start the notifier is logged and does not stop the summary.
                LogNRegistry.Log2File(oConfig.sLog_Exception, ex, "Status4_call_Alririo_ALU_Notify.exe");
            }

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Quits the flow by writing status "5" and showing tab 4. ActionFlow also ends here for
        /// any status value it does not recognise.
        /// </summary>
        private void Status5()	// Quit the Live Update
        {
            oConfig.SetStatus("5");
            tabCoALU.SelectedIndex = 4;
        }
    }
}
