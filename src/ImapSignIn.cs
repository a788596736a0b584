using System;
using System.Windows.Forms;
using Aspose.Email.Clients;
using AsposeImapClient = Aspose.Email.Clients.Imap.ImapClient;

namespace DorreRen
{
    /// <summary>
    /// Asks for the IMAP server and account, and signs in; a failed sign-in shows the error and lets the user try
    /// again.
    /// </summary>
    public partial class ImapSignIn : Form
    {
        /// <summary>
        /// The connected, signed-in client after OK.
        /// </summary>
        public AsposeImapClient imapclientservices { get; private set; }

        /// <summary>
        /// The account's address.
        /// </summary>
        public string EmailAddress
        {
            get { return textBoxAddress.Text.Trim(); }
        }

        public ImapSignIn()
        {
            InitializeComponent();
        }

        private void buttonSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                imapclientservices = new AsposeImapClient(textBoxServer.Text.Trim(), (int)numericPort.Value, EmailAddress, textBoxPassword.Text,
                    checkBoxSsl.Checked ? SecurityOptions.SSLImplicit : SecurityOptions.None);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
