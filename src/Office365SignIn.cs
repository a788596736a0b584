using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DorreRen
{
    /// <summary>
    /// Asks for what the Office 365 sign-in needs (the application's client id and the tenant) and the target
    /// mailboxes, one a line.
    /// </summary>
    public partial class Office365SignIn : Form
    {
        /// <summary>
        /// The application (client) id.
        /// </summary>
        public string ClientId
        {
            get { return textBoxClientId.Text.Trim(); }
        }

        /// <summary>
        /// The tenant.
        /// </summary>
        public string TenantId
        {
            get { return textBoxTenant.Text.Trim(); }
        }

        /// <summary>
        /// The target mailboxes.
        /// </summary>
        public List<string> MailBoxList
        {
            get { return textBoxMailboxes.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToList(); }
        }

        public Office365SignIn()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ClientId.Length == 0 || MailBoxList.Count == 0)
            {
                MessageBox.Show(this, "Please enter the client id and at least one target mailbox.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
