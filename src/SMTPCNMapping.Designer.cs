namespace DorreRen
{
    partial class SMTPCNMapping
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
            this.labelCN = new System.Windows.Forms.Label();
            this.textBoxCN = new System.Windows.Forms.TextBox();
            this.labelSMTP = new System.Windows.Forms.Label();
            this.textBoxSMTP = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCN
            // 
            this.labelCN.AutoSize = true;
            this.labelCN.Location = new System.Drawing.Point(12, 15);
            this.labelCN.Name = "labelCN";
            this.labelCN.Text = "CN Address";
            // 
            // textBoxCN
            // 
            this.textBoxCN.Location = new System.Drawing.Point(110, 12);
            this.textBoxCN.Name = "textBoxCN";
            this.textBoxCN.ReadOnly = true;
            this.textBoxCN.Size = new System.Drawing.Size(300, 20);
            this.textBoxCN.TabStop = false;
            // 
            // labelSMTP
            // 
            this.labelSMTP.AutoSize = true;
            this.labelSMTP.Location = new System.Drawing.Point(12, 45);
            this.labelSMTP.Name = "labelSMTP";
            this.labelSMTP.Text = "SMTP Address";
            // 
            // textBoxSMTP
            // 
            this.textBoxSMTP.Location = new System.Drawing.Point(110, 42);
            this.textBoxSMTP.Name = "textBoxSMTP";
            this.textBoxSMTP.Size = new System.Drawing.Size(300, 20);
            this.textBoxSMTP.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(254, 75);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(335, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SMTPCNMapping
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 112);
            this.Controls.Add(this.labelCN);
            this.Controls.Add(this.textBoxCN);
            this.Controls.Add(this.labelSMTP);
            this.Controls.Add(this.textBoxSMTP);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMTPCNMapping";
            this.Text = "CN to SMTP Address";
            this.Load += new System.EventHandler(this.SMTPCNMapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCN;
        private System.Windows.Forms.TextBox textBoxCN;
        private System.Windows.Forms.Label labelSMTP;
        private System.Windows.Forms.TextBox textBoxSMTP;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
