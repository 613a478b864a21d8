namespace ALU_SelfUpdate
{
    partial class frmSelfUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelfUpdate));
            this.picALU = new System.Windows.Forms.PictureBox();
            this.lab_S0_Title = new System.Windows.Forms.Label();
            this.lab_S0_Data = new System.Windows.Forms.Label();
            this.pBar_S0 = new System.Windows.Forms.ProgressBar();
            this.lab_S0_Version = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picALU)).BeginInit();
            this.SuspendLayout();
            // 
            // picALU
            // 
            this.picALU.Image = ((System.Drawing.Image)(resources.GetObject("picALU.Image")));
            this.picALU.Location = new System.Drawing.Point(0, 0);
            this.picALU.Name = "picALU";
            this.picALU.Size = new System.Drawing.Size(200, 463);
            this.picALU.TabIndex = 7;
            this.picALU.TabStop = false;
            // 
            // lab_S0_Title
            // 
            this.lab_S0_Title.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lab_S0_Title.Location = new System.Drawing.Point(297, 165);
            this.lab_S0_Title.Name = "lab_S0_Title";
            this.lab_S0_Title.Size = new System.Drawing.Size(391, 16);
            this.lab_S0_Title.TabIndex = 12;
            this.lab_S0_Title.Text = "Self Update";
            // 
            // lab_S0_Data
            // 
            this.lab_S0_Data.AutoSize = true;
            this.lab_S0_Data.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_S0_Data.Location = new System.Drawing.Point(297, 236);
            this.lab_S0_Data.Name = "lab_S0_Data";
            this.lab_S0_Data.Size = new System.Drawing.Size(163, 14);
            this.lab_S0_Data.TabIndex = 11;
            this.lab_S0_Data.Text = "It may take several seconds.";
            // 
            // pBar_S0
            // 
            this.pBar_S0.Location = new System.Drawing.Point(297, 202);
            this.pBar_S0.MarqueeAnimationSpeed = 50;
            this.pBar_S0.Name = "pBar_S0";
            this.pBar_S0.Size = new System.Drawing.Size(390, 14);
            this.pBar_S0.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pBar_S0.TabIndex = 10;
            // 
            // lab_S0_Version
            // 
            this.lab_S0_Version.AutoSize = true;
            this.lab_S0_Version.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_S0_Version.Location = new System.Drawing.Point(297, 268);
            this.lab_S0_Version.Name = "lab_S0_Version";
            this.lab_S0_Version.Size = new System.Drawing.Size(192, 14);
            this.lab_S0_Version.TabIndex = 13;
            this.lab_S0_Version.Text = "1.0.0.0001 update to 1.0.0.0002";
            // 
            // frmSelfUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 462);
            this.Controls.Add(this.lab_S0_Version);
            this.Controls.Add(this.lab_S0_Title);
            this.Controls.Add(this.lab_S0_Data);
            this.Controls.Add(this.pBar_S0);
            this.Controls.Add(this.picALU);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmSelfUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.picALU)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.PictureBox picALU;
        private System.Windows.Forms.Label lab_S0_Title;
        private System.Windows.Forms.Label lab_S0_Data;
        private System.Windows.Forms.ProgressBar pBar_S0;
        private System.Windows.Forms.Label lab_S0_Version;
    }
}
