namespace DorreRen
{
    partial class Office365SignIn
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
            this.labelClientId = new System.Windows.Forms.Label();
            this.textBoxClientId = new System.Windows.Forms.TextBox();
            this.labelTenant = new System.Windows.Forms.Label();
            this.textBoxTenant = new System.Windows.Forms.TextBox();
            this.labelMailboxes = new System.Windows.Forms.Label();
            this.textBoxMailboxes = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelClientId
            // 
            this.labelClientId.AutoSize = true;
            this.labelClientId.Location = new System.Drawing.Point(12, 15);
            this.labelClientId.Name = "labelClientId";
            this.labelClientId.Text = "Client id";
            // 
            // textBoxClientId
            // 
            this.textBoxClientId.Location = new System.Drawing.Point(120, 12);
            this.textBoxClientId.Name = "textBoxClientId";
            this.textBoxClientId.Size = new System.Drawing.Size(280, 20);
            this.textBoxClientId.TabIndex = 0;
            // 
            // labelTenant
            // 
            this.labelTenant.AutoSize = true;
            this.labelTenant.Location = new System.Drawing.Point(12, 45);
            this.labelTenant.Name = "labelTenant";
            this.labelTenant.Text = "Tenant";
            // 
            // textBoxTenant
            // 
            this.textBoxTenant.Location = new System.Drawing.Point(120, 42);
            this.textBoxTenant.Name = "textBoxTenant";
            this.textBoxTenant.Size = new System.Drawing.Size(280, 20);
            this.textBoxTenant.TabIndex = 1;
            this.textBoxTenant.Text = "common";
            // 
            // labelMailboxes
            // 
            this.labelMailboxes.AutoSize = true;
            this.labelMailboxes.Location = new System.Drawing.Point(12, 75);
            this.labelMailboxes.Name = "labelMailboxes";
            this.labelMailboxes.Text = "Target mailboxes";
            // 
            // textBoxMailboxes
            // 
            this.textBoxMailboxes.Location = new System.Drawing.Point(120, 72);
            this.textBoxMailboxes.Multiline = true;
            this.textBoxMailboxes.Name = "textBoxMailboxes";
            this.textBoxMailboxes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMailboxes.Size = new System.Drawing.Size(280, 80);
            this.textBoxMailboxes.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(244, 165);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(325, 165);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // Office365SignIn
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(414, 202);
            this.Controls.Add(this.labelClientId);
            this.Controls.Add(this.textBoxClientId);
            this.Controls.Add(this.labelTenant);
            this.Controls.Add(this.textBoxTenant);
            this.Controls.Add(this.labelMailboxes);
            this.Controls.Add(this.textBoxMailboxes);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365SignIn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Office 365";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelClientId;
        private System.Windows.Forms.TextBox textBoxClientId;
        private System.Windows.Forms.Label labelTenant;
        private System.Windows.Forms.TextBox textBoxTenant;
        private System.Windows.Forms.Label labelMailboxes;
        private System.Windows.Forms.TextBox textBoxMailboxes;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
