using System;
using System.Windows.Forms;

namespace DorreRen
{
    /// <summary>
    /// Edits the SMTP address of one CN address. OK sets changeAction; the CN address comes back unchanged.
    /// </summary>
    public partial class SMTPCNMapping : Form
    {
        /// <summary>
        /// The CN address, shown read-only.
        /// </summary>
        public string cn_address { get; set; }

        /// <summary>
        /// The SMTP address, as shown and as typed.
        /// </summary>
        public string smtp_address { get; set; }

        /// <summary>
        /// True when the user confirmed with OK.
        /// </summary>
        public bool changeAction { get; set; }

        public SMTPCNMapping()
        {
            InitializeComponent();
        }

        private void SMTPCNMapping_Load(object sender, EventArgs e)
        {
            textBoxCN.Text = cn_address;
            textBoxSMTP.Text = smtp_address;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            smtp_address = textBoxSMTP.Text.Trim();
            changeAction = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            changeAction = false;
            this.Close();
        }
    }
}
