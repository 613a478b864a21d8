/*
 * Sets up the updater window and keeps it in sync with the saved configuration. The constructor
 * loads brand-specific settings, applies localized strings and builds the controls. It then lays
 * out the tab control and creates a hidden tray icon. It also selects the radio button that
 * matches the stored auto-update interval, and finally calls ActionFlow and loads the history and
 * hidden lists. ChangeDisplay copies the localized string fields into control captions, so it only
 * works once InitializeComponent has created the controls. ProcessCmdKey swallows the Up and Down
 * arrow keys.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GlacialComponents.Controls;
using Microsoft.Win32;
using NorsaTo.Properties;
using SolneRen;
namespace NorsaTo
{
    public partial class frmUpdater : Form
    {
        public frmUpdater(string sStatus)
        {
            BrandName b = this.GetBrandName();
            // The configuration has to be loaded first, because the culture passed to
            // _SetMultilingualText on the next lines comes from oConfig.sCulture_F.
            this.oConfig.LoadConfig(b);
            this.ShowInTaskbar = false;
            this._SetMultilingualText(this.oConfig.sCulture_F);
            this.InitializeComponent();
            // Re-parenting needs the controls that InitializeComponent creates. It places the five
            // labels inside picALU, so their positions are relative to the picture rather than the
            // form.
            this.labelFn1.Parent = this.picALU;
            this.labelFn2.Parent = this.picALU;
            this.labelFn3.Parent = this.picALU;
            this.labelFn4.Parent = this.picALU;
            this.labelFn5.Parent = this.picALU;
            this.SetEnvByBrand(b);
            // A primary screen 600 pixels tall or less sets the short-height flag, and the choice
            // is logged.
            if (Screen.PrimaryScreen.Bounds.Height <= 600)
            {
                this.m_bHeight600Short = true;
                LogNRegistry.Log2File("", "m_bHeight600Short = true", "frmUpdater()");
            }
            this.ShowLeftPic();
            if (m_b120DPI)
            {
                // The factor compares the current scale width with the 96 DPI baseline. For
                // example, a width of 120 gives 120 / 96 = 1.25.
                this.m_dDpiFactor = base.CurrentAutoScaleDimensions.Width / 96f;
                this.m_nDpiShift = 11;
                this.tabCoALU.Location = new Point(171, -4);
                this.tabCoALU.Size = new Size(604, 470);
            }
            else
            {
                this.tabCoALU.Location = new Point(171, -4);
                this.tabCoALU.Size = new Size(604, 470);
            }
            this.AutoSize = false;
            this.ShowLeftPic();
            this.ChangeDisplay();
            this.UpdateHelpPage();
            this.Text = this._frm_AppName;
            this.tabCoALU.SelectedIndex = 1;
            this.m_notifyicon = new NotifyIcon();
            this.m_notifyicon.BalloonTipTitle = this._frm_AppName;
            // A click on the balloon tip and a double-click on the icon go to the same handler.
            this.m_notifyicon.BalloonTipClicked += new EventHandler(this.m_notifyicon_DoubleClick);
            this.m_notifyicon.Visible = false;
            this.m_notifyicon.Icon = Resources.LiveUpdate_01;
            this.m_notifyicon.DoubleClick += new EventHandler(this.m_notifyicon_DoubleClick);
            this.bfirst = true;
            this.sNotifyText = this._lab_S1_Title;
            // The window starts minimized and the tray icon is created invisible.
            this.WindowState = FormWindowState.Minimized;
            this.oConfig.SetStatus("7");
            // The stored value is an interval in days. "30", "7" and "1" map to monthly, weekly
            // and daily, and any other value, including null, selects the no-update option.
            if (this.oConfig.sAutoUpdate == "30")
            {
                this.rad_Set_Month.Checked = true;
            }
            else if (this.oConfig.sAutoUpdate == "7")
            {
                this.rad_Set_Week.Checked = true;
            }
            else if (this.oConfig.sAutoUpdate == "1")
            {
                this.rad_set_Day.Checked = true;
            }
            else
            {
                this.rab_set_Not.Checked = true;
            }
            this.ActionFlow();
            this.ReadDriver_History();
            this.ReadDriver_Hidden();
            // Without administrator rights, the install button gets the elevation shield.
            if (!VistaSecurity.IsAdmin())
            {
                VistaSecurity.AddShieldToButton(this.btn_S1_Install);
            }
            // Reading Handle creates the window handle if it does not exist yet; it is stored in
            // the registry as a decimal string.
            LogNRegistry.SetRegistry_WindowHandle(Handle.ToString());
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Up and Down return true, so they count as handled and never reach focused controls;
            // all other keys go through normal processing.
            if (keyData != Keys.Up && keyData != Keys.Down)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return true;
        }
        /// <summary>
        /// Column indexes are fixed. The difference list gets name, version and size in columns 3
        /// to 5, and the history and hidden lists use columns 1 to 3.
        /// </summary>
        private void ChangeDisplay()
        {
            this.lab_S0_Title.Text = this._lab_S1_Title;
            this.lab_S0_Data.Text = this._lab_S1_Data;
            this.btn_S0_Stop.Text = this._btn_S1_Stop;
            this.lab_S1_Title.Text = this._frm_Func1;
            this.lab_S1_Detail.Text = this._lab_S2_Detail;
            this.lab_S1_reboot.Text = this._lab_RebootNeeded;
            this.btn_S1_Install.Text = this._btn_S2_Install;
            this.btn_S1_ChkUpdate.Text = this._btn_S1_Check;
            this.glList_S1_Diff.Columns[3].Text = this._gl_Item_Name;
            this.glList_S1_Diff.Columns[4].Text = this._gl_Item_Version;
            this.glList_S1_Diff.Columns[5].Text = this._gl_Item_Size;
            this.lab_S2_Title.Text = this._lab_DN_Title;
            this.btn_S2_Stop.Text = this._btn_DN_StopDownload;
            this.btn_S3_StopInstall.Text = this._btn_IN_StopInstall;
            this.lab_Setting_Title.Text = this._frm_Func3;
            this.lab_Setting_Data.Text = this._lab_Set_Data;
            this.rad_Set_Month.Text = this._rad_Set_Month;
            // The weekly option carries the recommended suffix and the no-update option carries
            // the not-recommended suffix.
            this.rad_Set_Week.Text = this._rad_Set_Week + " " + this._lab_Recommand;
            this.rad_set_Day.Text = this._rad_Set_Day;
            this.rab_set_Not.Text = this._rad_Set_No + " " + this._lab_NotRecommand;
            this.lab_History_Title.Text = this._frm_Func2;
            this.lab_History_Reboot.Text = this._lab_RebootNeeded;
            this.glList_History.Columns[1].Text = this._gl_Item_Name;
            this.glList_History.Columns[2].Text = this._gl_Item_Version;
            this.glList_History.Columns[3].Text = this._gl_Item_DateInstalled;
            this.lab_Hide_RebootNeed.Text = this._lab_RebootNeeded;
            this.label_UpdateSummary.Text = this._lab_Summray;
            this.label_Sum_Success.Text = this._lab_Success;
            this.label_Sum_Fail.Text = this._lab_Fail;
            this.label_Sum_Remain.Text = this._lab_Remain;
            this.label_Sum_DownloadOnly.Text = this._lab_DownloadOnly;
            this.btn_S4_Finish.Text = this._btn_IN_Finish;
            this.lab_S4_NotInstall.Text = this._lab_IN_NotInstall;
            this.lab_Hide_Title.Text = this._frm_Func4_Ori;
            this.glList_Hidden.Columns[1].Text = this._gl_Item_Name;
            this.glList_Hidden.Columns[2].Text = this._gl_Item_Version;
            this.glList_Hidden.Columns[3].Text = this._gl_Item_Size;
        }
        private void _MySetMultilingualText(string _szCulture)
        {
        }
    }
}
