using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace DorreRen
{
    /// <summary>
    /// Picks the target mailbox of one source file. OK sets OutlookMappingText and changeAction; the source file
    /// comes back unchanged.
    /// </summary>
    public partial class EWS_Mapping : Form
    {
        /// <summary>
        /// The source file, shown read-only.
        /// </summary>
        public string CurrentPSTFile { get; set; }

        /// <summary>
        /// The target mailbox, as shown and as picked or typed.
        /// </summary>
        public string OutlookMappingText { get; set; }

        /// <summary>
        /// The mailboxes offered.
        /// </summary>
        public List<string> MailBoxList { get; set; }

        /// <summary>
        /// The signed-in EWS service, or null.
        /// </summary>
        public ExchangeService exservices { get; set; }

        /// <summary>
        /// True when the user confirmed with OK.
        /// </summary>
        public bool changeAction { get; set; }

        public EWS_Mapping()
        {
            InitializeComponent();
        }

        private void EWS_Mapping_Load(object sender, EventArgs e)
        {
            textBoxSource.Text = CurrentPSTFile;
            if (MailBoxList != null)
            {
                comboBoxMailbox.Items.AddRange(MailBoxList.ToArray());
            }
            comboBoxMailbox.Text = OutlookMappingText;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            OutlookMappingText = comboBoxMailbox.Text.Trim();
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
