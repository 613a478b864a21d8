namespace NorsaTo {
    partial class frmHistoryDetail {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
	        if (disposing && (components != null)) {
		        components.Dispose();
	        }
	        base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
	    this.label_DisplayName = new System.Windows.Forms.Label();
	    this.btn_OK = new System.Windows.Forms.Button();
	    this.label_Version = new System.Windows.Forms.Label();
	    this.label_Date = new System.Windows.Forms.Label();
	    this.label_Status = new System.Windows.Forms.Label();
	    this.label_Type = new System.Windows.Forms.Label();
	    this.label_Description = new System.Windows.Forms.Label();
	    this.button_Reinstall = new System.Windows.Forms.Button();
	    this.SuspendLayout();
	    // 
	    // label_DisplayName
	    // 
	    this.label_DisplayName.AutoSize = true;
	    this.label_DisplayName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(136)));
	    this.label_DisplayName.ForeColor = System.Drawing.SystemColors.ControlText;
	    this.label_DisplayName.Location = new System.Drawing.Point(12, 9);
	    this.label_DisplayName.MaximumSize = new System.Drawing.Size(390, 0);
	    this.label_DisplayName.Name = "label_DisplayName";
	    this.label_DisplayName.Size = new System.Drawing.Size(385, 26);
	    this.label_DisplayName.TabIndex = 0;
	    this.label_DisplayName.Text = "1234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890";
	    // 
	    // btn_OK
	    // 
	    this.btn_OK.AutoSize = true;
	    this.btn_OK.Location = new System.Drawing.Point(290, 157);
	    this.btn_OK.Name = "btn_OK";
	    this.btn_OK.Size = new System.Drawing.Size(110, 23);
	    this.btn_OK.TabIndex = 1;
	    this.btn_OK.Text = "OK";
	    this.btn_OK.UseVisualStyleBackColor = true;
	    this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
	    // 
	    // label_Version
	    // 
	    this.label_Version.AutoSize = true;
	    this.label_Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(136)));
	    this.label_Version.ForeColor = System.Drawing.SystemColors.ControlText;
	    this.label_Version.Location = new System.Drawing.Point(12, 37);
	    this.label_Version.Name = "label_Version";
	    this.label_Version.Size = new System.Drawing.Size(49, 13);
	    this.label_Version.TabIndex = 2;
	    this.label_Version.Text = "Version";
	    // 
	    // label_Date
	    // 
	    this.label_Date.AutoSize = true;
	    this.label_Date.Location = new System.Drawing.Point(12, 55);
	    this.label_Date.Name = "label_Date";
	    this.label_Date.Size = new System.Drawing.Size(86, 12);
	    this.label_Date.TabIndex = 3;
	    this.label_Date.Text = "Installation Date :";
	    // 
	    // label_Status
	    // 
	    this.label_Status.AutoSize = true;
	    this.label_Status.Location = new System.Drawing.Point(12, 72);
	    this.label_Status.Name = "label_Status";
	    this.label_Status.Size = new System.Drawing.Size(92, 12);
	    this.label_Status.TabIndex = 4;
	    this.label_Status.Text = "Installation Status :";
	    // 
	    // label_Type
	    // 
	    this.label_Type.AutoSize = true;
	    this.label_Type.Location = new System.Drawing.Point(12, 89);
	    this.label_Type.Name = "label_Type";
	    this.label_Type.Size = new System.Drawing.Size(71, 12);
	    this.label_Type.TabIndex = 5;
	    this.label_Type.Text = "Update Type :";
	    // 
	    // label_Description
	    // 
	    this.label_Description.Location = new System.Drawing.Point(12, 114);
	    this.label_Description.Name = "label_Description";
	    this.label_Description.Size = new System.Drawing.Size(271, 65);
	    this.label_Description.TabIndex = 6;
	    this.label_Description.Text = "Description :";
	    // 
	    // button_Reinstall
	    // 
	    this.button_Reinstall.AutoSize = true;
	    this.button_Reinstall.Location = new System.Drawing.Point(290, 128);
	    this.button_Reinstall.Name = "button_Reinstall";
	    this.button_Reinstall.Size = new System.Drawing.Size(110, 23);
	    this.button_Reinstall.TabIndex = 7;
	    this.button_Reinstall.Text = "Reinstall";
	    this.button_Reinstall.UseVisualStyleBackColor = true;
	    this.button_Reinstall.Click += new System.EventHandler(this.button_Reinstall_Click);
	    // 
	    // frmHistoryDetail
	    // 
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
	    this.AutoSize = true;
	    this.ClientSize = new System.Drawing.Size(407, 186);
	    this.ControlBox = false;
	    this.Controls.Add(this.button_Reinstall);
	    this.Controls.Add(this.label_Description);
	    this.Controls.Add(this.label_Type);
	    this.Controls.Add(this.label_Status);
	    this.Controls.Add(this.label_Date);
	    this.Controls.Add(this.label_Version);
	    this.Controls.Add(this.btn_OK);
	    this.Controls.Add(this.label_DisplayName);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "frmHistoryDetail";
	    this.ShowInTaskbar = false;
	    this.Text = "Detail Information";
	    this.Load += new System.EventHandler(this.frmHistoryDetail_Load);
	    this.ResumeLayout(false);
	    this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_DisplayName;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label label_Version;
        private System.Windows.Forms.Label label_Date;
        private System.Windows.Forms.Label label_Status;
        private System.Windows.Forms.Label label_Type;
        private System.Windows.Forms.Label label_Description;
        private System.Windows.Forms.Button button_Reinstall;
    }
}
