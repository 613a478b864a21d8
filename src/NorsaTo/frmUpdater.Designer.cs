using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using Microsoft.Win32;
using SolneRen;
using GlacialComponents.Controls;

namespace NorsaTo
{
    /// <summary>
    /// frmUpdater is a class of handling view and event handling.
    /// </summary>
    /// 
    public partial class frmUpdater : Form
    {
        /// <summary>
        /// To modify gui.
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdater));
            GlacialComponents.Controls.GLColumn glColumn1 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn2 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn3 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn4 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn5 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn6 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn7 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn8 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn9 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn10 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn11 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn12 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn13 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn14 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn15 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn16 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn17 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn18 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn19 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn20 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn21 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn22 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn23 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn24 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn25 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn26 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn27 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn28 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn29 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn30 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn31 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn32 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn33 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn34 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn35 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn36 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn37 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn38 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn39 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn40 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn41 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn42 = new GlacialComponents.Controls.GLColumn();
            GlacialComponents.Controls.GLColumn glColumn43 = new GlacialComponents.Controls.GLColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer_TrayIcon = new System.Windows.Forms.Timer(this.components);
            this.picALU = new System.Windows.Forms.PictureBox();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.tabPage_Help = new System.Windows.Forms.TabPage();
            this.webBrowser_help = new System.Windows.Forms.WebBrowser();
            this.tab_Hide = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.glList_Hidden = new GlacialComponents.Controls.GlacialList();
            this.pic_Hidden_Restart = new System.Windows.Forms.PictureBox();
            this.lab_Hide_RebootNeed = new System.Windows.Forms.Label();
            this.txt_Hide_Detail = new System.Windows.Forms.TextBox();
            this.lab_Hide_Title = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pic_S4_DownloadOnly = new System.Windows.Forms.PictureBox();
            this.pic_S4_Remain = new System.Windows.Forms.PictureBox();
            this.pic_S4_Fail = new System.Windows.Forms.PictureBox();
            this.pic_S4_Successful = new System.Windows.Forms.PictureBox();
            this.label_Sum_DownloadOnly_Count = new System.Windows.Forms.Label();
            this.label_Sum_Remain_Count = new System.Windows.Forms.Label();
            this.label_Sum_Fail_Count = new System.Windows.Forms.Label();
            this.label_Sum_Success_Count = new System.Windows.Forms.Label();
            this.label_Sum_DownloadOnly = new System.Windows.Forms.Label();
            this.label_Sum_Remain = new System.Windows.Forms.Label();
            this.label_Sum_Fail = new System.Windows.Forms.Label();
            this.label_Sum_Success = new System.Windows.Forms.Label();
            this.label_UpdateSummary = new System.Windows.Forms.Label();
            this.lab_S4_NotInstall = new System.Windows.Forms.Label();
            this.btn_S4_Finish = new System.Windows.Forms.Button();
            this.pic_S4_NotInstall = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.glList_S4_Finish = new GlacialComponents.Controls.GlacialList();
            this.tabStatus3 = new System.Windows.Forms.TabPage();
            this.btn_S3_StopInstall = new System.Windows.Forms.Button();
            this.lab_S3_Status = new System.Windows.Forms.Label();
            this.lab_3_Title = new System.Windows.Forms.Label();
            this.pBar_S3 = new System.Windows.Forms.ProgressBar();
            this.glList_S3_Install = new GlacialComponents.Controls.GlacialList();
            this.tabStep4 = new System.Windows.Forms.TabPage();
            this.pic_History_Reboot = new System.Windows.Forms.PictureBox();
            this.lab_History_Reboot = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.glList_History = new GlacialComponents.Controls.GlacialList();
            this.txt_history_Description = new System.Windows.Forms.TextBox();
            this.lab_History_Title = new System.Windows.Forms.Label();
            this.tabStep3 = new System.Windows.Forms.TabPage();
            this.lab_S2_Status = new System.Windows.Forms.Label();
            this.lab_S2_Title = new System.Windows.Forms.Label();
            this.btn_S2_Stop = new System.Windows.Forms.Button();
            this.prog_S2_Current = new System.Windows.Forms.ProgressBar();
            this.glList_S2_Download = new GlacialComponents.Controls.GlacialList();
            this.tabStep2 = new System.Windows.Forms.TabPage();
            this.btn_S1_ChkUpdate = new System.Windows.Forms.Button();
            this.lab_S1_reboot = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.aluChk_S1_All = new System.Windows.Forms.CheckBox();
            this.glList_S1_Diff = new GlacialComponents.Controls.GlacialList();
            this.txt_S1_Detail = new System.Windows.Forms.TextBox();
            this.lab_S1_Title = new System.Windows.Forms.Label();
            this.btn_S1_Install = new System.Windows.Forms.Button();
            this.lab_S1_Detail = new System.Windows.Forms.Label();
            this.pic_S1_reboot = new System.Windows.Forms.PictureBox();
            this.tabStep1 = new System.Windows.Forms.TabPage();
            this.btn_S0_Stop = new System.Windows.Forms.Button();
            this.lab_S0_Title = new System.Windows.Forms.Label();
            this.lab_S0_Data = new System.Windows.Forms.Label();
            this.pBar_S0 = new System.Windows.Forms.ProgressBar();
            this.tabStep0 = new System.Windows.Forms.TabPage();
            this.lbl_Line = new System.Windows.Forms.Label();
            this.rab_set_Not = new System.Windows.Forms.RadioButton();
            this.rad_set_Day = new System.Windows.Forms.RadioButton();
            this.rad_Set_Week = new System.Windows.Forms.RadioButton();
            this.rad_Set_Month = new System.Windows.Forms.RadioButton();
            this.lab_Setting_Data = new System.Windows.Forms.Label();
            this.lab_Setting_Title = new System.Windows.Forms.Label();
            this.tabCoALU = new System.Windows.Forms.TabControl();
            this.imageList_Priority = new System.Windows.Forms.ImageList(this.components);
            this.labelFn1 = new System.Windows.Forms.Label();
            this.labelFn2 = new System.Windows.Forms.Label();
            this.labelFn3 = new System.Windows.Forms.Label();
            this.labelFn4 = new System.Windows.Forms.Label();
            this.labelFn5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picALU)).BeginInit();
            this.tabPage_Help.SuspendLayout();
            this.tab_Hide.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Hidden_Restart)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_DownloadOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Remain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Fail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Successful)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_NotInstall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabStatus3.SuspendLayout();
            this.tabStep4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_History_Reboot)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabStep3.SuspendLayout();
            this.tabStep2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S1_reboot)).BeginInit();
            this.tabStep1.SuspendLayout();
            this.tabStep0.SuspendLayout();
            this.tabCoALU.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "RestartIcon.png");
            this.imageList1.Images.SetKeyName(1, "DownloadIcon_Arrow.png");
            this.imageList1.Images.SetKeyName(2, "DownloadIcon.png");
            this.imageList1.Images.SetKeyName(3, "InstallIcon_Arrow.png");
            this.imageList1.Images.SetKeyName(4, "InstallIcon.png");
            this.imageList1.Images.SetKeyName(5, "NotInstalled.png");
            this.imageList1.Images.SetKeyName(6, "S4_DownloadOnly.png");
            this.imageList1.Images.SetKeyName(7, "Icon_Optional.png");
            this.imageList1.Images.SetKeyName(8, "Icon_Recommend.png");
            this.imageList1.Images.SetKeyName(9, "Icon_Important.png");
            this.imageList1.Images.SetKeyName(10, "Icon_Patch.png");
            this.imageList1.Images.SetKeyName(11, "RestartIcon_120.png");
            this.imageList1.Images.SetKeyName(12, "DownloadIcon_Arrow_120.png");
            this.imageList1.Images.SetKeyName(13, "DownloadIcon_120.png");
            this.imageList1.Images.SetKeyName(14, "InstallIcon_Arrow_120.png");
            this.imageList1.Images.SetKeyName(15, "InstallIcon_120.png");
            this.imageList1.Images.SetKeyName(16, "NotInstalled_120.png");
            this.imageList1.Images.SetKeyName(17, "S4_DownloadOnly_120.png");
            this.imageList1.Images.SetKeyName(18, "Icon_Optional.png");
            this.imageList1.Images.SetKeyName(19, "Icon_Recommend_120.png");
            this.imageList1.Images.SetKeyName(20, "Icon_Important_120.png");
            this.imageList1.Images.SetKeyName(21, "Icon_Patch_120.png");
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer_TrayIcon
            // 
            this.timer_TrayIcon.Interval = 300;
            this.timer_TrayIcon.Tick += new System.EventHandler(this.timer_TrayIcon_Tick);
            // 
            // picALU
            // 
            this.picALU.BackColor = System.Drawing.Color.Transparent;
            this.picALU.ErrorImage = null;
            this.picALU.Image = ((System.Drawing.Image)(resources.GetObject("picALU.Image")));
            this.picALU.Location = new System.Drawing.Point(0, 0);
            this.picALU.Name = "picALU";
            this.picALU.Size = new System.Drawing.Size(200, 463);
            this.picALU.TabIndex = 6;
            this.picALU.TabStop = false;
            this.picALU.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picALU_MouseClick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // tabPage_Help
            // 
            this.tabPage_Help.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_Help.Controls.Add(this.webBrowser_help);
            this.tabPage_Help.Location = new System.Drawing.Point(22, 4);
            this.tabPage_Help.Name = "tabPage_Help";
            this.tabPage_Help.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Help.Size = new System.Drawing.Size(578, 462);
            this.tabPage_Help.TabIndex = 16;
            this.tabPage_Help.Text = "Help";
            // 
            // webBrowser_help
            // 
            this.webBrowser_help.Location = new System.Drawing.Point(17, 12);
            this.webBrowser_help.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_help.Name = "webBrowser_help";
            this.webBrowser_help.Size = new System.Drawing.Size(553, 438);
            this.webBrowser_help.TabIndex = 0;
            // 
            // tab_Hide
            // 
            this.tab_Hide.BackColor = System.Drawing.SystemColors.Control;
            this.tab_Hide.Controls.Add(this.panel3);
            this.tab_Hide.Controls.Add(this.pic_Hidden_Restart);
            this.tab_Hide.Controls.Add(this.lab_Hide_RebootNeed);
            this.tab_Hide.Controls.Add(this.txt_Hide_Detail);
            this.tab_Hide.Controls.Add(this.lab_Hide_Title);
            this.tab_Hide.Location = new System.Drawing.Point(22, 4);
            this.tab_Hide.Name = "tab_Hide";
            this.tab_Hide.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Hide.Size = new System.Drawing.Size(578, 462);
            this.tab_Hide.TabIndex = 15;
            this.tab_Hide.Text = "Hide";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.glList_Hidden);
            this.panel3.Location = new System.Drawing.Point(20, 64);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(545, 223);
            this.panel3.TabIndex = 43;
            // 
            // glList_Hidden
            // 
            this.glList_Hidden.AllowColumnResize = false;
            this.glList_Hidden.AllowMultiselect = false;
            this.glList_Hidden.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_Hidden.AlternatingColors = false;
            this.glList_Hidden.AutoHeight = false;
            this.glList_Hidden.BackColor = System.Drawing.SystemColors.HighlightText;
            this.glList_Hidden.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.glList_Hidden.BackgroundStretchToFit = true;
            glColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn1.CheckBoxes = false;
            glColumn1.ImageIndex = -1;
            glColumn1.Name = "col_Check";
            glColumn1.NumericSort = false;
            glColumn1.Text = "";
            glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn1.Width = 20;
            glColumn2.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn2.CheckBoxes = false;
            glColumn2.ImageIndex = -1;
            glColumn2.Name = "col_Version";
            glColumn2.NumericSort = false;
            glColumn2.Text = "Name";
            glColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn2.Width = 300;
            glColumn3.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn3.CheckBoxes = false;
            glColumn3.ImageIndex = -1;
            glColumn3.Name = "col_Size";
            glColumn3.NumericSort = false;
            glColumn3.Text = "Version";
            glColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn3.Width = 86;
            glColumn4.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn4.CheckBoxes = false;
            glColumn4.ImageIndex = -1;
            glColumn4.Name = "col_Sizex";
            glColumn4.NumericSort = false;
            glColumn4.Text = "Size";
            glColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            glColumn4.Width = 86;
            glColumn5.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn5.CheckBoxes = false;
            glColumn5.ImageIndex = -1;
            glColumn5.Name = "col_Sizexx";
            glColumn5.NumericSort = false;
            glColumn5.Text = "";
            glColumn5.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn5.Width = 0;
            this.glList_Hidden.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn1,
            glColumn2,
            glColumn3,
            glColumn4,
            glColumn5});
            this.glList_Hidden.ControlStyle = GlacialComponents.Controls.GLControlStyles.XP;
            this.glList_Hidden.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_Hidden.FullRowSelect = true;
            this.glList_Hidden.GridColor = System.Drawing.Color.Black;
            this.glList_Hidden.GridLines = GlacialComponents.Controls.GLGridLines.gridHorizontal;
            this.glList_Hidden.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_Hidden.GridTypes = GlacialComponents.Controls.GLGridTypes.gridNormal;
            this.glList_Hidden.HeaderHeight = 20;
            this.glList_Hidden.HeaderVisible = true;
            this.glList_Hidden.HeaderWordWrap = false;
            this.glList_Hidden.HotColumnTracking = false;
            this.glList_Hidden.HotItemTracking = true;
            this.glList_Hidden.HotTrackingColor = System.Drawing.Color.FromArgb(131, 184, 26);
            this.glList_Hidden.HoverEvents = false;
            this.glList_Hidden.HoverTime = 1;
            this.glList_Hidden.ImageList = this.imageList1;
            this.glList_Hidden.ItemDisplay = 2;
            this.glList_Hidden.ItemHeight = 20;
            this.glList_Hidden.ItemWordWrap = false;
            this.glList_Hidden.Location = new System.Drawing.Point(1, 0);
            this.glList_Hidden.Name = "glList_Hidden";
            this.glList_Hidden.Selectable = true;
            this.glList_Hidden.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_Hidden.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_Hidden.ShowBorder = false;
            this.glList_Hidden.ShowFocusRect = false;
            this.glList_Hidden.Size = new System.Drawing.Size(542, 221);
            this.glList_Hidden.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_Hidden.SuperFlatHeaderColor = System.Drawing.SystemColors.Control;
            this.glList_Hidden.TabIndex = 46;
            this.glList_Hidden.Text = "glacialList2";
            this.glList_Hidden.Click += new System.EventHandler(this.glList_Hidden_Click);
            this.glList_Hidden.SelectedIndexChanged += new GlacialComponents.Controls.GlacialList.ClickedEventHandler(this.glList_Hidden_SelectedIndexChanged);
            this.glList_Hidden.KeyDown += new System.Windows.Forms.KeyEventHandler(this.glList_Hidden_KeyDown);
            // 
            // pic_Hidden_Restart
            // 
            this.pic_Hidden_Restart.Image = global::NorsaTo.Properties.Resources.RestartIcon;
            this.pic_Hidden_Restart.Location = new System.Drawing.Point(20, 434);
            this.pic_Hidden_Restart.Name = "pic_Hidden_Restart";
            this.pic_Hidden_Restart.Size = new System.Drawing.Size(16, 16);
            this.pic_Hidden_Restart.TabIndex = 42;
            this.pic_Hidden_Restart.TabStop = false;
            // 
            // lab_Hide_RebootNeed
            // 
            this.lab_Hide_RebootNeed.AutoSize = true;
            this.lab_Hide_RebootNeed.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_Hide_RebootNeed.Location = new System.Drawing.Point(43, 434);
            this.lab_Hide_RebootNeed.Name = "lab_Hide_RebootNeed";
            this.lab_Hide_RebootNeed.Size = new System.Drawing.Size(78, 13);
            this.lab_Hide_RebootNeed.TabIndex = 41;
            this.lab_Hide_RebootNeed.Text = "reboot needed";
            this.lab_Hide_RebootNeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Hide_Detail
            // 
            this.txt_Hide_Detail.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_Hide_Detail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Hide_Detail.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txt_Hide_Detail.Location = new System.Drawing.Point(20, 299);
            this.txt_Hide_Detail.Multiline = true;
            this.txt_Hide_Detail.Name = "txt_Hide_Detail";
            this.txt_Hide_Detail.ReadOnly = true;
            this.txt_Hide_Detail.Size = new System.Drawing.Size(545, 120);
            this.txt_Hide_Detail.TabIndex = 40;
            this.txt_Hide_Detail.TabStop = false;
            // 
            // lab_Hide_Title
            // 
            this.lab_Hide_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_Hide_Title.Location = new System.Drawing.Point(20, 18);
            this.lab_Hide_Title.Name = "lab_Hide_Title";
            this.lab_Hide_Title.Size = new System.Drawing.Size(545, 17);
            this.lab_Hide_Title.TabIndex = 38;
            this.lab_Hide_Title.Text = "Restore hidden update";
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.pic_S4_DownloadOnly);
            this.tabPage1.Controls.Add(this.pic_S4_Remain);
            this.tabPage1.Controls.Add(this.pic_S4_Fail);
            this.tabPage1.Controls.Add(this.pic_S4_Successful);
            this.tabPage1.Controls.Add(this.label_Sum_DownloadOnly_Count);
            this.tabPage1.Controls.Add(this.label_Sum_Remain_Count);
            this.tabPage1.Controls.Add(this.label_Sum_Fail_Count);
            this.tabPage1.Controls.Add(this.label_Sum_Success_Count);
            this.tabPage1.Controls.Add(this.label_Sum_DownloadOnly);
            this.tabPage1.Controls.Add(this.label_Sum_Remain);
            this.tabPage1.Controls.Add(this.label_Sum_Fail);
            this.tabPage1.Controls.Add(this.label_Sum_Success);
            this.tabPage1.Controls.Add(this.label_UpdateSummary);
            this.tabPage1.Controls.Add(this.lab_S4_NotInstall);
            this.tabPage1.Controls.Add(this.btn_S4_Finish);
            this.tabPage1.Controls.Add(this.pic_S4_NotInstall);
            this.tabPage1.Controls.Add(this.pictureBox2);
            this.tabPage1.Controls.Add(this.glList_S4_Finish);
            this.tabPage1.Location = new System.Drawing.Point(22, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(578, 462);
            this.tabPage1.TabIndex = 13;
            this.tabPage1.Text = "finish";
            // 
            // pic_S4_DownloadOnly
            // 
            this.pic_S4_DownloadOnly.Image = global::NorsaTo.Properties.Resources.S4_DownloadOnly;
            this.pic_S4_DownloadOnly.Location = new System.Drawing.Point(21, 93);
            this.pic_S4_DownloadOnly.Name = "pic_S4_DownloadOnly";
            this.pic_S4_DownloadOnly.Size = new System.Drawing.Size(16, 16);
            this.pic_S4_DownloadOnly.TabIndex = 56;
            this.pic_S4_DownloadOnly.TabStop = false;
            // 
            // pic_S4_Remain
            // 
            this.pic_S4_Remain.Image = global::NorsaTo.Properties.Resources.S4_Remaining;
            this.pic_S4_Remain.Location = new System.Drawing.Point(21, 74);
            this.pic_S4_Remain.Name = "pic_S4_Remain";
            this.pic_S4_Remain.Size = new System.Drawing.Size(16, 16);
            this.pic_S4_Remain.TabIndex = 55;
            this.pic_S4_Remain.TabStop = false;
            // 
            // pic_S4_Fail
            // 
            this.pic_S4_Fail.Image = global::NorsaTo.Properties.Resources.S4_NotInstalled;
            this.pic_S4_Fail.Location = new System.Drawing.Point(21, 55);
            this.pic_S4_Fail.Name = "pic_S4_Fail";
            this.pic_S4_Fail.Size = new System.Drawing.Size(16, 16);
            this.pic_S4_Fail.TabIndex = 54;
            this.pic_S4_Fail.TabStop = false;
            // 
            // pic_S4_Successful
            // 
            this.pic_S4_Successful.Image = global::NorsaTo.Properties.Resources.S4_InstallIcon;
            this.pic_S4_Successful.Location = new System.Drawing.Point(21, 36);
            this.pic_S4_Successful.Name = "pic_S4_Successful";
            this.pic_S4_Successful.Size = new System.Drawing.Size(16, 16);
            this.pic_S4_Successful.TabIndex = 53;
            this.pic_S4_Successful.TabStop = false;
            // 
            // label_Sum_DownloadOnly_Count
            // 
            this.label_Sum_DownloadOnly_Count.AutoSize = true;
            this.label_Sum_DownloadOnly_Count.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_DownloadOnly_Count.Location = new System.Drawing.Point(227, 95);
            this.label_Sum_DownloadOnly_Count.Name = "label_Sum_DownloadOnly_Count";
            this.label_Sum_DownloadOnly_Count.Size = new System.Drawing.Size(14, 14);
            this.label_Sum_DownloadOnly_Count.TabIndex = 52;
            this.label_Sum_DownloadOnly_Count.Text = "4";
            // 
            // label_Sum_Remain_Count
            // 
            this.label_Sum_Remain_Count.AutoSize = true;
            this.label_Sum_Remain_Count.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Remain_Count.Location = new System.Drawing.Point(227, 76);
            this.label_Sum_Remain_Count.Name = "label_Sum_Remain_Count";
            this.label_Sum_Remain_Count.Size = new System.Drawing.Size(14, 14);
            this.label_Sum_Remain_Count.TabIndex = 51;
            this.label_Sum_Remain_Count.Text = "3";
            // 
            // label_Sum_Fail_Count
            // 
            this.label_Sum_Fail_Count.AutoSize = true;
            this.label_Sum_Fail_Count.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Fail_Count.Location = new System.Drawing.Point(227, 57);
            this.label_Sum_Fail_Count.Name = "label_Sum_Fail_Count";
            this.label_Sum_Fail_Count.Size = new System.Drawing.Size(14, 14);
            this.label_Sum_Fail_Count.TabIndex = 50;
            this.label_Sum_Fail_Count.Text = "2";
            // 
            // label_Sum_Success_Count
            // 
            this.label_Sum_Success_Count.AutoSize = true;
            this.label_Sum_Success_Count.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Success_Count.Location = new System.Drawing.Point(227, 38);
            this.label_Sum_Success_Count.Name = "label_Sum_Success_Count";
            this.label_Sum_Success_Count.Size = new System.Drawing.Size(14, 14);
            this.label_Sum_Success_Count.TabIndex = 49;
            this.label_Sum_Success_Count.Text = "1";
            // 
            // label_Sum_DownloadOnly
            // 
            this.label_Sum_DownloadOnly.AutoSize = true;
            this.label_Sum_DownloadOnly.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_DownloadOnly.Location = new System.Drawing.Point(40, 95);
            this.label_Sum_DownloadOnly.Name = "label_Sum_DownloadOnly";
            this.label_Sum_DownloadOnly.Size = new System.Drawing.Size(95, 14);
            this.label_Sum_DownloadOnly.TabIndex = 48;
            this.label_Sum_DownloadOnly.Text = "Download only :";
            // 
            // label_Sum_Remain
            // 
            this.label_Sum_Remain.AutoSize = true;
            this.label_Sum_Remain.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Remain.Location = new System.Drawing.Point(40, 76);
            this.label_Sum_Remain.Name = "label_Sum_Remain";
            this.label_Sum_Remain.Size = new System.Drawing.Size(70, 14);
            this.label_Sum_Remain.TabIndex = 47;
            this.label_Sum_Remain.Text = "Remaining :";
            // 
            // label_Sum_Fail
            // 
            this.label_Sum_Fail.AutoSize = true;
            this.label_Sum_Fail.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Fail.Location = new System.Drawing.Point(40, 57);
            this.label_Sum_Fail.Name = "label_Sum_Fail";
            this.label_Sum_Fail.Size = new System.Drawing.Size(45, 14);
            this.label_Sum_Fail.TabIndex = 46;
            this.label_Sum_Fail.Text = "Failed :";
            // 
            // label_Sum_Success
            // 
            this.label_Sum_Success.AutoSize = true;
            this.label_Sum_Success.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_Sum_Success.Location = new System.Drawing.Point(40, 38);
            this.label_Sum_Success.Name = "label_Sum_Success";
            this.label_Sum_Success.Size = new System.Drawing.Size(71, 14);
            this.label_Sum_Success.TabIndex = 45;
            this.label_Sum_Success.Text = "Successful :";
            //
            // label_UpdateSummary
            //
            this.label_UpdateSummary.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label_UpdateSummary.ForeColor = System.Drawing.Color.Black;
            this.label_UpdateSummary.Location = new System.Drawing.Point(17, 12);
            this.label_UpdateSummary.Name = "label_UpdateSummary";
            this.label_UpdateSummary.Size = new System.Drawing.Size(144, 16);
            this.label_UpdateSummary.TabIndex = 44;
            this.label_UpdateSummary.Text = "Summary";
            // 
            // lab_S4_NotInstall
            // 
            this.lab_S4_NotInstall.AutoSize = true;
            this.lab_S4_NotInstall.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S4_NotInstall.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_S4_NotInstall.Location = new System.Drawing.Point(43, 432);
            this.lab_S4_NotInstall.Name = "lab_S4_NotInstall";
            this.lab_S4_NotInstall.Size = new System.Drawing.Size(95, 13);
            this.lab_S4_NotInstall.TabIndex = 42;
            this.lab_S4_NotInstall.Text = "Items not installed";
            this.lab_S4_NotInstall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_S4_NotInstall.Visible = false;
            // 
            // btn_S4_Finish
            // 
            this.btn_S4_Finish.Location = new System.Drawing.Point(435, 432);
            this.btn_S4_Finish.Name = "btn_S4_Finish";
            this.btn_S4_Finish.Size = new System.Drawing.Size(126, 21);
            this.btn_S4_Finish.TabIndex = 41;
            this.btn_S4_Finish.TabStop = false;
            this.btn_S4_Finish.Text = "Finish";
            this.btn_S4_Finish.UseVisualStyleBackColor = true;
            this.btn_S4_Finish.Click += new System.EventHandler(this.btn_S4_Finish_Click);
            // 
            // pic_S4_NotInstall
            // 
            this.pic_S4_NotInstall.Image = ((System.Drawing.Image)(resources.GetObject("pic_S4_NotInstall.Image")));
            this.pic_S4_NotInstall.Location = new System.Drawing.Point(21, 432);
            this.pic_S4_NotInstall.Name = "pic_S4_NotInstall";
            this.pic_S4_NotInstall.Size = new System.Drawing.Size(16, 16);
            this.pic_S4_NotInstall.TabIndex = 43;
            this.pic_S4_NotInstall.TabStop = false;
            this.pic_S4_NotInstall.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(399, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(66, 66);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 40;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // glList_S4_Finish
            // 
            this.glList_S4_Finish.AllowColumnResize = false;
            this.glList_S4_Finish.AllowMultiselect = false;
            this.glList_S4_Finish.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_S4_Finish.AlternatingColors = false;
            this.glList_S4_Finish.AutoHeight = false;
            this.glList_S4_Finish.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.glList_S4_Finish.BackgroundStretchToFit = true;
            glColumn6.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn6.CheckBoxes = false;
            glColumn6.ImageIndex = -1;
            glColumn6.Name = "col_Status";
            glColumn6.NumericSort = false;
            glColumn6.Text = "";
            glColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn6.Width = 20;
            glColumn7.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn7.CheckBoxes = false;
            glColumn7.ImageIndex = -1;
            glColumn7.Name = "col_Name";
            glColumn7.NumericSort = false;
            glColumn7.Text = "";
            glColumn7.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn7.Width = 300;
            glColumn8.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn8.CheckBoxes = false;
            glColumn8.ImageIndex = -1;
            glColumn8.Name = "col_version";
            glColumn8.NumericSort = false;
            glColumn8.Text = "";
            glColumn8.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn8.Width = 86;
            glColumn9.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn9.CheckBoxes = false;
            glColumn9.ImageIndex = -1;
            glColumn9.Name = "col_size";
            glColumn9.NumericSort = false;
            glColumn9.Text = "";
            glColumn9.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            glColumn9.Width = 86;
            glColumn10.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn10.CheckBoxes = false;
            glColumn10.ImageIndex = -1;
            glColumn10.Name = "col_Statusx";
            glColumn10.NumericSort = false;
            glColumn10.Text = "";
            glColumn10.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn10.Width = 20;
            glColumn11.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn11.CheckBoxes = false;
            glColumn11.ImageIndex = -1;
            glColumn11.Name = "col_sizex";
            glColumn11.NumericSort = false;
            glColumn11.Text = "";
            glColumn11.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn11.Width = 0;
            glColumn12.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn12.CheckBoxes = false;
            glColumn12.ImageIndex = -1;
            glColumn12.Name = "col_Statusxx";
            glColumn12.NumericSort = false;
            glColumn12.Text = "";
            glColumn12.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn12.Width = 0;
            glColumn13.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn13.CheckBoxes = false;
            glColumn13.ImageIndex = -1;
            glColumn13.Name = "col_sizexx";
            glColumn13.NumericSort = false;
            glColumn13.Text = "";
            glColumn13.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn13.Width = 0;
            glColumn14.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn14.CheckBoxes = false;
            glColumn14.ImageIndex = -1;
            glColumn14.Name = "col_Sizexx";
            glColumn14.NumericSort = false;
            glColumn14.Text = "";
            glColumn14.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn14.Width = 0;
            this.glList_S4_Finish.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn6,
            glColumn7,
            glColumn8,
            glColumn9,
            glColumn10,
            glColumn11,
            glColumn12,
            glColumn13,
            glColumn14});
            this.glList_S4_Finish.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.glList_S4_Finish.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_S4_Finish.FullRowSelect = true;
            this.glList_S4_Finish.GridColor = System.Drawing.Color.WhiteSmoke;
            this.glList_S4_Finish.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.glList_S4_Finish.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_S4_Finish.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.glList_S4_Finish.HeaderHeight = 0;
            this.glList_S4_Finish.HeaderVisible = false;
            this.glList_S4_Finish.HeaderWordWrap = false;
            this.glList_S4_Finish.HotColumnTracking = false;
            this.glList_S4_Finish.HotItemTracking = false;
            this.glList_S4_Finish.HotTrackingColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.glList_S4_Finish.HoverEvents = false;
            this.glList_S4_Finish.HoverTime = 1;
            this.glList_S4_Finish.ImageList = this.imageList1;
            this.glList_S4_Finish.ItemDisplay = 2;
            this.glList_S4_Finish.ItemHeight = 20;
            this.glList_S4_Finish.ItemWordWrap = false;
            this.glList_S4_Finish.Location = new System.Drawing.Point(20, 132);
            this.glList_S4_Finish.Name = "glList_S4_Finish";
            this.glList_S4_Finish.Selectable = false;
            this.glList_S4_Finish.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_S4_Finish.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_S4_Finish.ShowBorder = false;
            this.glList_S4_Finish.ShowFocusRect = false;
            this.glList_S4_Finish.Size = new System.Drawing.Size(545, 280);
            this.glList_S4_Finish.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_S4_Finish.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.glList_S4_Finish.TabIndex = 39;
            this.glList_S4_Finish.Text = "glacialList2";
            // 
            // tabStatus3
            // 
            this.tabStatus3.BackColor = System.Drawing.SystemColors.Control;
            this.tabStatus3.Controls.Add(this.btn_S3_StopInstall);
            this.tabStatus3.Controls.Add(this.lab_S3_Status);
            this.tabStatus3.Controls.Add(this.lab_3_Title);
            this.tabStatus3.Controls.Add(this.pBar_S3);
            this.tabStatus3.Controls.Add(this.glList_S3_Install);
            this.tabStatus3.Location = new System.Drawing.Point(22, 4);
            this.tabStatus3.Name = "tabStatus3";
            this.tabStatus3.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus3.Size = new System.Drawing.Size(578, 462);
            this.tabStatus3.TabIndex = 12;
            this.tabStatus3.Text = "Install";
            // 
            // btn_S3_StopInstall
            // 
            this.btn_S3_StopInstall.Location = new System.Drawing.Point(423, 429);
            this.btn_S3_StopInstall.Name = "btn_S3_StopInstall";
            this.btn_S3_StopInstall.Size = new System.Drawing.Size(138, 21);
            this.btn_S3_StopInstall.TabIndex = 33;
            this.btn_S3_StopInstall.TabStop = false;
            this.btn_S3_StopInstall.Text = "Stop Install";
            this.btn_S3_StopInstall.UseVisualStyleBackColor = true;
            this.btn_S3_StopInstall.Click += new System.EventHandler(this.btn_S3_StopInstall_Click);
            // 
            // lab_S3_Status
            // 
            this.lab_S3_Status.AutoSize = true;
            this.lab_S3_Status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S3_Status.Location = new System.Drawing.Point(20, 70);
            this.lab_S3_Status.Name = "lab_S3_Status";
            this.lab_S3_Status.Size = new System.Drawing.Size(38, 14);
            this.lab_S3_Status.TabIndex = 32;
            this.lab_S3_Status.Text = "label1";
            // 
            // lab_3_Title
            // 
            this.lab_3_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_3_Title.Location = new System.Drawing.Point(20, 18);
            this.lab_3_Title.Name = "lab_3_Title";
            this.lab_3_Title.Size = new System.Drawing.Size(545, 17);
            this.lab_3_Title.TabIndex = 31;
            this.lab_3_Title.Text = "Installing Updates";
            // 
            // pBar_S3
            // 
            this.pBar_S3.Location = new System.Drawing.Point(20, 46);
            this.pBar_S3.Name = "pBar_S3";
            this.pBar_S3.Size = new System.Drawing.Size(366, 14);
            this.pBar_S3.Step = 100;
            this.pBar_S3.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pBar_S3.TabIndex = 29;

            // 
            // glList_S3_Install
            // 
            this.glList_S3_Install.AllowColumnResize = false;
            this.glList_S3_Install.AllowMultiselect = false;
            this.glList_S3_Install.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_S3_Install.AlternatingColors = false;
            this.glList_S3_Install.AutoHeight = false;
            this.glList_S3_Install.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.glList_S3_Install.BackgroundStretchToFit = true;
            glColumn15.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn15.CheckBoxes = false;
            glColumn15.ImageIndex = -1;
            glColumn15.Name = "col_Status";
            glColumn15.NumericSort = false;
            glColumn15.Text = "";
            glColumn15.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn15.Width = 20;
            glColumn16.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn16.CheckBoxes = false;
            glColumn16.ImageIndex = -1;
            glColumn16.Name = "col_Name";
            glColumn16.NumericSort = false;
            glColumn16.Text = "";
            glColumn16.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn16.Width = 240;
            glColumn17.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn17.CheckBoxes = false;
            glColumn17.ImageIndex = -1;
            glColumn17.Name = "col_version";
            glColumn17.NumericSort = false;
            glColumn17.Text = "";
            glColumn17.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn17.Width = 86;
            glColumn18.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn18.CheckBoxes = false;
            glColumn18.ImageIndex = -1;
            glColumn18.Name = "col_size";
            glColumn18.NumericSort = false;
            glColumn18.Text = "";
            glColumn18.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            glColumn18.Width = 86;
            glColumn19.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn19.CheckBoxes = false;
            glColumn19.ImageIndex = -1;
            glColumn19.Name = "col_Statusx";
            glColumn19.NumericSort = false;
            glColumn19.Text = "";
            glColumn19.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn19.Width = 20;
            this.glList_S3_Install.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn15,
            glColumn16,
            glColumn17,
            glColumn18,
            glColumn19});
            this.glList_S3_Install.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.glList_S3_Install.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_S3_Install.FullRowSelect = true;
            this.glList_S3_Install.GridColor = System.Drawing.Color.WhiteSmoke;
            this.glList_S3_Install.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.glList_S3_Install.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_S3_Install.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.glList_S3_Install.HeaderHeight = 0;
            this.glList_S3_Install.HeaderVisible = false;
            this.glList_S3_Install.HeaderWordWrap = false;
            this.glList_S3_Install.HotColumnTracking = false;
            this.glList_S3_Install.HotItemTracking = false;
            this.glList_S3_Install.HotTrackingColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.glList_S3_Install.HoverEvents = false;
            this.glList_S3_Install.HoverTime = 1;
            this.glList_S3_Install.ImageList = this.imageList1;
            this.glList_S3_Install.ItemDisplay = 2;
            this.glList_S3_Install.ItemHeight = 20;
            this.glList_S3_Install.ItemWordWrap = false;
            this.glList_S3_Install.Location = new System.Drawing.Point(20, 95);
            this.glList_S3_Install.Name = "glList_S3_Install";
            this.glList_S3_Install.Selectable = false;
            this.glList_S3_Install.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_S3_Install.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_S3_Install.ShowBorder = false;
            this.glList_S3_Install.ShowFocusRect = false;
            this.glList_S3_Install.Size = new System.Drawing.Size(545, 323);
            this.glList_S3_Install.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_S3_Install.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.glList_S3_Install.TabIndex = 30;
            this.glList_S3_Install.Text = "glacialList2";
            // 
            // tabStep4
            // 
            this.tabStep4.BackColor = System.Drawing.SystemColors.Control;
            this.tabStep4.Controls.Add(this.pic_History_Reboot);
            this.tabStep4.Controls.Add(this.lab_History_Reboot);
            this.tabStep4.Controls.Add(this.panel2);
            this.tabStep4.Controls.Add(this.txt_history_Description);
            this.tabStep4.Controls.Add(this.lab_History_Title);
            this.tabStep4.Location = new System.Drawing.Point(22, 4);
            this.tabStep4.Name = "tabStep4";
            this.tabStep4.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep4.Size = new System.Drawing.Size(578, 462);
            this.tabStep4.TabIndex = 11;
            this.tabStep4.Text = "History";
            // 
            // pic_History_Reboot
            // 
            this.pic_History_Reboot.Image = global::NorsaTo.Properties.Resources.RestartIcon;
            this.pic_History_Reboot.Location = new System.Drawing.Point(20, 434);
            this.pic_History_Reboot.Name = "pic_History_Reboot";
            this.pic_History_Reboot.Size = new System.Drawing.Size(16, 16);
            this.pic_History_Reboot.TabIndex = 37;
            this.pic_History_Reboot.TabStop = false;
            // 
            // lab_History_Reboot
            // 
            this.lab_History_Reboot.AutoSize = true;
            this.lab_History_Reboot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_History_Reboot.Location = new System.Drawing.Point(43, 434);
            this.lab_History_Reboot.Name = "lab_History_Reboot";
            this.lab_History_Reboot.Size = new System.Drawing.Size(78, 13);
            this.lab_History_Reboot.TabIndex = 36;
            this.lab_History_Reboot.Text = "reboot needed";
            this.lab_History_Reboot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.glList_History);
            this.panel2.Location = new System.Drawing.Point(20, 64);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(545, 223);
            this.panel2.TabIndex = 22;
            // 
            // glList_History
            // 
            this.glList_History.AllowColumnResize = false;
            this.glList_History.AllowMultiselect = false;
            this.glList_History.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_History.AlternatingColors = false;
            this.glList_History.AutoHeight = false;
            this.glList_History.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.glList_History.BackgroundStretchToFit = true;
            glColumn20.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn20.CheckBoxes = false;
            glColumn20.ImageIndex = -1;
            glColumn20.Name = "col_Status";
            glColumn20.NumericSort = false;
            glColumn20.Text = "";
            glColumn20.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn20.Width = 20;
            glColumn21.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn21.CheckBoxes = false;
            glColumn21.ImageIndex = -1;
            glColumn21.Name = "col_Name";
            glColumn21.NumericSort = false;
            glColumn21.Text = "  Name";
            glColumn21.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn21.Width = 260;
            glColumn22.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn22.CheckBoxes = false;
            glColumn22.ImageIndex = -1;
            glColumn22.Name = "col_version";
            glColumn22.NumericSort = false;
            glColumn22.Text = "  Version";
            glColumn22.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn22.Width = 80;
            glColumn23.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn23.CheckBoxes = false;
            glColumn23.ImageIndex = -1;
            glColumn23.Name = "col_size";
            glColumn23.NumericSort = false;
            glColumn23.Text = "  Date Installed";
            glColumn23.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn23.Width = 145;
            glColumn24.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn24.CheckBoxes = false;
            glColumn24.ImageIndex = -1;
            glColumn24.Name = "col_Sizex";
            glColumn24.NumericSort = false;
            glColumn24.Text = "Desc";
            glColumn24.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn24.Width = 0;
            glColumn25.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn25.CheckBoxes = false;
            glColumn25.ImageIndex = -1;
            glColumn25.Name = "col_Sizexx";
            glColumn25.NumericSort = false;
            glColumn25.Text = "Status";
            glColumn25.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn25.Width = 20;
            this.glList_History.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn20,
            glColumn21,
            glColumn22,
            glColumn23,
            glColumn24,
            glColumn25});
            this.glList_History.ControlStyle = GlacialComponents.Controls.GLControlStyles.XP;
            this.glList_History.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_History.FullRowSelect = true;
            this.glList_History.GridColor = System.Drawing.Color.WhiteSmoke;
            this.glList_History.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.glList_History.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_History.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.glList_History.HeaderHeight = 20;
            this.glList_History.HeaderVisible = true;
            this.glList_History.HeaderWordWrap = false;
            this.glList_History.HotColumnTracking = false;
            this.glList_History.HotItemTracking = true;
            this.glList_History.HotTrackingColor = System.Drawing.Color.FromArgb(131, 184, 26);
            this.glList_History.HoverEvents = false;
            this.glList_History.HoverTime = 1;
            this.glList_History.ImageList = this.imageList1;
            this.glList_History.ItemDisplay = 2;
            this.glList_History.ItemHeight = 20;
            this.glList_History.ItemWordWrap = false;
            this.glList_History.Location = new System.Drawing.Point(1, 0);
            this.glList_History.Name = "glList_History";
            this.glList_History.Selectable = true;
            this.glList_History.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_History.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_History.ShowBorder = false;
            this.glList_History.ShowFocusRect = false;
            this.glList_History.Size = new System.Drawing.Size(542, 221);
            this.glList_History.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_History.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.glList_History.TabIndex = 19;
            this.glList_History.Text = "`";
            this.glList_History.Click += new System.EventHandler(this.glList_History_Click);
            this.glList_History.SelectedIndexChanged += new GlacialComponents.Controls.GlacialList.ClickedEventHandler(this.glList_History_SelectedIndexChanged);
            this.glList_History.KeyDown += new System.Windows.Forms.KeyEventHandler(this.glList_History_KeyDown);
            // 
            // txt_history_Description
            // 
            this.txt_history_Description.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_history_Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_history_Description.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txt_history_Description.Location = new System.Drawing.Point(20, 299);
            this.txt_history_Description.Multiline = true;
            this.txt_history_Description.Name = "txt_history_Description";
            this.txt_history_Description.ReadOnly = true;
            this.txt_history_Description.Size = new System.Drawing.Size(545, 120);
            this.txt_history_Description.TabIndex = 21;
            this.txt_history_Description.TabStop = false;
            // 
            // lab_History_Title
            // 
            this.lab_History_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_History_Title.Location = new System.Drawing.Point(20, 18);
            this.lab_History_Title.Name = "lab_History_Title";
            this.lab_History_Title.Size = new System.Drawing.Size(545, 17);
            this.lab_History_Title.TabIndex = 19;
            this.lab_History_Title.Text = "Update History";
            // 
            // tabStep3
            // 
            this.tabStep3.BackColor = System.Drawing.SystemColors.Control;
            this.tabStep3.Controls.Add(this.lab_S2_Status);
            this.tabStep3.Controls.Add(this.lab_S2_Title);
            this.tabStep3.Controls.Add(this.btn_S2_Stop);
            this.tabStep3.Controls.Add(this.prog_S2_Current);
            this.tabStep3.Controls.Add(this.glList_S2_Download);
            this.tabStep3.Location = new System.Drawing.Point(22, 4);
            this.tabStep3.Name = "tabStep3";
            this.tabStep3.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep3.Size = new System.Drawing.Size(578, 462);
            this.tabStep3.TabIndex = 9;
            this.tabStep3.Text = "dwonload";
            // 
            // lab_S2_Status
            // 
            this.lab_S2_Status.AutoSize = true;
            this.lab_S2_Status.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S2_Status.Location = new System.Drawing.Point(20, 70);
            this.lab_S2_Status.Name = "lab_S2_Status";
            this.lab_S2_Status.Size = new System.Drawing.Size(38, 14);
            this.lab_S2_Status.TabIndex = 26;
            this.lab_S2_Status.Text = "label1";
            // 
            // lab_S2_Title
            // 
            this.lab_S2_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S2_Title.Location = new System.Drawing.Point(20, 18);
            this.lab_S2_Title.Name = "lab_S2_Title";
            this.lab_S2_Title.Size = new System.Drawing.Size(545, 17);
            this.lab_S2_Title.TabIndex = 25;
            this.lab_S2_Title.Text = "Downloading Updates";
            // 
            // btn_S2_Stop
            // 
            this.btn_S2_Stop.Location = new System.Drawing.Point(439, 430);
            this.btn_S2_Stop.Name = "btn_S2_Stop";
            this.btn_S2_Stop.Size = new System.Drawing.Size(126, 21);
            this.btn_S2_Stop.TabIndex = 18;
            this.btn_S2_Stop.TabStop = false;
            this.btn_S2_Stop.Text = "Stop Download";
            this.btn_S2_Stop.UseVisualStyleBackColor = true;
            this.btn_S2_Stop.Click += new System.EventHandler(this.btn_S2_Stop_Click);
            // 
            // prog_S2_Current
            // 
            this.prog_S2_Current.Location = new System.Drawing.Point(20, 46);
            this.prog_S2_Current.Name = "prog_S2_Current";
            this.prog_S2_Current.Size = new System.Drawing.Size(366, 14);
            this.prog_S2_Current.Step = 100;
            this.prog_S2_Current.TabIndex = 16;
            // 
            // glList_S2_Download
            // 
            this.glList_S2_Download.AllowColumnResize = false;
            this.glList_S2_Download.AllowMultiselect = false;
            this.glList_S2_Download.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_S2_Download.AlternatingColors = false;
            this.glList_S2_Download.AutoHeight = false;
            this.glList_S2_Download.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.glList_S2_Download.BackgroundStretchToFit = true;
            glColumn26.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn26.CheckBoxes = false;
            glColumn26.ImageIndex = -1;
            glColumn26.Name = "col_Status";
            glColumn26.NumericSort = false;
            glColumn26.Text = "";
            glColumn26.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn26.Width = 20;
            glColumn27.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn27.CheckBoxes = false;
            glColumn27.ImageIndex = -1;
            glColumn27.Name = "col_Name";
            glColumn27.NumericSort = false;
            glColumn27.Text = "";
            glColumn27.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn27.Width = 300;
            glColumn28.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn28.CheckBoxes = false;
            glColumn28.ImageIndex = -1;
            glColumn28.Name = "col_version";
            glColumn28.NumericSort = false;
            glColumn28.Text = "";
            glColumn28.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn28.Width = 86;
            glColumn29.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn29.CheckBoxes = false;
            glColumn29.ImageIndex = -1;
            glColumn29.Name = "col_size";
            glColumn29.NumericSort = false;
            glColumn29.Text = "";
            glColumn29.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            glColumn29.Width = 86;
            glColumn30.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn30.CheckBoxes = false;
            glColumn30.ImageIndex = -1;
            glColumn30.Name = "col_Statusx";
            glColumn30.NumericSort = false;
            glColumn30.Text = "";
            glColumn30.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn30.Width = 20;
            glColumn31.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn31.CheckBoxes = false;
            glColumn31.ImageIndex = -1;
            glColumn31.Name = "col_sizex";
            glColumn31.NumericSort = false;
            glColumn31.Text = "";
            glColumn31.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn31.Width = 0;
            glColumn32.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn32.CheckBoxes = false;
            glColumn32.ImageIndex = -1;
            glColumn32.Name = "col_Statusxx";
            glColumn32.NumericSort = false;
            glColumn32.Text = "";
            glColumn32.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn32.Width = 0;
            glColumn33.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn33.CheckBoxes = false;
            glColumn33.ImageIndex = -1;
            glColumn33.Name = "col_sizexx";
            glColumn33.NumericSort = false;
            glColumn33.Text = "";
            glColumn33.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn33.Width = 0;
            glColumn34.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn34.CheckBoxes = false;
            glColumn34.ImageIndex = -1;
            glColumn34.Name = "col_Sizexx";
            glColumn34.NumericSort = false;
            glColumn34.Text = "";
            glColumn34.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn34.Width = 0;
            this.glList_S2_Download.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn26,
            glColumn27,
            glColumn28,
            glColumn29,
            glColumn30,
            glColumn31,
            glColumn32,
            glColumn33,
            glColumn34});
            this.glList_S2_Download.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
            this.glList_S2_Download.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_S2_Download.FullRowSelect = true;
            this.glList_S2_Download.GridColor = System.Drawing.Color.WhiteSmoke;
            this.glList_S2_Download.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
            this.glList_S2_Download.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_S2_Download.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
            this.glList_S2_Download.HeaderHeight = 0;
            this.glList_S2_Download.HeaderVisible = false;
            this.glList_S2_Download.HeaderWordWrap = false;
            this.glList_S2_Download.HotColumnTracking = false;
            this.glList_S2_Download.HotItemTracking = false;
            this.glList_S2_Download.HotTrackingColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.glList_S2_Download.HoverEvents = false;
            this.glList_S2_Download.HoverTime = 1;
            this.glList_S2_Download.ImageList = this.imageList1;
            this.glList_S2_Download.ItemDisplay = 2;
            this.glList_S2_Download.ItemHeight = 20;
            this.glList_S2_Download.ItemWordWrap = false;
            this.glList_S2_Download.Location = new System.Drawing.Point(20, 95);
            this.glList_S2_Download.Name = "glList_S2_Download";
            this.glList_S2_Download.Selectable = false;
            this.glList_S2_Download.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_S2_Download.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_S2_Download.ShowBorder = false;
            this.glList_S2_Download.ShowFocusRect = false;
            this.glList_S2_Download.Size = new System.Drawing.Size(545, 323);
            this.glList_S2_Download.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_S2_Download.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.glList_S2_Download.TabIndex = 17;
            this.glList_S2_Download.Text = "glacialList2";
            // 
            // tabStep2
            // 
            this.tabStep2.BackColor = System.Drawing.SystemColors.Control;
            this.tabStep2.Controls.Add(this.btn_S1_ChkUpdate);
            this.tabStep2.Controls.Add(this.lab_S1_reboot);
            this.tabStep2.Controls.Add(this.panel1);
            this.tabStep2.Controls.Add(this.txt_S1_Detail);
            this.tabStep2.Controls.Add(this.lab_S1_Title);
            this.tabStep2.Controls.Add(this.btn_S1_Install);
            this.tabStep2.Controls.Add(this.lab_S1_Detail);
            this.tabStep2.Controls.Add(this.pic_S1_reboot);
            this.tabStep2.Location = new System.Drawing.Point(22, 4);
            this.tabStep2.Name = "tabStep2";
            this.tabStep2.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep2.Size = new System.Drawing.Size(578, 462);
            this.tabStep2.TabIndex = 8;
            this.tabStep2.Text = "Main";
            // 
            // btn_S1_ChkUpdate
            // 
            this.btn_S1_ChkUpdate.Location = new System.Drawing.Point(306, 430);
            this.btn_S1_ChkUpdate.Name = "btn_S1_ChkUpdate";
            this.btn_S1_ChkUpdate.Size = new System.Drawing.Size(126, 21);
            this.btn_S1_ChkUpdate.TabIndex = 0;
            this.btn_S1_ChkUpdate.TabStop = false;
            this.btn_S1_ChkUpdate.Text = "Check for Update";
            this.btn_S1_ChkUpdate.UseVisualStyleBackColor = true;
            this.btn_S1_ChkUpdate.Click += new System.EventHandler(this.btn_S2_ChkUpdate_Click);
            // 
            // lab_S1_reboot
            // 
            this.lab_S1_reboot.AutoSize = true;
            this.lab_S1_reboot.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S1_reboot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_S1_reboot.Location = new System.Drawing.Point(42, 434);
            this.lab_S1_reboot.Name = "lab_S1_reboot";
            this.lab_S1_reboot.Size = new System.Drawing.Size(78, 13);
            this.lab_S1_reboot.TabIndex = 34;
            this.lab_S1_reboot.Text = "reboot needed";
            this.lab_S1_reboot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lab_S1_reboot.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.aluChk_S1_All);
            this.panel1.Controls.Add(this.glList_S1_Diff);
            this.panel1.Location = new System.Drawing.Point(20, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(545, 223);
            this.panel1.TabIndex = 33;
            // 
            // aluChk_S1_All
            // 
            this.aluChk_S1_All.Checked = true;
            this.aluChk_S1_All.CheckState = System.Windows.Forms.CheckState.Checked;
            this.aluChk_S1_All.Location = new System.Drawing.Point(24, 3);
            this.aluChk_S1_All.Name = "aluChk_S1_All";
            this.aluChk_S1_All.Size = new System.Drawing.Size(13, 13);
            this.aluChk_S1_All.TabIndex = 32;
            this.aluChk_S1_All.Text = "alU_CheckBox2";
            this.aluChk_S1_All.UseVisualStyleBackColor = true;
            this.aluChk_S1_All.Click += new System.EventHandler(this.aluChk_S2_All_Click);
            // 
            // glList_S1_Diff
            // 
            this.glList_S1_Diff.AllowColumnResize = false;
            this.glList_S1_Diff.AllowMultiselect = false;
            this.glList_S1_Diff.AlternateBackground = System.Drawing.Color.Transparent;
            this.glList_S1_Diff.AlternatingColors = false;
            this.glList_S1_Diff.AutoHeight = false;
            this.glList_S1_Diff.BackColor = System.Drawing.SystemColors.HighlightText;
            this.glList_S1_Diff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.glList_S1_Diff.BackgroundStretchToFit = true;
            glColumn35.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn35.CheckBoxes = false;
            glColumn35.ImageIndex = -1;
            glColumn35.Name = "col_Reboot";
            glColumn35.NumericSort = false;
            glColumn35.Text = "";
            glColumn35.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn35.Width = 20;
            glColumn36.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn36.CheckBoxes = false;
            glColumn36.ImageIndex = -1;
            glColumn36.Name = "col_CheckBox";
            glColumn36.NumericSort = false;
            glColumn36.Text = "Name";
            glColumn36.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn36.Width = 20;
            glColumn37.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn37.CheckBoxes = false;
            glColumn37.ImageIndex = -1;
            glColumn37.Name = "col_Priority";
            glColumn37.NumericSort = false;
            glColumn37.Text = "";
            glColumn37.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            glColumn37.Width = 22;
            glColumn38.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn38.CheckBoxes = false;
            glColumn38.ImageIndex = -1;
            glColumn38.Name = "col_Name";
            glColumn38.NumericSort = false;
            glColumn38.Text = "Name";
            glColumn38.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn38.Width = 270;
            glColumn39.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn39.CheckBoxes = false;
            glColumn39.ImageIndex = -1;
            glColumn39.Name = "col_Version";
            glColumn39.NumericSort = false;
            glColumn39.Text = "Version";
            glColumn39.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn39.Width = 85;
            glColumn40.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn40.CheckBoxes = false;
            glColumn40.ImageIndex = -1;
            glColumn40.Name = "col_Size";
            glColumn40.NumericSort = false;
            glColumn40.Text = "Size";
            glColumn40.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            glColumn40.Width = 85;
            glColumn41.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn41.CheckBoxes = false;
            glColumn41.ImageIndex = -1;
            glColumn41.Name = "col_Sizexx";
            glColumn41.NumericSort = false;
            glColumn41.Text = "";
            glColumn41.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn41.Width = 20;
            glColumn42.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn42.CheckBoxes = false;
            glColumn42.ImageIndex = -1;
            glColumn42.Name = "col_Sizexxx";
            glColumn42.NumericSort = false;
            glColumn42.Text = "Desc";
            glColumn42.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn42.Width = 0;
            glColumn43.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.UserType;
            glColumn43.CheckBoxes = false;
            glColumn43.ImageIndex = -1;
            glColumn43.Name = "col_Sizexxxx";
            glColumn43.NumericSort = false;
            glColumn43.Text = "";
            glColumn43.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn43.Width = 0;
            this.glList_S1_Diff.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            glColumn35,
            glColumn36,
            glColumn37,
            glColumn38,
            glColumn39,
            glColumn40,
            glColumn41,
            glColumn42,
            glColumn43});
            this.glList_S1_Diff.ControlStyle = GlacialComponents.Controls.GLControlStyles.XP;
            this.glList_S1_Diff.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.glList_S1_Diff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.glList_S1_Diff.FullRowSelect = true;
            this.glList_S1_Diff.GridColor = System.Drawing.Color.Black;
            this.glList_S1_Diff.GridLines = GlacialComponents.Controls.GLGridLines.gridHorizontal;
            this.glList_S1_Diff.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridNone;
            this.glList_S1_Diff.GridTypes = GlacialComponents.Controls.GLGridTypes.gridNormal;
            this.glList_S1_Diff.HeaderHeight = 20;
            this.glList_S1_Diff.HeaderVisible = true;
            this.glList_S1_Diff.HeaderWordWrap = false;
            this.glList_S1_Diff.HotColumnTracking = false;
            this.glList_S1_Diff.HotItemTracking = true;
            this.glList_S1_Diff.HotTrackingColor = System.Drawing.Color.FromArgb(131, 184, 26);
            this.glList_S1_Diff.HoverEvents = false;
            this.glList_S1_Diff.HoverTime = 1;
            this.glList_S1_Diff.ImageList = this.imageList1;
            this.glList_S1_Diff.ItemDisplay = 3;
            this.glList_S1_Diff.ItemHeight = 20;
            this.glList_S1_Diff.ItemWordWrap = false;
            this.glList_S1_Diff.Location = new System.Drawing.Point(1, 1);
            this.glList_S1_Diff.Name = "glList_S1_Diff";
            this.glList_S1_Diff.Selectable = true;
            this.glList_S1_Diff.SelectedTextColor = System.Drawing.Color.Black;
            this.glList_S1_Diff.SelectionColor = System.Drawing.Color.FromArgb(150, 190, 225);
            this.glList_S1_Diff.ShowBorder = false;
            this.glList_S1_Diff.ShowFocusRect = false;
            this.glList_S1_Diff.Size = new System.Drawing.Size(542, 221);
            this.glList_S1_Diff.SortType = GlacialComponents.Controls.SortTypes.InsertionSort;
            this.glList_S1_Diff.SuperFlatHeaderColor = System.Drawing.SystemColors.Control;
            this.glList_S1_Diff.TabIndex = 46;
            this.glList_S1_Diff.Text = "glacialList2";
            this.glList_S1_Diff.Click += new System.EventHandler(this.glList_S1_Diff_Click);
            this.glList_S1_Diff.HoverEvent += new GlacialComponents.Controls.GlacialList.HoverEventDelegate(this.glList_S1_Diff_HoverEvent);
            this.glList_S1_Diff.SelectedIndexChanged += new GlacialComponents.Controls.GlacialList.ClickedEventHandler(this.glList_S2_Diff_SelectedIndexChanged);
            this.glList_S1_Diff.KeyDown += new System.Windows.Forms.KeyEventHandler(this.glList_S2_Diff_KeyDown);
            // 
            // txt_S1_Detail
            // 
            this.txt_S1_Detail.BackColor = System.Drawing.SystemColors.HighlightText;
            this.txt_S1_Detail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_S1_Detail.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));            this.txt_S1_Detail.Location = new System.Drawing.Point(20, 336);
            this.txt_S1_Detail.Multiline = true;
            this.txt_S1_Detail.Name = "txt_S1_Detail";
            this.txt_S1_Detail.ReadOnly = true;
            this.txt_S1_Detail.Size = new System.Drawing.Size(545, 83);
            this.txt_S1_Detail.TabIndex = 32;
            this.txt_S1_Detail.TabStop = false;
            // 
            // lab_S1_Title
            // 
            this.lab_S1_Title.AutoSize = true;
            this.lab_S1_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S1_Title.ForeColor = System.Drawing.Color.Black;
            this.lab_S1_Title.Location = new System.Drawing.Point(20, 18);
            this.lab_S1_Title.Name = "lab_S1_Title";
            this.lab_S1_Title.Size = new System.Drawing.Size(181, 16);
            this.lab_S1_Title.TabIndex = 22;
            this.lab_S1_Title.Text = "Software / Driver Updates";
            // 
            // btn_S1_Install
            // 
            this.btn_S1_Install.Location = new System.Drawing.Point(438, 430);
            this.btn_S1_Install.Name = "btn_S1_Install";
            this.btn_S1_Install.Size = new System.Drawing.Size(126, 21);
            this.btn_S1_Install.TabIndex = 1;
            this.btn_S1_Install.TabStop = false;
            this.btn_S1_Install.Text = "Install";
            this.btn_S1_Install.UseVisualStyleBackColor = true;
            this.btn_S1_Install.Click += new System.EventHandler(this.btn_S2_Download_Click);
            // 
            // lab_S1_Detail
            // 
            this.lab_S1_Detail.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S1_Detail.Location = new System.Drawing.Point(20, 42);
            this.lab_S1_Detail.Name = "lab_S1_Detail";
            this.lab_S1_Detail.Size = new System.Drawing.Size(550, 57);
            this.lab_S1_Detail.TabIndex = 14;
            this.lab_S1_Detail.Text = resources.GetString("lab_S1_Detail.Text");
            // 
            // pic_S1_reboot
            // 
            this.pic_S1_reboot.Image = global::NorsaTo.Properties.Resources.RestartIcon;
            this.pic_S1_reboot.Location = new System.Drawing.Point(20, 434);
            this.pic_S1_reboot.Name = "pic_S1_reboot";
            this.pic_S1_reboot.Size = new System.Drawing.Size(16, 16);
            this.pic_S1_reboot.TabIndex = 35;
            this.pic_S1_reboot.TabStop = false;
            this.pic_S1_reboot.Visible = false;
            // 
            // tabStep1
            // 
            this.tabStep1.BackColor = System.Drawing.SystemColors.Control;
            this.tabStep1.Controls.Add(this.btn_S0_Stop);
            this.tabStep1.Controls.Add(this.lab_S0_Title);
            this.tabStep1.Controls.Add(this.lab_S0_Data);
            this.tabStep1.Controls.Add(this.pBar_S0);
            this.tabStep1.Location = new System.Drawing.Point(22, 4);
            this.tabStep1.Name = "tabStep1";
            this.tabStep1.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep1.Size = new System.Drawing.Size(578, 462);
            this.tabStep1.TabIndex = 7;
            this.tabStep1.Text = "check";
            // 
            // btn_S0_Stop
            // 
            this.btn_S0_Stop.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_S0_Stop.Location = new System.Drawing.Point(438, 430);
            this.btn_S0_Stop.Name = "btn_S0_Stop";
            this.btn_S0_Stop.Size = new System.Drawing.Size(126, 21);
            this.btn_S0_Stop.TabIndex = 9;
            this.btn_S0_Stop.TabStop = false;
            this.btn_S0_Stop.Text = "Stop Checking";
            this.btn_S0_Stop.UseVisualStyleBackColor = true;
            this.btn_S0_Stop.Click += new System.EventHandler(this.btn_S1_Stop_Click);
            // 
            // lab_S0_Title
            // 
            this.lab_S0_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lab_S0_Title.Location = new System.Drawing.Point(97, 175);
            this.lab_S0_Title.Name = "lab_S0_Title";
            this.lab_S0_Title.Size = new System.Drawing.Size(391, 16);
            this.lab_S0_Title.TabIndex = 8;
            this.lab_S0_Title.Text = "Checking for Updates";
            // 
            // lab_S0_Data
            // 
            this.lab_S0_Data.AutoSize = true;
            this.lab_S0_Data.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_S0_Data.Location = new System.Drawing.Point(97, 238);
            this.lab_S0_Data.Name = "lab_S0_Data";
            this.lab_S0_Data.Size = new System.Drawing.Size(163, 14);
            this.lab_S0_Data.TabIndex = 7;
            this.lab_S0_Data.Text = "It may take several seconds.";
            // 
            // pBar_S0
            // 
            this.pBar_S0.Location = new System.Drawing.Point(97, 202);
            this.pBar_S0.MarqueeAnimationSpeed = 50;
            this.pBar_S0.Name = "pBar_S0";
            this.pBar_S0.Size = new System.Drawing.Size(390, 14);
            this.pBar_S0.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pBar_S0.TabIndex = 6;
            // 
            // tabStep0
            // 
            this.tabStep0.BackColor = System.Drawing.SystemColors.Control;
            this.tabStep0.Controls.Add(this.lbl_Line);
            this.tabStep0.Controls.Add(this.rab_set_Not);
            this.tabStep0.Controls.Add(this.rad_set_Day);
            this.tabStep0.Controls.Add(this.rad_Set_Week);
            this.tabStep0.Controls.Add(this.rad_Set_Month);
            this.tabStep0.Controls.Add(this.lab_Setting_Data);
            this.tabStep0.Controls.Add(this.lab_Setting_Title);
            this.tabStep0.Location = new System.Drawing.Point(24, 4);
            this.tabStep0.Name = "tabStep0";
            this.tabStep0.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep0.Size = new System.Drawing.Size(576, 462);
            this.tabStep0.TabIndex = 6;
            this.tabStep0.Text = "Setting";
            // 
            // lbl_Line
            // 
            this.lbl_Line.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbl_Line.Location = new System.Drawing.Point(25, 69);
            this.lbl_Line.Name = "lbl_Line";
            this.lbl_Line.Size = new System.Drawing.Size(545, 1);
            this.lbl_Line.TabIndex = 33;
            this.lbl_Line.Text = "label2";
            // 
            // rab_set_Not
            // 
            this.rab_set_Not.AutoSize = true;
            this.rab_set_Not.Location = new System.Drawing.Point(34, 182);
            this.rab_set_Not.Name = "rab_set_Not";
            this.rab_set_Not.Size = new System.Drawing.Size(212, 17);            
            this.rab_set_Not.TabIndex = 32;
            this.rab_set_Not.Text = "Do not check for updates automatiaclly";
            this.rab_set_Not.UseVisualStyleBackColor = true;
            this.rab_set_Not.Click += new System.EventHandler(this.rad_Setting_Click);
            // 
            // rad_set_Day
            // 
            this.rad_set_Day.AutoSize = true;
            this.rad_set_Day.Location = new System.Drawing.Point(34, 150);
            this.rad_set_Day.Name = "rad_set_Day";
            this.rad_set_Day.Size = new System.Drawing.Size(231, 17);
            this.rad_set_Day.TabIndex = 31;
            this.rad_set_Day.Text = "Check for updates automatiaclly every day";
            this.rad_set_Day.UseVisualStyleBackColor = true;
            this.rad_set_Day.Click += new System.EventHandler(this.rad_Setting_Click);
            // 
            // rad_Set_Week
            // 
            this.rad_Set_Week.AutoSize = true;
            this.rad_Set_Week.Checked = true;
            this.rad_Set_Week.Location = new System.Drawing.Point(34, 119);
            this.rad_Set_Week.Name = "rad_Set_Week";
            this.rad_Set_Week.Size = new System.Drawing.Size(238, 17);
            this.rad_Set_Week.TabIndex = 30;
            this.rad_Set_Week.TabStop = true;
            this.rad_Set_Week.Text = "Check for updates automatiaclly every week";
            this.rad_Set_Week.UseVisualStyleBackColor = true;
            this.rad_Set_Week.Click += new System.EventHandler(this.rad_Setting_Click);
            // 
            // rad_Set_Month
            // 
            this.rad_Set_Month.AutoSize = true;
            this.rad_Set_Month.Location = new System.Drawing.Point(34, 87);
            this.rad_Set_Month.Name = "rad_Set_Month";
            this.rad_Set_Month.Size = new System.Drawing.Size(243, 17);
            this.rad_Set_Month.TabIndex = 29;
            this.rad_Set_Month.Text = "Check for updates automatiaclly every month";
            this.rad_Set_Month.UseVisualStyleBackColor = true;
            this.rad_Set_Month.Click += new System.EventHandler(this.rad_Setting_Click);
            // 
            // lab_Setting_Data
            // 
            this.lab_Setting_Data.Location = new System.Drawing.Point(25, 45);
            this.lab_Setting_Data.Name = "lab_Setting_Data";
            this.lab_Setting_Data.Size = new System.Drawing.Size(545, 16);
            this.lab_Setting_Data.TabIndex = 28;
            this.lab_Setting_Data.Text = "Auto-check Updates";
            // 
            // lab_Setting_Title
            // 
            this.lab_Setting_Title.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lab_Setting_Title.Location = new System.Drawing.Point(25, 19);
            this.lab_Setting_Title.Name = "lab_Setting_Title";
            this.lab_Setting_Title.Size = new System.Drawing.Size(545, 17);
            this.lab_Setting_Title.TabIndex = 27;
            this.lab_Setting_Title.Text = "Settings";
            // 
            // tabCoALU
            // 
            this.tabCoALU.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabCoALU.Controls.Add(this.tabStep0);
            this.tabCoALU.Controls.Add(this.tabStep1);
            this.tabCoALU.Controls.Add(this.tabStep2);
            this.tabCoALU.Controls.Add(this.tabStep3);
            this.tabCoALU.Controls.Add(this.tabStep4);
            this.tabCoALU.Controls.Add(this.tabStatus3);
            this.tabCoALU.Controls.Add(this.tabPage1);
            this.tabCoALU.Controls.Add(this.tab_Hide);
            this.tabCoALU.Controls.Add(this.tabPage_Help);
            this.tabCoALU.Location = new System.Drawing.Point(200, -4);
            this.tabCoALU.Multiline = true;
            this.tabCoALU.Name = "tabCoALU";
            this.tabCoALU.SelectedIndex = 0;
            this.tabCoALU.Size = new System.Drawing.Size(604, 470);
            this.tabCoALU.TabIndex = 4;
            this.tabCoALU.TabStop = false;
            // 
            // imageList_Priority
            // 
            this.imageList_Priority.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Priority.ImageStream")));
            this.imageList_Priority.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Priority.Images.SetKeyName(0, "Icon_Optional.png");
            this.imageList_Priority.Images.SetKeyName(1, "Icon_Recommend.png");
            this.imageList_Priority.Images.SetKeyName(2, "Icon_Important.png");
            this.imageList_Priority.Images.SetKeyName(3, "Icon_Patch.png");
            this.imageList_Priority.Images.SetKeyName(4, "Icon_Optional.png");
            this.imageList_Priority.Images.SetKeyName(5, "Icon_Recommend.png");
            this.imageList_Priority.Images.SetKeyName(6, "Icon_Important.png");
            this.imageList_Priority.Images.SetKeyName(7, "Icon_Patch.png");
            // 
            // labelFn1
            // 
            this.labelFn1.AutoSize = true;
            this.labelFn1.BackColor = System.Drawing.Color.Transparent;
            this.labelFn1.Location = new System.Drawing.Point(34, 47);
            this.labelFn1.Name = "labelFn1";
            this.labelFn1.Size = new System.Drawing.Size(35, 13);
            this.labelFn1.TabIndex = 7;
            this.labelFn1.Text = "label1";
            this.labelFn1.Click += new System.EventHandler(this.labelFn1_Click);
            // 
            // labelFn2
            // 
            this.labelFn2.AutoSize = true;
            this.labelFn2.BackColor = System.Drawing.Color.Transparent;
            this.labelFn2.Location = new System.Drawing.Point(34, 87);
            this.labelFn2.Name = "labelFn2";
            this.labelFn2.Size = new System.Drawing.Size(35, 13);
            this.labelFn2.TabIndex = 8;
            this.labelFn2.Text = "label2";
            this.labelFn2.Click += new System.EventHandler(this.labelFn2_Click);
            // 
            // labelFn3
            // 
            this.labelFn3.AutoSize = true;
            this.labelFn3.BackColor = System.Drawing.Color.Transparent;
            this.labelFn3.Location = new System.Drawing.Point(34, 132);
            this.labelFn3.Name = "labelFn3";
            this.labelFn3.Size = new System.Drawing.Size(35, 13);
            this.labelFn3.TabIndex = 9;
            this.labelFn3.Text = "label3";
            this.labelFn3.Click += new System.EventHandler(this.labelFn3_Click);
            // 
            // labelFn4
            // 
            this.labelFn4.AutoSize = true;
            this.labelFn4.BackColor = System.Drawing.Color.Transparent;
            this.labelFn4.Location = new System.Drawing.Point(34, 182);
            this.labelFn4.Name = "labelFn4";
            this.labelFn4.Size = new System.Drawing.Size(35, 13);
            this.labelFn4.TabIndex = 10;
            this.labelFn4.Text = "label4";
            this.labelFn4.Click += new System.EventHandler(this.labelFn4_Click);
            // 
            // labelFn5
            // 
            this.labelFn5.AutoSize = true;
            this.labelFn5.BackColor = System.Drawing.Color.Transparent;
            this.labelFn5.Location = new System.Drawing.Point(34, 229);
            this.labelFn5.Name = "labelFn5";
            this.labelFn5.Size = new System.Drawing.Size(35, 13);
            this.labelFn5.TabIndex = 11;
            this.labelFn5.Text = "label5";
            this.labelFn5.Click += new System.EventHandler(this.labelFn5_Click);
            // 
            // frmUpdater
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(773, 462);
            this.Controls.Add(this.labelFn5);
            this.Controls.Add(this.labelFn4);
            this.Controls.Add(this.labelFn3);
            this.Controls.Add(this.labelFn2);
            this.Controls.Add(this.labelFn1);
            this.Controls.Add(this.picALU);
            this.Controls.Add(this.tabCoALU);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmUpdater";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Alririo Live Update";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmUpdater_FormClosed);
            this.Move += new System.EventHandler(this.frmUpdater_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUpdater_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picALU)).EndInit();
            this.tabPage_Help.ResumeLayout(false);
            this.tab_Hide.ResumeLayout(false);
            this.tab_Hide.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Hidden_Restart)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_DownloadOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Remain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Fail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_Successful)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_S4_NotInstall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabStatus3.ResumeLayout(false);
            this.tabStatus3.PerformLayout();
            this.tabStep4.ResumeLayout(false);
            this.tabStep4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_History_Reboot)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabStep3.ResumeLayout(false);
            this.tabStep3.PerformLayout();
            this.tabStep2.ResumeLayout(false);
            this.tabStep2.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_S1_reboot)).EndInit();
            this.tabStep1.ResumeLayout(false);
            this.tabStep1.PerformLayout();
            this.tabStep0.ResumeLayout(false);
            this.tabStep0.PerformLayout();
            this.tabCoALU.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
