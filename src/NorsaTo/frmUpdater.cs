/*
 * Sets up the main window of an update tool whose tab pages, driven by GlacialList lists, show
 * update checks, downloads, installs, history, hidden updates, settings and help. The constructor
 * reads the brand from the registry, loads Config for that brand, builds the controls, applies
 * culture text and then brand styling, and records whether the screen is 600 pixels tall or less.
 * The layout methods adjust that layout for high DPI and short screens, sharing m_dDpiFactor and
 * m_bHeight600Short. Each subtracts or scales from the current sizes, so each must run once per
 * form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using GlacialComponents.Controls;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NorsaTo.Properties;
using SharpBits.Base;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater : Form
    {	
        const string STAUSFILENAME = "DownloadDriver.txt";
        /// <summary>
        /// These match the Win32 constants: SC_CLOSE is the system-menu Close command, the MF_
        /// values are the enabled, grayed and disabled states EnableMenuItem accepts, and the
        /// MOUSEEVENTF_ values are left-button and wheel flags for mouse_event.
        /// </summary>
        const int SC_CLOSE = 0xF060;
        const int MF_DISABLED = 0x00000002;
        const int MF_GRAYED = 0x00000001;
        const int MF_ENABLED = 0x00000000;
        const uint MOUSEEVENTF_LEFTDOWN = 0x0002;
        const uint MOUSEEVENTF_LEFTUP = 0x0004;
        const uint MOUSEEVENTF_WHEEL = 0x0800;

        /// <summary>
        /// Ratio of the form's auto-scale width to 96, so 1.0 at 96 DPI and 1.25 at 120 DPI.
        /// RearrangeForm120Dpi multiplies column widths by it and RearrangeForm120Dpi_Narrow
        /// multiplies button heights by it and divides the tab control's left offset by it.
        /// </summary>
        private float m_dDpiFactor = 1.0f;
        /// <summary>
        /// The constructor computes m_dDpiFactor and m_nDpiShift only when this is true at the time
        /// of its check; otherwise the factor stays 1.0.
        /// </summary>
        private bool m_b120DPI = false;
        /// <summary>
        /// Set by the constructor when the primary screen is at most 600 pixels tall. Both 120-DPI
        /// layout methods then finish by calling RearrangeForm120Dpi_Short.
        /// </summary>
        private bool m_bHeight600Short = false;
        /// <summary>
        /// Set to 11 in the constructor's DPI branch and left at 0 otherwise.
        /// </summary>
        private int m_nDpiShift = 0;
		
        /// <summary>
        /// SetEnvByBrand replaces "Alririo" in this name, so a localized value must keep that word
        /// for the brand name to appear.
        /// </summary>
        private string _frm_AppName="Alririo Live Update";
        private string _frm_Func1="Software/Driver Updates";
        private string _frm_Func2="Update History";
        private string _frm_Func3="Settings";
        private string _frm_Func4 = "Hidden updates";
        private string _frm_Func5 = "Help";
        private string _leftpanel_Func1="New Updates";
        private string _frm_Func4_Ori = string.Empty;

        private string _lab_RebootNeeded = "Reboot needed";
        private string _gl_Item_Name = "Name";
        private string _gl_Item_Version = "Version";
        private string _gl_Item_Size = "Size";
        private string _gl_Item_DateInstalled = "Date Installed";

        private string _bal_Newupdates = "New updates availiable";
        private string _bal_Noupdates = "No new updates availiable";		
	
        private string _str_Userupdate = "";
        private string _str_finish_reboot = "Please reboot your computer after you finish updating";
        private string _str_install_reboot = "You may need to restart your computer for this update to take effect";

        private string _lab_S1_Title = "Checking for Updates";
        private string _lab_S1_Data = "It may take several seconds.";
        private string _btn_S1_Stop = "Stop Checking";
        private string _btn_S1_Check = "Check for Updates";
        private string _msg_S1_UnableNetwork = "Unable to eastablish communication with server";
        private string _msg_S1_NoData = "Unable to retreive correspondent platform information";

        private string _lab_S2_Detail = "Updates are additions to software that can prevent or fix problems, enhance the security of the computer, or improve the computer's performance. Always install the latest updates to enhance your computer's security andd performance.";
        private string _btn_S2_Install = "Install";
        private string _lab_S2_Available = "available";
		
        public string _lab_DN_Title = "Downloading Updates";
        private string _lab_IN_Title = "Installing Updates";
        private string _btn_DN_StopDownload = "Stop Downloading";
        private string _btn_IN_StopInstall = "Stop Installing";
        private string _lab_Download = "Downloading";
        private string _lab_Install = "Installing";
        private string _lab_Updates = "Updates";
        private string _lab_Complete = "Complete";
        private string _lab_Total = "total";
			
        private string _btn_IN_Finish = "Finish";
        private string _lab_IN_NotInstall = "Items not installed";
        private string _lab_FI_Title = "Installing Finished";
        private string _msg_StopInstall = "Stop Install process?";
        private string _msg_StopDownload = "Install downloaded items after stopping download process?";

        private string _lab_Set_Data = "Auto-check Updates";
        private string _rad_Set_Month = "Check for updates automatiaclly every month";
        private string _rad_Set_Week = "Check for updates automatiaclly every week";
        private string _rad_Set_Day = "Check for updates automatiaclly every day";
        private string _rad_Set_No = "Do not check for updates automatiaclly";

        private string _msg_S2_AddHidden = "Hide update?";
        private string _msg_RestoreHidden="Restore update?";

        private string _info_BIOS_Downloaded = "A BIOS update was downloaded. It needs to be installed manually.";
        public string _msg_HistoryDetail = "Detail";
        private string _msg_DownloadOnly = "Download only";
		
        private string _lab_Summray = "Summary";
        public string _lab_Success = "Successful :";
        public string _lab_Fail = "Failed :";
        private string _lab_Remain = "Remaining :";
        public string _lab_DownloadOnly = "Download only :";
        private string _lab_Recommand="(Recommanded)";
        private string _lab_NotRecommand = "(Not Recommanded)";
        private string _msg_NEDS = "Not enough disk space!";
        public string _lab_Reinstall = "Reinstall";
        public string _lab_InstallDate = "Installation Date";
        public string _lab_InstallStatus = "Installation Status";
        public string _lab_UpdateType = "Update Type";
		
        /// <summary>
        /// Brand flags set by SetEnvByBrand. One call sets at most one of them, and ALRIRIO sets
        /// none.
        /// </summary>
        private bool m_bGtwUI = false;
        private bool m_bPbUI = false;
        private bool m_bEmUi = false;
        private bool m_bFouUI = false;

        private bool _bHasUpdate = false;
        private bool bSlient = false;
        private string szHelpFile = "Help\\Help_en.htm";
        private System.Collections.ArrayList alStatus = new System.Collections.ArrayList();
        private System.Collections.ArrayList alDownload = new System.Collections.ArrayList();
        private System.Collections.ArrayList alInstall = new System.Collections.ArrayList();
        private string sCheckResult = string.Empty;
        private UpdateItems oUI;
        System.Collections.SortedList slDownload = new System.Collections.SortedList();
        private BackgroundWorker bwS3;
        private BackgroundWorker bw;
        /// <summary>
        /// SharpBits wrapper over the Windows Background Intelligent Transfer Service, created
        /// along with the form.
        /// </summary>
        private BitsManager manager = new BitsManager();
        /// <summary>
        /// Filled by LoadConfig at the start of the constructor, before InitializeComponent. Its
        /// sCulture_F chooses the UI text and its sAutoUpdate chooses which settings radio button
        /// starts checked.
        /// </summary>
        private Config oConfig = new Config();
        private string sJobName = string.Empty;
        private string sJobFile = string.Empty;
        private string sDownloadCount = string.Empty;
        int iStart;
        int _iHistoryCount;
        private int m_CurrentIdx_glHistoryPage;
        private string s_lab_S3_TotalByte = string.Empty;
        private BitsJob newJob;
        private int[] iIndex;
        private double iData;
        private ServerInfo oSI = new ServerInfo();
        private NotifyIcon m_notifyicon;
        private string sNotifyText = string.Empty;
        private bool _bAddHidden;
        /// <summary>
        /// The size is in pixels, not points, so these fonts stay 11 device pixels high at any DPI.
        /// </summary>
        private Font oF = new Font("Tahoma", 11, GraphicsUnit.Pixel);
        private Font oF_S = new Font("Tahoma", 11, FontStyle.Bold, GraphicsUnit.Pixel);
        private Rectangle oRT1 = new Rectangle();
        private Rectangle oRT2 = new Rectangle();
        private Rectangle oRT3 = new Rectangle();
        private Rectangle oRT4 = new Rectangle();
        private Rectangle oRT5 = new Rectangle();
        /// <summary>
        /// Five points at x 20, spaced 33 pixels apart down the left panel: 20, 53, 86, 119, 152.
        /// </summary>
        private Point oP1 = new Point(20, 20);
        private Point oP2 = new Point(20, 53);     //New
        private Point oP3 = new Point(20, 86);     //Hisroty
        private Point oP4 = new Point(20, 119);    //Settings
        private Point oP5 = new Point(20, 152);    //Help
        private Size oS1 = new Size();
        private Size oS2 = new Size();
        private Size oS3 = new Size();
        private Size oS4 = new Size();
        private Size oS5 = new Size();
        /// <summary>
        /// Text color for the five left-panel labels. SetEnvByBrand changes it to black only for
        /// CALMELIXBELL.
        /// </summary>
        private Color fnColor = Color.White;
		
        private bool bUserReinstall;
        private bool bfirst;
        private int iTotalCount;
        private double dTotalSize;
        private int iCurrentIndex;
        private int iCurrentCount;
        private ulong uCurrent;
        private int iIndexSel;
        private bool bLeft;
        private bool bRight;
        private IContainer components;
        private System.Windows.Forms.Timer timer1;
        private ImageList imageList1;
        public PictureBox picALU;
        private System.Windows.Forms.Timer timer_TrayIcon;
        private System.Windows.Forms.Timer timer2;
        private TabPage tabPage_Help;
        private WebBrowser webBrowser_help;
        private TabPage tab_Hide;
        private Panel panel3;
        private GlacialList glList_Hidden;
        private PictureBox pic_Hidden_Restart;
        private Label lab_Hide_RebootNeed;
        private TextBox txt_Hide_Detail;
        private Label lab_Hide_Title;
        private TabPage tabPage1;
        private Label label_Sum_DownloadOnly_Count;
        private Label label_Sum_Remain_Count;
        private Label label_Sum_Fail_Count;
        private Label label_Sum_Success_Count;
        private Label label_Sum_DownloadOnly;
        private Label label_Sum_Remain;
        private Label label_Sum_Fail;
        private Label label_Sum_Success;
        private Label label_UpdateSummary;
        private Label lab_S4_NotInstall;
        private Button btn_S4_Finish;
        private PictureBox pic_S4_NotInstall;
        private PictureBox pictureBox2;
        private GlacialList glList_S4_Finish;
        private TabPage tabStatus3;
        private Button btn_S3_StopInstall;
        private Label lab_S3_Status;
        private Label lab_3_Title;
        private ProgressBar pBar_S3;
        private GlacialList glList_S3_Install;
        private TabPage tabStep4;
        private PictureBox pic_History_Reboot;
        private Label lab_History_Reboot;
        private Panel panel2;
        private GlacialList glList_History;
        private TextBox txt_history_Description;
        private Label lab_History_Title;
        private TabPage tabStep3;
        private Label lab_S2_Status;
        private Label lab_S2_Title;
        private Button btn_S2_Stop;
        private ProgressBar prog_S2_Current;
        private GlacialList glList_S2_Download;
        private TabPage tabStep2;
        private Button btn_S1_ChkUpdate;
        private Label lab_S1_reboot;
        private Panel panel1;
        private CheckBox aluChk_S1_All;
        private GlacialList glList_S1_Diff;
        private TextBox txt_S1_Detail;
        private Label lab_S1_Title;
        private Button btn_S1_Install;
        private Label lab_S1_Detail;
        private PictureBox pic_S1_reboot;
        private TabPage tabStep1;
        private Button btn_S0_Stop;
        private Label lab_S0_Title;
        private Label lab_S0_Data;
        private ProgressBar pBar_S0;
        private TabPage tabStep0;
        private Label lbl_Line;
        private RadioButton rab_set_Not;
        private RadioButton rad_set_Day;
        private RadioButton rad_Set_Week;
        private RadioButton rad_Set_Month;
        private Label lab_Setting_Data;
        private Label lab_Setting_Title;
        private TabControl tabCoALU;
        private PictureBox pic_S4_Successful;
        private PictureBox pic_S4_DownloadOnly;
        private PictureBox pic_S4_Remain;
        private PictureBox pic_S4_Fail;
        private ImageList imageList_Priority;
        private Label labelFn1;
        private Label labelFn2;
        private Label labelFn3;
        private Label labelFn4;
        private Label labelFn5;
        private string sInstall = string.Empty;
        private int _iDisplayIcon = 1;
        // U+202D, left-to-right override: text after it runs left to right.
        private const string LRO = "\u202D";

        /// <summary>
        /// Parameters are 32-bit uint, so wParam and lParam carry only 32-bit values here.
        /// </summary>
        [DllImport("user32")]
        public static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a failed post did not queue.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// These take menu and window handles as int rather than IntPtr.
        /// </summary>
        [DllImport("user32")]
        public static extern int RemoveMenu(int systemMenu, int itemPosition, int flag);
        [DllImport("user32")]
        public static extern int GetSystemMenu(int systemMenu, int revert);
        [DllImport("user32")]
        public static extern int GetMenuItemCount(int systemMenu);
        [DllImport("user32")]
        public static extern int DrawMenuBar(int currentWindow);

        /// <summary>
        /// Overload of the int-based GetSystemMenu above; the C# compiler picks between them by
        /// argument types, IntPtr and bool choosing this one.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        [DllImport("user32.dll")]
        private extern static void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, IntPtr dwExtraInfo);

        private int iSelFunc = 1;
        private int iMainSelectIndex;

        /// <summary>
        /// Shortens the layout for screens 600 pixels tall or less. The form, every tab page, the
        /// tab control, the lists and the panels each lose 79 pixels of height, and controls
        /// beneath the lists move up by 79. Each call subtracts again from the current sizes, so
        /// calling it twice shrinks everything by 158.
        /// </summary>
        public void RearrangeForm120Dpi_Short()
        {
            LogNRegistry.Log2File("", "120dpi_short", "RearrangeForm120Dpi_Short()");
            // Global 
            base.Size = new Size(base.Size.Width, base.Size.Height - 79);

            // Help
            tabPage_Help.Size = new Size(tabPage_Help.Size.Width, tabPage_Help.Size.Height - 79);
            webBrowser_help.Size = new Size(webBrowser_help.Size.Width, webBrowser_help.Size.Height - 79);

            // Hidden
            tab_Hide.Size = new Size(tab_Hide.Size.Width, tab_Hide.Size.Height - 79);
            panel3.Size = new Size(panel3.Size.Width, panel3.Size.Height - 79);
            glList_Hidden.Size = new Size(glList_Hidden.Size.Width, glList_Hidden.Size.Height - 79);
            // Controls under a list move up by the same 79 pixels the list lost, keeping the gap
            // between them unchanged.
            pic_Hidden_Restart.Location = new Point(pic_Hidden_Restart.Location.X, pic_Hidden_Restart.Location.Y - 79);
            lab_Hide_RebootNeed.Location = new Point(lab_Hide_RebootNeed.Location.X, lab_Hide_RebootNeed.Location.Y - 79);
            txt_Hide_Detail.Location = new Point(txt_Hide_Detail.Location.X, txt_Hide_Detail.Location.Y - 79);

            // 3_Install_Finish
            tabPage1.Size = new Size(tabPage1.Size.Width, tabPage1.Size.Height - 79);
            lab_S4_NotInstall.Location = new Point(lab_S4_NotInstall.Location.X, lab_S4_NotInstall.Location.Y - 79);
            btn_S4_Finish.Location = new Point(btn_S4_Finish.Location.X, btn_S4_Finish.Location.Y - 79);
            pic_S4_NotInstall.Location = new Point(pic_S4_NotInstall.Location.X, pic_S4_NotInstall.Location.Y - 79);
            glList_S4_Finish.Size = new Size(glList_S4_Finish.Size.Width, glList_S4_Finish.Size.Height - 79);

            // 2_Installing
            tabStatus3.Size = new Size(tabStatus3.Size.Width, tabStatus3.Size.Height - 79);
            btn_S3_StopInstall.Location = new Point(btn_S3_StopInstall.Location.X, btn_S3_StopInstall.Location.Y - 79);
            glList_S3_Install.Size = new Size(glList_S3_Install.Size.Width, glList_S3_Install.Size.Height - 79);

            // 4_History
            tabStep4.Size = new Size(tabStep4.Size.Width, tabStep4.Size.Height - 79);
            pic_History_Reboot.Location = new Point(pic_History_Reboot.Location.X, pic_History_Reboot.Location.Y - 79);
            lab_History_Reboot.Location = new Point(lab_History_Reboot.Location.X, lab_History_Reboot.Location.Y - 79);
            panel2.Size = new Size(panel2.Size.Width, panel2.Size.Height - 79);
            glList_History.Size = new Size(glList_History.Size.Width, glList_History.Size.Height - 79);
            txt_history_Description.Location = new Point(txt_history_Description.Location.X, txt_history_Description.Location.Y - 79);

            // 1_Downloading
            tabStep3.Size = new Size(tabStep3.Size.Width, tabStep3.Size.Height - 79);
            btn_S2_Stop.Location = new Point(btn_S2_Stop.Location.X, btn_S2_Stop.Location.Y - 79);
            glList_S2_Download.Size = new Size(glList_S2_Download.Size.Width, glList_S2_Download.Size.Height - 79);

            // 0_Update
            tabStep2.Size = new Size(tabStep2.Size.Width, tabStep2.Size.Height - 79);
            btn_S1_ChkUpdate.Location = new Point(btn_S1_ChkUpdate.Location.X, btn_S1_ChkUpdate.Location.Y - 79);
            lab_S1_reboot.Location = new Point(lab_S1_reboot.Location.X, lab_S1_reboot.Location.Y - 79);
            panel1.Size = new Size(panel1.Size.Width, panel1.Size.Height - 79);
            glList_S1_Diff.Size = new Size(glList_S1_Diff.Size.Width, glList_S1_Diff.Size.Height - 79);
            txt_S1_Detail.Location = new Point(txt_S1_Detail.Location.X, txt_S1_Detail.Location.Y - 79);
            btn_S1_Install.Location = new Point(btn_S1_Install.Location.X, btn_S1_Install.Location.Y - 79);
            pic_S1_reboot.Location = new Point(pic_S1_reboot.Location.X, pic_S1_reboot.Location.Y - 79);

            // 0_Check
            tabStep1.Size = new Size(tabStep1.Size.Width, tabStep1.Size.Height - 79);
            btn_S0_Stop.Location = new Point(btn_S0_Stop.Location.X, btn_S0_Stop.Location.Y - 79);

            // 0_Idle
            tabStep0.Size = new Size(tabStep0.Size.Width, tabStep0.Size.Height - 79);

            // *TabControl
            tabCoALU.Size = new Size(tabCoALU.Size.Width, tabCoALU.Size.Height - 79);

            // The idle page's title, text and progress bar move up only 39, about half of the
            // 79-pixel cut, rather than the full amount.
            lab_S0_Title.Location = new Point(lab_S0_Title.Location.X, lab_S0_Title.Location.Y-39);
            lab_S0_Data.Location = new Point(lab_S0_Data.Location.X, lab_S0_Data.Location.Y - 39);
            pBar_S0.Location = new Point(pBar_S0.Location.X, pBar_S0.Location.Y - 39);
        }

        /// <summary>
        /// Narrow layout for high DPI: the form is fixed at 759 wide and the tab control is placed
        /// and sized from m_dDpiFactor. Some panels get fixed sizes and buttons keep fixed widths
        /// while their heights scale. With factor 1.25 the tab control lands at x (int)(171 / 1.25
        /// - 3) = (int)133.8 = 133.
        /// </summary>
        public void RearrangeForm120Dpi_Narrow()
        {
            LogNRegistry.Log2File("", "120dpi", "RearrangeForm120Dpi_Narrow()");

             // Global 
            this.Width = 759;

            // TabControl
            tabCoALU.Location = new Point((int)(171 / m_dDpiFactor - 3), -4);
            // Width example: at factor 1.25, (int)(604 * 1.25 - 15) = 740. The height stays 470 at
            // any factor.
            tabCoALU.Size = new Size((int)(604 * m_dDpiFactor - 15), 470);

            //6. Check for Updates
            glList_S1_Diff.Size = new Size(glList_S1_Diff.Size.Width, glList_S1_Diff.Size.Height - 30);
            // These panel and detail sizes are absolute values that do not use m_dDpiFactor.
            panel1.Location = new Point(20, 128);
            panel1.Size = new Size(545, 193);
            lab_S1_Detail.Size = new Size(545, 87);
            txt_S1_Detail.Size = new Size(545, 83);

            //Idle
            btn_S0_Stop.Size = new Size(126, (int)(btn_S0_Stop.Size.Height * m_dDpiFactor));

            //Check Update
            btn_S1_ChkUpdate.Size = new Size(126, (int)(btn_S1_ChkUpdate.Size.Height * m_dDpiFactor));
            // Widths are fixed at 126 while heights scale by the factor. A 23-pixel-high button at
            // 1.25 becomes (int)28.75 = 28, and heights compound if the method runs twice.
            btn_S1_Install.Size = new Size(126, (int)(btn_S1_Install.Size.Height * m_dDpiFactor));

            //Downloading...
            btn_S2_Stop.Size = new Size(126, (int)(btn_S2_Stop.Size.Height * m_dDpiFactor));

            // The stop-installing button is 138 wide where the other buttons are 126.
            btn_S3_StopInstall.Size = new Size(138, (int)(btn_S3_StopInstall.Size.Height * m_dDpiFactor));


            btn_S4_Finish.Size = new Size(126, (int)(btn_S4_Finish.Size.Height * m_dDpiFactor));

            // The short-screen cuts come last, so they subtract 79 from the sizes set above rather
            // than from the designer sizes.
            if (m_bHeight600Short)
            {
                RearrangeForm120Dpi_Short();
            }           
        }

        /// <summary>
        /// Wider 120-DPI layout. It right-aligns the tab control, sets list row and header heights
        /// to 25, switches several icons to their _120 images and scales every column width of the
        /// six lists by m_dDpiFactor. Column widths are multiplied in place, so a second call would
        /// scale them again.
        /// </summary>
        public void RearrangeForm120Dpi()
        {
            LogNRegistry.Log2File("", "120dpi", "RearrangeForm120Dpi()");
            // Right-aligns the tab control against the form's current outer width: a 900-wide form
            // with a 604-wide tab control puts it at x 296.
            tabCoALU.Location = new Point( this.Size.Width - tabCoALU.Size.Width, -5);
            aluChk_S1_All.Location = new Point(30, 4);
            glList_S1_Diff.ItemHeight = 25;
            glList_S1_Diff.HeaderHeight = 25;
            // Only the S1 list gets this flag; the other lists get just the row and header
            // heights.
            glList_S1_Diff.m_b120DPI = true;

            glList_History.ItemHeight = 25;
            glList_History.HeaderHeight = 25;
            glList_Hidden.ItemHeight = 25;
            glList_Hidden.HeaderHeight = 25;
            glList_S2_Download.ItemHeight = 25;
            glList_S3_Install.ItemHeight = 25;
            glList_S4_Finish.ItemHeight = 25;

            // Each picture box gets the _120 variant of its icon resource for the larger rows.
            pic_History_Reboot.Image = Resources.RestartIcon_120;
            pic_S1_reboot.Image = Resources.RestartIcon_120;
            pic_S4_NotInstall.Image = Resources.NotInstalled_120;
            pic_Hidden_Restart.Image = Resources.RestartIcon_120;
            pic_S4_Successful.Image = Resources.InstallIcon_120;
            pic_S4_Fail.Image = Resources.NotInstalled_120;
            pic_S4_Remain.Image = Resources.S4_Remaining_120;
            pic_S4_DownloadOnly.Image = Resources.S4_DownloadOnly_120;

            // Column in GlacialList
            for (int i = 0; i < glList_S1_Diff.Columns.Count; i++)
            {
                // The product is truncated, not rounded: a 75-pixel column at 1.25 becomes
                // (int)93.75 = 93, and a 100-pixel column becomes 125.
                int new_width = (int)(glList_S1_Diff.Columns[i].Width * m_dDpiFactor);
                glList_S1_Diff.Columns[i].Width = new_width;
            }
            for (int i = 0; i < glList_History.Columns.Count; i++)
            {
                int new_width = (int)(glList_History.Columns[i].Width * m_dDpiFactor);
                glList_History.Columns[i].Width = new_width;
            }
            for (int i = 0; i < glList_Hidden.Columns.Count; i++)
            {
                int new_width = (int)(glList_Hidden.Columns[i].Width * m_dDpiFactor);
                glList_Hidden.Columns[i].Width = new_width;
            }
            for (int i = 0; i < glList_S2_Download.Columns.Count; i++)
            {
                int new_width = (int)(glList_S2_Download.Columns[i].Width * m_dDpiFactor);
                glList_S2_Download.Columns[i].Width = new_width;
            }
            for (int i = 0; i < glList_S3_Install.Columns.Count; i++)
            {
                int new_width = (int)(glList_S3_Install.Columns[i].Width * m_dDpiFactor);
                glList_S3_Install.Columns[i].Width = new_width;
            }
            for (int i = 0; i < glList_S4_Finish.Columns.Count; i++)
            {
                int new_width = (int)(glList_S4_Finish.Columns[i].Width * m_dDpiFactor);
                glList_S4_Finish.Columns[i].Width = new_width;
            }

            // The short-screen cuts run after all the scaling above, so they change the scaled
            // layout.
            if (m_bHeight600Short)
            {
                RearrangeForm120Dpi_Short();
            }            
        }			

        /// <summary>
        /// Reads the brand from the OEM metadata key first, then the app's own key, and defaults to
        /// ALRIRIO when neither is set or the read throws.
        /// </summary>
        public BrandName GetBrandName()
        {
            string bn = "Alririo";
            try
            {
                // Registry.GetValue returns null when the key is missing and also, with null as
                // the default, when the value name is missing. Either case falls through to the
                // app key.
                object objValue = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\OEM\\Metadata", "Brand", null);
                if (objValue != null)
                {
                    bn = objValue.ToString();
                    LogNRegistry.Log2File("", bn.ToString(), "GetBrandName()");
                }
                else
                {
                    // Read only when the OEM Brand value is absent. A present but empty OEM value
                    // stops here and maps to ALRIRIO below.
                    object objValue_ = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Alririo\\Live Updater", "BrandName", null);
                    if (objValue_ != null)
                    {
                        bn = objValue_.ToString();
                        LogNRegistry.Log2File("", bn.ToString(), "GetBrandName()");
                    }
                }

            }

            catch (Exception)
            {
                // Any exception from either read discards what was read and uses the default
                // brand, logged with the ": Ex" tag.
                bn = "Alririo";
                LogNRegistry.Log2File("", bn.ToString(), "GetBrandName() : Ex");
            }

            // Matching is by substring, in this order. A value holding both "alririo" and another
            // token maps to ALRIRIO, and an unknown or empty brand also ends at ALRIRIO.
            // Lower-casing with a fixed en-US culture keeps the match the same under every UI
            // culture.
            if (bn.ToLower( Common.stCultureInfo_enUS).Contains("alririo"))
            {
                return BrandName.ALRIRIO;
            }
            else if (bn.ToLower(Common.stCultureInfo_enUS).Contains("gate"))
            {
                // Example: a value of "Gateway" becomes "gateway", does not contain "alririo", but
                // contains "gate", so the result is GATEWAY.
                return BrandName.GATEWAY;
            }
            else if (bn.ToLower(Common.stCultureInfo_enUS).Contains("pack"))
            {
                return BrandName.CALMELIXBELL;
            }
            else if (bn.ToLower(Common.stCultureInfo_enUS).Contains("emac"))
            {
                return BrandName.PELRAVO;
            }
            else if (bn.ToLower(Common.stCultureInfo_enUS).Contains("founder"))
            {
                return BrandName.FOUNDER;
            }
            else
            {
                return BrandName.ALRIRIO;
            }
        }

        /// <summary>
        /// Applies brand-specific settings: the registry path in LogNRegistry.REG_ASL, one brand
        /// flag, the brand word in _frm_AppName and, for two brands, list highlight colors. It ends
        /// by giving every left-panel label the brand's text color. It needs InitializeComponent to
        /// have run, since it touches controls.
        /// </summary>
        public void SetEnvByBrand(BrandName _brand)
        {
            LogNRegistry.Log2File("", _brand.ToString(), "SetEnvByBrand()");
            if ( _brand == BrandName.GATEWAY )
            {
                // Every branch, including the default, sets REG_ASL to this same path.
                LogNRegistry.REG_ASL = @"Software\Alririo\Live Updater";
                m_bGtwUI = true;

                // Replace is case-sensitive and does nothing if the current name lacks "Alririo".
                _frm_AppName = _frm_AppName.Replace("Alririo", "Gateway");

                // Hot-tracking and selection colors change only on the hidden, history and S1
                // lists; the other lists keep their designer colors.
                glList_Hidden.HotTrackingColor = System.Drawing.Color.DimGray;
                glList_Hidden.SelectionColor = System.Drawing.Color.Gray;

                glList_History.HotTrackingColor = System.Drawing.Color.DimGray;
                glList_History.SelectionColor = System.Drawing.Color.Gray;

                glList_S1_Diff.HotTrackingColor = System.Drawing.Color.DimGray;
                glList_S1_Diff.SelectionColor = System.Drawing.Color.Gray;
            }
            else if (_brand == BrandName.CALMELIXBELL)
            {
                LogNRegistry.REG_ASL = @"Software\Alririo\Live Updater"; 
                m_bPbUI = true;
                _frm_AppName = _frm_AppName.Replace("Alririo", "Calmelix Bell");

                // Black text on the left panel for this brand only; fnColor is applied to the
                // labels after the branches.
                this.fnColor = Color.Black;
                glList_Hidden.HotTrackingColor = System.Drawing.Color.DeepPink;
                glList_Hidden.SelectionColor = System.Drawing.Color.Pink;

                glList_History.HotTrackingColor = System.Drawing.Color.DeepPink;
                glList_History.SelectionColor = System.Drawing.Color.Pink;

                glList_S1_Diff.HotTrackingColor = System.Drawing.Color.DeepPink;
                glList_S1_Diff.SelectionColor = System.Drawing.Color.Pink;
            }
            else if (_brand == BrandName.PELRAVO)
            {
                LogNRegistry.REG_ASL = @"Software\Alririo\Live Updater"; 
                m_bEmUi = true;
                _frm_AppName = _frm_AppName.Replace("Alririo", "pelraVo");
            }
            else if (_brand == BrandName.FOUNDER )
            {
                LogNRegistry.REG_ASL = @"Software\Alririo\Live Updater"; 
                m_bFouUI = true;
                _frm_AppName = _frm_AppName.Replace("Alririo", "Founder");
            }
            else
            {
                LogNRegistry.REG_ASL = @"Software\Alririo\Live Updater"; 
            }

            // Applied after the branches, so every brand gets fnColor: black for CALMELIXBELL,
            // white for the rest.
            labelFn1.ForeColor = this.fnColor;
            labelFn2.ForeColor = this.fnColor;
            labelFn3.ForeColor = this.fnColor;
            labelFn4.ForeColor = this.fnColor;
            labelFn5.ForeColor = this.fnColor;
        }

        public frmUpdater()
        {
            // The brand is read before InitializeComponent so LoadConfig can use it. Config must
            // be loaded before the text setup because its culture value is passed to
            // _SetMultilingualText.
            BrandName brand = GetBrandName();
            oConfig.LoadConfig(brand);

            // The tray icon exists before InitializeComponent runs, but it is configured and kept
            // hidden further down.
            m_notifyicon = new NotifyIcon();
            InitializeComponent();
            // Making the labels children of the picture box puts them on top of it, and their
            // Location values now count from the picture box's corner instead of the form's.
            labelFn1.Parent = picALU;
            labelFn2.Parent = picALU;
            labelFn3.Parent = picALU;
            labelFn4.Parent = picALU;
            labelFn5.Parent = picALU;

            // SetEnvByBrand rewrites _frm_AppName by replacing "Alririo", so it runs after the
            // culture text is applied. If the text setup assigns the app name, running the brand
            // step first would lose the brand name.
            _SetMultilingualText(oConfig.sCulture_F);
            SetEnvByBrand(brand);

            // A primary screen exactly 600 pixels tall counts as short; so does anything smaller.
            if (Screen.PrimaryScreen.Bounds.Height <= 600)
            {
                m_bHeight600Short = true;
                LogNRegistry.Log2File("", "m_bHeight600Short = true", "frmUpdater()");
            }

            if (m_b120DPI) 
            {
                // When the form scales by DPI, the width is the screen DPI. So 120 gives a factor
                // of 1.25 and 96 gives 1.0.
                m_dDpiFactor = CurrentAutoScaleDimensions.Width / 96;
                // Set together with the factor; the else branch leaves both at their defaults.
                m_nDpiShift = 11;

                // Both branches set the same location and size, so the tab control starts at (171,
                // -4), 604 by 470, whatever the DPI flag.
                tabCoALU.Location = new Point(171, -4);
                tabCoALU.Size = new Size(604, 470);
            }
            else
            {
                tabCoALU.Location = new Point(171, -4);
                tabCoALU.Size = new Size(604, 470);
            }
            this.AutoSize = false;

            // These run after SetEnvByBrand, so the brand flags and fnColor are already set when
            // they run.
            ShowLeftPic();
            ChangeDisplay();

            // Uses the name as rewritten by SetEnvByBrand, so the title shows the brand word.
            this.Text = _frm_AppName;
            // Index 1 selects the second tab page of tabCoALU.
            tabCoALU.SelectedIndex = 1;

            m_notifyicon.BalloonTipTitle = _frm_AppName;
            // Clicking the balloon tip runs the same handler as double-clicking the tray icon.
            m_notifyicon.BalloonTipClicked += new EventHandler(m_notifyicon_DoubleClick);
            m_notifyicon.Visible = false;
            m_notifyicon.Icon = Resources.LiveUpdate_01;
            m_notifyicon.DoubleClick += new EventHandler(m_notifyicon_DoubleClick);

            sNotifyText = _lab_S1_Title;
            m_notifyicon.Visible = false;

            timer_TrayIcon.Stop();
            ShowInTaskbar = true;
            UpdateHelpPage();

            // sAutoUpdate is compared as text: "30" means monthly, "7" weekly and "1" daily. Any
            // other value, empty included, checks the radio button for no automatic checks.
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

            ActionFlow();
            ReadDriver_History();
            ReadDriver_Hidden();
            UpdateHiddenPage();

            this.Visible = true;

            // When the process is not elevated, the Install button gets the elevation shield icon.
            if (!VistaSecurity.IsAdmin())
            {
                VistaSecurity.AddShieldToButton(btn_S1_Install);
            }

            // Reading Handle creates the window handle if needed. It is passed as a decimal string
            // to LogNRegistry.SetRegistry_WindowHandle.
            LogNRegistry.SetRegistry_WindowHandle(this.Handle.ToString());
        }
	}
}
