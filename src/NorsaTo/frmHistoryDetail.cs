/*
 * Shows one install-history record in a fixed dialog. The full constructor takes the record and an
 * owner that must be a frmUpdater. It enables Reinstall only when the record is marked
 * reinstallable and its local file still exists, sets Tahoma fonts, then calls SetupText_Lang to
 * fill the labels from the record and the owner's localized strings. The Reinstall button carries
 * DialogResult.Yes, so closing through it returns Yes to the caller, while OK just closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolneRen;

namespace NorsaTo
{
    public partial class frmHistoryDetail : Form
    {
        /// <summary>
        /// Set only by the full constructor; SetupText_Lang reads every caption from it, so it must
        /// be assigned first.
        /// </summary>
        private frmUpdater m_owner = null;
        private HistoryRec m_HRec = new HistoryRec();

        public frmHistoryDetail()
        {
            InitializeComponent();

            // A button's DialogResult becomes the form's result when it is clicked in a modal
            // dialog, which lets the caller tell a reinstall from OK.
            this.button_Reinstall.DialogResult = DialogResult.Yes;
        }

        public frmHistoryDetail(HistoryRec _HRec, Point _StartPoint, IWin32Window owner)
        {
            InitializeComponent();

            //----增加Reinstall button的圖示
            this.button_Reinstall.DialogResult = DialogResult.Yes;

            // The cast throws InvalidCastException if the owner is not a frmUpdater.
            m_owner = (frmUpdater)owner;
            if (!VistaSecurity.IsAdmin())
            {
                VistaSecurity.AddShieldToButton(button_Reinstall);
            }

            m_HRec = _HRec;

            // Both conditions are needed: a flag of "N" disables the button even when the file
            // exists, and "Y" with a missing file disables it too.
            if (m_HRec.m_szReInstallable == "Y")
            {
                if (System.IO.File.Exists(m_HRec.m_szLocalFilePath))
                {
                    button_Reinstall.Enabled = true;
                }
                else
                {
                    button_Reinstall.Enabled = false;
                }
            }
            else
            {
                button_Reinstall.Enabled = false;
            }

            // These fonts replace the ones set in InitializeComponent.
            label_DisplayName.Font = new Font("Tahoma", (float)12, FontStyle.Bold, GraphicsUnit.Pixel);
            label_Version.Font = new Font("Tahoma", (float)12, FontStyle.Bold, GraphicsUnit.Pixel);

            label_Date.Font = new Font("Tahoma", (float)11, GraphicsUnit.Pixel);
            label_Status.Font = new Font("Tahoma", (float)11, GraphicsUnit.Pixel);
            label_Type.Font = new Font("Tahoma", (float)11, GraphicsUnit.Pixel);
            label_Description.Font = new Font("Tahoma", (float)11, GraphicsUnit.Pixel);
                        
            // Runs last because it reads m_HRec and m_owner.
            SetupText_Lang();
        }

        /// <summary>
        /// Setup the language of this form.
        /// </summary>
        public void SetupText_Lang()
        {
            string s_Status = string.Empty;

            // Application, Driver, Document, BIOS, Updating...
            this.label_DisplayName.Text = m_HRec.m_saNodeInfo[6];
            this.label_Version.Text = m_HRec.m_saNodeInfo[1];

            this.Text = m_owner._msg_HistoryDetail;
            this.button_Reinstall.Text = m_owner._lab_Reinstall;
            this.label_Date.Text = m_owner._lab_InstallDate + " : " + m_HRec.m_szOpDateDetail;

            // The status comes from slots 12 and 14 of the record. "Y" with "D" shows
            // DownloadOnly, "Y" with any other value shows Success, and anything but "Y" shows
            // Fail in red.
            if (m_HRec.m_saNodeInfo[12] == "Y")
            {
                if (m_HRec.m_saNodeInfo[14] == "D")
                {
                    s_Status = m_owner._lab_DownloadOnly;
                }
                else
                {
                    s_Status = m_owner._lab_Success;
                }

            }
            else
            {
                this.label_Status.ForeColor = Color.Red;
                s_Status = m_owner._lab_Fail;
            }

            this.label_Status.Text = m_owner._lab_InstallStatus + " : " + s_Status;
            // The variable is reused for the type, so an unknown type code leaves nothing after
            // "Update Type : ".
            s_Status = string.Empty;

            if (m_HRec.m_saNodeInfo[0] == "A")//应用程式
            {
                s_Status = "Application";
            }
            else if (m_HRec.m_saNodeInfo[0] == "D")//驱动程序
            {
                s_Status = "Driver";
            }
            else if (m_HRec.m_saNodeInfo[0] == "M")//文件
            {
                s_Status = "Document";
            }
            else if (m_HRec.m_saNodeInfo[0] == "B")//BIOS
            {
                s_Status = "BIOS";
            }
            this.label_Type.Text = m_owner._lab_UpdateType + " : " + s_Status;

            string s_Description = m_HRec.m_saNodeInfo[9];
            // Stored descriptions mark line breaks as "^nl;".
            s_Description = s_Description.Replace("^nl;", "\r\n");
            this.label_Description.Text = s_Description;

            // Processes pending window messages so the new texts are painted.
            Application.DoEvents();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmHistoryDetail_Load(object sender, EventArgs e)
        {
            // Checks the flag and the file again at load time, so a file removed after
            // construction leaves the button disabled.
            if (m_HRec.m_szReInstallable == "Y" && System.IO.File.Exists(m_HRec.m_szLocalFilePath))
            {
                this.button_Reinstall.Enabled = true;
                return;
            }
            this.button_Reinstall.Enabled = false;
        }

        private void button_Reinstall_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button_Reinstall_MouseEnter(object sender, EventArgs e)
        {
            // Checks the file again on hover. If it has gone, the button is disabled and its
            // result cleared, so it cannot return Yes.
            if (System.IO.File.Exists(m_HRec.m_szLocalFilePath))
            {
                this.button_Reinstall.DialogResult = DialogResult.Yes;
                return;
            }
            this.button_Reinstall.Enabled = false;
            this.button_Reinstall.DialogResult = DialogResult.None;
        }

    }
}
