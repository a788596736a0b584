/*
 * Runs the upload of Notes databases into Exchange mailboxes from one window. On load, each source
 * without a target gets the mailbox whose part before '@' matches its file name, and the folder
 * tree is flattened for lookups. Import Now starts a background worker that handles each source
 * and each checked folder in turn: it opens the Notes view, ensures the target folder through
 * O365_Lib, converts each entry to a MapiMessage and routes it by message class. ReportingMessage
 * updates progress and checks the OAuth token on every call, and a shared cancel flag is polled
 * between items.
 */
using Domino;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using vsoftware_comman_api;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices;
using System.Net.Mail;
using Microsoft.Exchange.WebServices.Autodiscover;
using Microsoft.Exchange.WebServices.Data;
using System.Drawing;
using Exception = System.Exception;
using Microsoft.Identity.Client;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;

namespace DorreRen
{
    /// <summary>
    /// Holds the run state shared by the UI thread and the background worker. CurrentSource,
    /// currentmailbox, FolderList, o365_Lib and tempLog are overwritten for each source and each
    /// folder, so only one run can be active at a time. buttonMigration is disabled while a source
    /// runs, which keeps a second run from starting.
    /// </summary>
    public class MigrateToOffice365 : Form
    {
        /// <summary>
        /// Carries the sign-in state: RefreshTokan reads session_expire_time and exservices from
        /// it, renews tokens through it and replaces its exservices when it has none. The worker
        /// reads its exservices whenever this form's exservices is null, so it has to be assigned
        /// before a run starts.
        /// </summary>
        public AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Compared with "Demo" in the item loops. In that mode each folder stops after entry
        /// position 30, so at most 30 positions (1 to 30) are processed per folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        public Product pd { get; set; }
        /// <summary>
        /// Folder list of the source being uploaded; the worker replaces it with each source's own
        /// FolderList before walking its folders.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Fallback target for every source whose name part before '@' matches no entry of
        /// MailBoxList during load.
        /// </summary>
        public string defaultusername { get; set; }
        /// <summary>
        /// Any value other than "User" makes InitFolderPathID impersonate the target mailbox by
        /// SMTP address before it reads any folder.
        /// </summary>
        public string usertype { get; set; }
        /// <summary>
        /// Working folder handed to each NotesMailItems converter the worker creates.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// CN-to-SMTP translation table handed to every NotesMailItems instance. The SMTP
        /// configuration dialog replaces it only when that dialog returns a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        /// <summary>
        /// Passed through to the SMTP configuration dialog when the CN link is clicked.
        /// </summary>
        public SQLData sqldata { get; set; }
        private bool IgnoreMetafile = true;
        /// <summary>
        /// Mailbox of the source being uploaded; it names the log folder, labels the progress row
        /// and binds the per-source O365_Lib.
        /// </summary>
        private string currentmailbox = "";
        /// <summary>
        /// Folder tree whose check boxes choose the folders to migrate. Its nodes below the roots
        /// are flattened into ListTreeNode at load and are then looked up by FullPath.
        /// </summary>
        public System.Windows.Forms.TreeView treeView { get; set; }
        /// <summary>
        /// One entry per Notes source: its path, its mapped Mailbox, the Status shown in
        /// objectListView1, its open notesDatabase and its FolderList. The grid binds these objects
        /// directly.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Flat list of every tree node below the roots, built once at load; CheckFolderForSave
        /// scans it linearly for each folder.
        /// </summary>
        private List<TreeNode> ListTreeNode = new List<TreeNode>();
        /// <summary>
        /// Cleaned name of the source being uploaded, shown as the progress row's mailbox_name.
        /// </summary>
        private string DestinationStoreName = "";

        /// <summary>
        /// Source being uploaded; its database, exporter and DXL option feed each folder's
        /// NotesMailItems.
        /// </summary>
        private sourceFileList CurrentSource;
        /// <summary>
        /// Set by the Cancel button on the UI thread and read by the worker between folders and
        /// between items; reset to false at the start of each run.
        /// </summary>
        private bool cancel_process = false;
        /// <summary>
        /// Open mapping dialog, or null when none is open; ColumnMapping tests it so two dialogs
        /// cannot be open together.
        /// </summary>
        private EWS_Mapping szFrmMapping = null;
        private PersonalStorage personalStorage = null;
        private PersonalStorage pst = null;
        /// <summary>
        /// Target mailbox addresses offered for mapping. The auto-match at load and the mapping
        /// dialog both use it, and ChangeMappingField does nothing while it is empty.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        /// <summary>
        /// Root of all run logs, under the local application data folder. Each source gets a
        /// subfolder named o365+&lt;source name&gt;+&lt;mailbox&gt;.
        /// </summary>
        private string _logDirectory = "";
        private string SourceOSTPath = "";
        public bool connecting_thread { get; set; }
        /// <summary>
        /// EWS service used by every import. RefreshTokan replaces it or swaps its credentials, and
        /// the worker waits for a sign-in when it is null at the start of a run.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService exservices { get; set; }

        /// <summary>
        /// Native GDI call that builds a rounded-rectangle region; the constructor uses it to clip
        /// panelDesktop to corners with a 4-pixel ellipse.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        private Folder CurrentFolder = null;
        private FolderInfo currentFolder = null;
        private NotesSession currentNotesSession = null;
        private NotesMailItems notesMailItems = null;

        private bool translate_cn_smtp = false;
        private Folder ContactCurrentFolder = null;
        private Folder CalendarCurrentFolder = null;
        private Folder TaskCurrentFolder = null;
        private Folder NotesCurrentFolder = null;
        
        public MigrateToOffice365()
        {
            InitializeComponent();
            // The region is built from the panel's size at construction, so the rounding follows
            // the designer size and is not recomputed if the panel is later resized.
            panelDesktop.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, panelDesktop.Width, panelDesktop.Height, 4, 4));
        }

        /// <summary>
        /// Prepares the mapping grid: it creates the log root, gives every source without a Mailbox
        /// a target, shows the sources and flattens the folder tree. Exceptions in the mapping part
        /// are swallowed, so a failing entry keeps whatever Mailbox and Status it had and loading
        /// continues with the grid and tree steps.
        /// </summary>
        private void MigrateToOffice365_Load(object sender, EventArgs e)
        {
            try
            {
                // The log folder button stays off until a run starts; the worker enables it once
                // the first source begins.
                buttonLogFolder.Enabled = false;
                // PathCombine splits "_nsfLogs" on backslashes and joins it, giving <local app
                // data>\_nsfLogs; the folder is created when it is missing.
                _logDirectory = PathCombine(System.Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%"), "_nsfLogs");
                if (!Directory.Exists(_logDirectory))
                {
                    Directory.CreateDirectory(_logDirectory);
                }
                foreach (var m in sourceFileListData)
                {
                    // Only unmapped sources are matched, so mappings set before the form opened
                    // are kept as they are; only these entries get the Pending status.
                    if (string.IsNullOrEmpty(m.Mailbox))
                    {
                        try
                        {
                            m.Status = "Pending";
                            bool pe_found = false;
                            string src_file = m.FileName;
                            // Keeps only the text before the first '@'. Example: a file name
                            // "sales@hq" becomes "sales"; a name with no '@' is compared whole,
                            // extension included.
                            var EmailSplit = src_file.Split('@');
                            if (EmailSplit.Count() > 1)
                            {
                                src_file = EmailSplit[0];
                            }
                            foreach (var mb in MailBoxList)
                            {
                                try
                                {
                                    string dt_account0 = "";
                                    // A mailbox with no '@' leaves dt_account0 empty, so it can
                                    // only match an empty source name.
                                    var dt_EmailSplit0 = mb.Split('@');
                                    if (dt_EmailSplit0.Count() > 1)
                                    {
                                        dt_account0 = dt_EmailSplit0[0];
                                    }
                                    // The comparison ignores case: "sales" matches a mailbox whose
                                    // local part is "SALES". Because of the break, the first match
                                    // in MailBoxList order wins.
                                    if (src_file.ToLower() == dt_account0.ToLower())
                                    {
                                        pe_found = true;
                                        m.Mailbox = mb;
                                        break;
                                    }
                                }
                                catch { }
                            }
                            // When no mailbox matched, defaultusername is used; if that is itself
                            // empty the row keeps a blank target.
                            if (pe_found == false)
                            {
                                m.Mailbox = defaultusername;
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }

            // Rows are bound by reference, so later changes to Mailbox or Status appear after
            // RefreshObject is called on the same object.
            objectListView1.AddObjects(sourceFileListData);
            // Only the descendants of each root are added, not the roots themselves, so a root's
            // path never matches in CheckFolderForSave.
            foreach (TreeNode tnd in treeView.Nodes)
            {
                BuildTreeNodeList(ListTreeNode, tnd);
            }
        }
        /// <summary>
        /// Depth-first pre-order walk that appends each child before its own children. Example: a
        /// root A with child B and grandchild C appends B, then C.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode SubNode in Node.Nodes)
            {
                Nodes.Add(SubNode);
                BuildTreeNodeList(Nodes, SubNode);
            }
        }
        /// <summary>
        /// One button serves both states. Its text is "Cancel" only while a run is active, and then
        /// it only raises the flag, which the worker honours at its next folder or item check. With
        /// any other text the form closes.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
            }
            else
            {
                this.Close();
            }
        }
        /// <summary>
        /// Linear search by exact FilePath. It returns a new empty sourceFileList rather than null
        /// when nothing matches, so a caller gets an object either way.
        /// </summary>
        public sourceFileList getSourceFileNode(string filepath)
        {
            sourceFileList sources = new sourceFileList();
            foreach (var m in sourceFileListData)
            {
                try
                {
                    if (m.FilePath == filepath)
                    {
                        sources = m;
                        break;
                    }
                }
                catch { }
            }
            return sources;
        }
        /// <summary>
        /// Applies a mapping chosen in the dialog to every row with that exact FilePath and
        /// repaints it. It is ignored entirely when MailBoxList is empty.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            if (MailBoxList.Count > 0)
            {
                foreach (var m in sourceFileListData)
                {
                    if (m.FilePath == source)
                    {
                        m.Mailbox = destination;
                        objectListView1.RefreshObject(m);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the mailbox mapping dialog for the selected row, and selects the first row when
        /// none is selected. A click, the Enter key and the mapping button all land here.
        /// </summary>
        public void ColumnMapping()
        {
            if (objectListView1.Items.Count > 0)
            {
                if (objectListView1.SelectedItem == null)
                {
                    // Selecting row 0 and focusing the list makes SelectedItem available to the
                    // check below.
                    objectListView1.Items[0].Selected = true;
                    objectListView1.Select();
                }
                if (objectListView1.SelectedItem != null)
                {
                    // Column 0 text is the FilePath aspect and sub-item 1 is the Mailbox aspect,
                    // following the column order set in InitializeComponent.
                    string myListViewItem = objectListView1.SelectedItem.Text;
                    string myListViewItemOutlookMapping = objectListView1.SelectedItem.SubItems[1].Text;
                    // A non-null szFrmMapping means a dialog is already open, which blocks a
                    // second one from a repeated click or key press.
                    if (myListViewItem != "" && MailBoxList.Count > 0 && szFrmMapping == null)
                    {
                        sourceFileList mySource = getSourceFileNode(myListViewItem);
                        // The dialog receives the row's file path, the current mailbox text, the
                        // mailbox list and the current service for its own lookups.
                        szFrmMapping = new EWS_Mapping();
                        szFrmMapping.Owner = this;
                        szFrmMapping.CurrentPSTFile = myListViewItem;
                        szFrmMapping.OutlookMappingText = myListViewItemOutlookMapping;
                        szFrmMapping.MailBoxList = MailBoxList;
                        szFrmMapping.exservices = this.exservices;
                        szFrmMapping.StartPosition = FormStartPosition.CenterParent;
                        // Runs when the modal dialog closes. The mapping is applied only if the
                        // dialog reports changeAction, and the field is cleared so the next click
                        // can open a new dialog.
                        szFrmMapping.FormClosed += (_, arg) =>
                        {
                            if (szFrmMapping != null)
                            {
                                if (szFrmMapping.changeAction == true)
                                {
                                    string _source = szFrmMapping.CurrentPSTFile;
                                    string _destination = szFrmMapping.OutlookMappingText;
                                    ChangeMappingField(_source, _destination);
                                }
                            }
                            szFrmMapping = null;
                            this.Enabled = true;
                        };
                        // ShowDialog blocks until the dialog closes, and by then the FormClosed
                        // handler has already applied any change.
                        szFrmMapping.ShowDialog();
                    }

                }
            }
        }
        private void objectListView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Convert.ToChar(Keys.Return) is character 13, so pressing Enter on a row opens the
            // mapping dialog just like a click.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
            }
        }

        private void objectListView1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// Both bounds are exclusive. With start 09:00 and end 17:00, the values 09:00 and 17:00
        /// return false while 12:00 returns true.
        /// </summary>
        private bool IsBetween(DateTime toTest, DateTime start, DateTime end)
        {
            return (start < toTest) && (toTest < end);
        }

        /// <summary>
        /// Answers whether the tree node with this FullPath is checked. The first node with an
        /// equal path decides; a path not in ListTreeNode, including any root path, returns false
        /// and that folder is skipped.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool StatusCheck = false;
            foreach (var m in ListTreeNode)
            {
                if (m.FullPath == fullpath)
                {
                    if (m.Checked == true)
                    {
                        StatusCheck = true;
                        break;
                    }
                    else
                    {
                        StatusCheck = false;
                        break;
                    }
                }
            }
            return StatusCheck;
        }
        /// <summary>
        /// Joins each backslash-separated piece of append onto sourcePath with Path.Combine,
        /// dropping empty pieces. Example: ("C:\Logs", "a\b") gives C:\Logs\a\b, and ("", "Inbox")
        /// gives Inbox. A null or empty append returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (string path in append.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (string.IsNullOrEmpty(path) == false)
                    {
                        sourcePath = System.IO.Path.Combine(sourcePath, path);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// Deletes the files, then each subfolder when recursive is set, then the folder itself.
        /// Each deletion fails silently. The result is true whenever the folder existed, even if
        /// something could not be removed, and false only when it was missing or an unexpected
        /// error was thrown.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return false;
                }
                {
                    try
                    {
                        foreach (string file in Directory.GetFiles(folderPath))
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch { }
                        }
                    }
                    catch { }
                    if (recursive == true)
                    {
                        try
                        {
                            foreach (string directory in Directory.GetDirectories(folderPath))
                            {
                                try
                                {
                                    EraseDirectory(directory, recursive);
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    try
                    {
                        // Directory.Delete without the recursive flag throws when anything is left
                        // inside. That exception is caught here, so a folder that still holds
                        // files simply remains.
                        Directory.Delete(folderPath);
                    }
                    catch { }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Splits on both slash kinds and drops empty parts, so "a\b/c\" yields "c"; an empty or
        /// separator-only path yields null.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }
        /// <summary>
        /// Finds or creates a folder in the target mailbox through an Aspose EWS client. Calendar,
        /// contact, journal and task types resolve straight to that mailbox's well-known folder.
        /// Other types walk folderPath one segment at a time from the root, reusing a subfolder
        /// whose name matches without regard to case and creating it otherwise. Returns null if the
        /// root cannot be read or an unexpected error occurs.
        /// </summary>
        private ExchangeFolderInfo InitFolderPathID(IEWSClient dest_exchange_client, string folderPath, ExchangeFolderType FolderType, string currentmailbox)
        {
            try
            {
                // StringSplitOptions.None keeps empty parts, so a leading or doubled separator
                // gives empty segments; the walk below skips them.
                string[] fp = folderPath.Split(new[] { "\\", "/" }, StringSplitOptions.None);

                ExchangeFolderInfo folderInfo = null;
                try
                {
                    if (!string.IsNullOrEmpty(currentmailbox))
                    {
                        try
                        {
                            // Any usertype except "User" impersonates the target. A failure here
                            // is only written to the console, and the lookup below still runs.
                            if (usertype != "User")
                            {
                                dest_exchange_client.ImpersonateUser(ItemChoice.SmtpAddress, currentmailbox);
                            }
                        }
                        catch (Exception e1)
                        {
                            Console.WriteLine(e1.Message);
                        }
                        // The root of the named mailbox is the starting point of the path walk;
                        // with no mailbox name the client's own mailbox root is used.
                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.GetMailboxInfo(currentmailbox).RootUri);
                    }
                    else
                    {
                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.MailboxInfo.RootUri);
                    }
                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1.Message);
                }
                // If the root could not be read, folderInfo stays null and is returned as is.
                if (folderInfo != null)
                {
                    bool action = false;
                    try
                    {
                        try
                        {
                            // For these four types the path is not used; the folder comes from the
                            // matching well-known URI of the mailbox, and action marks that the
                            // lookup succeeded.
                            if (FolderType == ExchangeFolderType.Calendar)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentmailbox))
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.GetMailboxInfo(currentmailbox).CalendarUri);
                                    }
                                    else
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.MailboxInfo.CalendarUri);
                                    }
                                    action = true;
                                }
                                catch { }
                            }
                            else if (FolderType == ExchangeFolderType.Contact)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentmailbox))
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.GetMailboxInfo(currentmailbox).ContactsUri);
                                    }
                                    else
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.MailboxInfo.ContactsUri);
                                    }
                                    action = true;
                                }
                                catch { }
                            }
                            else if (FolderType == ExchangeFolderType.Journal)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentmailbox))
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.GetMailboxInfo(currentmailbox).JournalUri);
                                    }
                                    else
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.MailboxInfo.JournalUri);
                                    }
                                    action = true;
                                }
                                catch { }
                            }
                            else if (FolderType == ExchangeFolderType.Task)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentmailbox))
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.GetMailboxInfo(currentmailbox).TasksUri);
                                    }
                                    else
                                    {
                                        folderInfo = dest_exchange_client.GetFolderInfo(dest_exchange_client.MailboxInfo.TasksUri);
                                    }
                                    action = true;
                                }
                                catch { }
                            }
                        }
                        catch { }
                        // Returning here means the well-known folder is used and folderPath is
                        // ignored for these types. If the lookup threw, action stays false and the
                        // path walk below runs instead.
                        if (action == true)
                        {
                            return folderInfo;
                        }
                    }
                    catch { }
                    // Path walk from the mailbox root, one segment per pass, with folderInfo
                    // always holding the deepest folder reached.
                    foreach (string f in fp)
                    {
                        if (string.IsNullOrEmpty(f) == false)
                        {
                            if (dest_exchange_client != null)
                            {
                                try
                                {
                                    // Each segment lists the children of the folder found so far.
                                    // A path "Inbox\Projects\Alpha" therefore costs one listing
                                    // per segment, plus one creation for each missing level.
                                    ExchangeFolderInfoCollection subFolders = dest_exchange_client.ListSubFolders(folderInfo);
                                    action = false;
                                    foreach (var sub in subFolders)
                                    {
                                        // There is no break on a name match, so if several
                                        // children share the name when case is ignored, the last
                                        // one listed wins.
                                        if (sub.DisplayName.ToLower() == f.ToLower())
                                        {
                                            action = true;
                                            folderInfo = sub;
                                        }
                                        // Reached for these types only when the well-known lookup
                                        // failed; the first child listed is then taken, whatever
                                        // its name.
                                        if (FolderType == ExchangeFolderType.Calendar)
                                        {
                                            action = true;
                                            folderInfo = sub;
                                            break;
                                        }
                                        else if (FolderType == ExchangeFolderType.Contact)
                                        {
                                            action = true;
                                            folderInfo = sub;
                                            break;
                                        }
                                        else if (FolderType == ExchangeFolderType.Journal)
                                        {
                                            action = true;
                                            folderInfo = sub;
                                            break;
                                        }
                                        else if (FolderType == ExchangeFolderType.Task)
                                        {
                                            action = true;
                                            folderInfo = sub;
                                            break;
                                        }
                                    }
                                    // Creates the missing segment under the current folder and
                                    // continues from it, so every later segment is created beneath
                                    // the new folder. A failure is logged and the walk continues
                                    // from the folder found so far.
                                    if (action == false)
                                    {
                                        folderInfo = dest_exchange_client.CreateFolder(folderInfo.Uri, f, FolderType);
                                    }
                                }
                                catch (Exception e1)
                                {
                                    Console.WriteLine(e1.Message);
                                }
                            }
                        }

                    }
                }
                // For path-walked types this is the deepest folder reached, which is the parent of
                // the failed segment when a creation failed.
                return folderInfo;
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
                return null;
            }
        }
        /// <summary>
        /// Keeps the EWS sign-in usable. When a service exists, it reads the token expiry and, with
        /// under ten minutes left, renews the token and swaps the credentials on the same service.
        /// When no service exists, it acquires a token, builds a new ExchangeService, tests it and
        /// publishes it to this form and to o365_Lib. ews_refresh is raised during the work, and
        /// because the method is async void, callers poll that flag instead of awaiting.
        /// </summary>
        private async void RefreshTokan()
        {
            //Tokan Expire Time Show
            string TokanStatus = "Please wait ....";
            // Stays 0 if the expiry cannot be read, which is below the threshold and therefore
            // forces a refresh.
            double RemainTime = 0;
            DateTime dt_Now = System.DateTime.Now;
            if (_access_paramiter.exservices != null)
            {
                try
                {
                    TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                    // Minutes from now to expiry. Example: expiry at 14:25 with now at 14:18 gives
                    // 7, which triggers a refresh, while an expiry at 14:40 gives 22 and leaves
                    // the token alone. A token that has already expired gives a negative value and
                    // also refreshes.
                    RemainTime = _access_paramiter.session_expire_time.LocalDateTime.Subtract(dt_Now).TotalMinutes;
                    TokanStatus += " " + ("(" + "Minute :" + RemainTime.ToString() + ")");
                }
                catch { }
                try
                {
                    // The refresh happens before expiry, not after it, with a ten-minute margin.
                    if (RemainTime < 10)
                    {
                        this.ews_refresh = true;

                        // Called from the background worker as well as the UI thread, so label
                        // updates go through Invoke when needed.
                        if (labelTokan.InvokeRequired)
                        {
                            labelTokan.Invoke((MethodInvoker)delegate {
                                labelTokan.Text = "Please wait -- refresh access token";
                            });
                        }
                        else
                        { labelTokan.Text = "Please wait -- refresh access token"; }
                        if (_access_paramiter != null)
                        {
                            try
                            {
                                AuthenticationResult result = null;
                                try
                                {
                                    // The renewed token replaces only the credentials; the service
                                    // URL, headers and timeout stay as they were.
                                    result = await _access_paramiter.RefreshAccessToken(result, _access_paramiter);
                                    if (result != null)
                                    {
                                        _access_paramiter.exservices.Credentials = new OAuthCredentials(result.AccessToken);
                                        this.exservices = _access_paramiter.exservices;
                                    }
                                    if (labelTokan.InvokeRequired)
                                    {
                                        labelTokan.Invoke((MethodInvoker)delegate {
                                            labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                        });
                                    }
                                    else
                                    { labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username; }
                                    // Lowering the flag releases any caller that polls
                                    // ews_refresh.
                                    this.ews_refresh = false;
                                }
                                catch (MsalException msalEx)
                                {
                                    labelTokan.Text = "Error acquiring access token: " + msalEx.Message;
                                }
                            }
                            catch (Exception e2)
                            {
                                labelTokan.Text = e2.Message;
                            }
                        }
                    }
                }
                catch (Exception e1)
                {
                    labelTokan.Text = e1.Message;
                }
            }
            else
            {

                try
                {
                    if (labelTokan.InvokeRequired)
                    {
                        labelTokan.Invoke((MethodInvoker)delegate {
                            labelTokan.Text = "Please wait -- refresh access token";
                        });
                    }
                    else
                    { labelTokan.Text = "Please wait -- refresh access token"; }
                    // Creates an empty AccessParameters so the code below can read ClientId and
                    // TenantId without a null check.
                    if (_access_paramiter == null)
                    {
                        _access_paramiter = new AccessParameters();
                    }
                    try
                    {
                        AuthenticationResult _authResult = null;

                        try
                        {
                            this.ews_refresh = true;

                            var options = new PublicClientApplicationOptions
                            {
                                ClientId = _access_paramiter.ClientId,
                                TenantId = _access_paramiter.TenantId
                            };

                            // The "common" authority accepts accounts from any tenant; the value
                            // is also stored on the parameters.
                            string Tanent_type = "common";
                            _access_paramiter.Tenant_type = Tanent_type;


                            // The client uses the parameters' ClientId and TenantId and the public
                            // cloud authority, with authority validation turned on.
                            var _publicClientApp = PublicClientApplicationBuilder
                           .CreateWithApplicationOptions(options)
                           .WithAuthority(Microsoft.Identity.Client.AzureCloudInstance.AzurePublic, Tanent_type, true)
                           .Build();
                            //Exchange First When tokan expire -- Refresh tokan  
                            if (_access_paramiter._delete_action)
                            {
                                // With _delete_action set, GetAccessToken obtains a new token;
                                // otherwise RefreshAccessToken renews one. Both calls block this
                                // thread through .Result until they complete.
                                _authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                            }
                            else
                            {
                                _authResult = _access_paramiter.RefreshAccessToken(_authResult, _access_paramiter).Result;
                            }

                            var this_account = _publicClientApp.GetAccountsAsync().Result;
                            // The flag is lowered once the token calls have returned, and in the
                            // finally below when they fail, so a caller polling it goes on.
                            this.ews_refresh = false;
                        }

                        catch (MsalException msalEx)
                        {
                            MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            this.ews_refresh = false;
                        }
                        try
                        {
                            // A service is built only when a token was obtained.
                            if (_authResult != null)
                            {
                                _access_paramiter.exservices = new ExchangeService();
                                // The EWS endpoint from the EwsUrl setting; OAuth bearer credentials
                                // carry the access token.
                                _access_paramiter.exservices.Url = new Uri(System.Configuration.ConfigurationManager.AppSettings["EwsUrl"]);
                                _access_paramiter.exservices.Credentials = new OAuthCredentials(_authResult.AccessToken);
                                // X-AnchorMailbox names the signed-in account so Exchange Online
                                // routes the requests to that mailbox's server.
                                _access_paramiter.exservices.HttpHeaders.Add("X-AnchorMailbox", _authResult.Account.Username);
                                var mailbox = new Mailbox(_authResult.Account.Username);
                                try
                                {
                                    //Test Access_TOKEN
                                    FolderView view = new FolderView(Int32.MaxValue);
                                    // Listing the folders under the message root proves the token
                                    // works before the service is handed out. The long timeout is
                                    // applied only when that call succeeds.
                                    _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                                    // 900000 ms is 15 minutes per request.
                                    _access_paramiter.exservices.Timeout = 900000;/*15 Minute = 900,000  */
                                }
                                catch (Exception e1)
                                {
                                    MessageBox.Show(e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        catch (MsalException msalEx)
                        {
                            MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show(e1.Message);
                    }
                    // The service is published only when one now exists.
                    if (_access_paramiter.exservices != null)
                    {
                        this.exservices = _access_paramiter.exservices;
                        // Publishing to o365_Lib as well means a run already under way uses the
                        // new service for its next import.
                        if (o365_Lib != null)
                        {
                            o365_Lib.exservices = this.exservices;
                        }
                    }
                }
                catch (Exception e1)
                {
                    MessageBox.Show(e1.Message);
                }
                try
                {
                    // The expiry is read after the new sign-in so that the label reflects the
                    // fresh token.
                    TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                    RemainTime = _access_paramiter.session_expire_time.LocalDateTime.Subtract(dt_Now).TotalMinutes;
                    TokanStatus += " " + ("(" + "Minute :" + RemainTime.ToString() + ")");
                }
                catch { }
            }

            //Tokan Show to - Label
            if (labelTokan.InvokeRequired)
            {
                // TokanStatus still reads "Please wait ...." when the expiry could not be read in
                // either branch.
                labelTokan.Invoke((MethodInvoker)delegate {
                    labelTokan.Text = TokanStatus;
                });
            }
            else
            { labelTokan.Text = TokanStatus; }
        }

        /// <summary>
        /// Central progress sink for the worker. It first runs the token check, then writes the
        /// status text, the progress value and the folder row. A null message leaves the text
        /// unchanged, and all failures are swallowed, so reporting never stops an upload.
        /// </summary>
        private void ReportingMessage(string message, int index, savingLogProgress tempLog)
        {
            try
            {
                // Every progress update doubles as a token check, so a long folder keeps its token
                // renewed without a separate timer.
                RefreshTokan();
                // Calls from the worker need Invoke; the else branch does the same work directly
                // on the UI thread.
                if (toolStripStatusL1.InvokeRequired)
                {
                    toolStripStatusL1.Invoke((MethodInvoker)delegate {
                        if (message != null)
                        {
                            toolStripStatusL1.Text = message;
                            toolStripStatusL1.Refresh();
                        }
                        // The value is set only for 0 < index < Maximum. With 50 entries Maximum
                        // is 51, so index 50 is shown and index 0 is ignored.
                        if (index > 0 && progressBar1.Maximum > index)
                        {
                            progressBar1.Value = index;
                        }
                        if (tempLog != null)
                        { fastObjectListView1.RefreshObject(tempLog); }
                    });
                }
                else
                {
                    if (message != null)
                    {
                        toolStripStatusL1.Text = message;
                        toolStripStatusL1.Refresh();
                    }
                    if (index > 0 && progressBar1.Maximum > index)
                    {
                        progressBar1.Value = index;
                    }
                    if (tempLog != null)
                    { fastObjectListView1.RefreshObject(tempLog); }
                }

            }
            catch { }
        }
        /// <summary>
        /// Worker body like LoadData, without the upload log; Import Now starts LoadData. For every
        /// source it binds a new O365_Lib to the mapped mailbox. Then, for every checked folder, it opens the Notes view, ensures the
        /// target folder and uploads each entry with a throttling retry. UI changes go through
        /// Invoke because it runs on a thread-pool thread. Each source ends with Status Cancel or
        /// Completed, and the buttons are restored at the end.
        /// </summary>
        private void ImportTaskLoadData(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // With no service yet, it takes the one on the access parameters, or else starts a
            // sign-in and polls once a second until RefreshTokan lowers ews_refresh.
            if (exservices == null)
            {
                if (_access_paramiter.exservices != null)
                {
                    this.exservices = _access_paramiter.exservices;
                }
                else
                {
                    RefreshTokan();
                    // DoEvents plus a one-second sleep per poll; the loop ends only when
                    // ews_refresh is lowered.
                    while (ews_refresh == true)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(1000);
                    }
                }
            }
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)delegate {
                    this.objectListView1.Enabled = false;
                    buttonCancel.Text = "Cancel";
                    linkLabel4.Enabled = false;
                    // The checkbox is read once per run, so changing it during a run has no effect
                    // until the next one.
                    if (checkBoxCNAddress.Checked)
                    {
                        this.translate_cn_smtp = true;
                    }
                    else
                    {
                        this.translate_cn_smtp = false;
                    }
                });
            }
            else
            {
                this.objectListView1.Enabled = false;
                buttonCancel.Text = "Cancel";
                linkLabel4.Enabled = false;
                if (checkBoxCNAddress.Checked)
                {
                    this.translate_cn_smtp = true;
                }
                else
                {
                    this.translate_cn_smtp = false;
                }

            }
            // Cleared at the start so that a cancel from an earlier run does not stop this one.
            cancel_process = false;

            if (sourceFileListData.Count > 0)
            {

                try
                {
                    foreach (var sofList in sourceFileListData)
                    {
                        // Once cancelled, later sources skip their work but still reach the status
                        // update below and are marked Cancel.
                        if (cancel_process == false)
                        {
                            //Clear Message Log
                            MessageLog = new List<savingLogProgress>();
                            // Per-source state is overwritten here. The folder rows already in
                            // fastObjectListView1 are not cleared, so the rows of all sources stay
                            // listed.
                            DestinationStoreName = sofList.FileName;
                            this.FolderList = sofList.FolderList;
                            CurrentSource = sofList;
                            currentmailbox = sofList.Mailbox;
                            string SourceFilename = Path.GetFileNameWithoutExtension(sofList.FilePath);
                            string user_log_path = _logDirectory;
                            // The folder name joins the source name and the mailbox, e.g.
                            // o365+sales+<mailbox>; PathCombine turns any backslash in these parts
                            // into further subfolders.
                            user_log_path = PathCombine(user_log_path, "o365+" + SourceFilename + "+" + currentmailbox);
                            if (!Directory.Exists(user_log_path))
                            {
                                Directory.CreateDirectory(user_log_path);
                            }

                            // GetFileNameWithoutExtension strips only the last extension; this
                            // line also removes any remaining ".nsf" text, so "sales.nsf.nsf"
                            // becomes "sales".
                            SourceFilename = SourceFilename.Replace(".nsf", "");
                            DestinationStoreName = SourceFilename;



                            // A fresh O365_Lib per source ties all folder lookups and imports to
                            // this source's mailbox. It is constructed with the current service,
                            // and RefreshTokan can later replace that service through
                            // o365_Lib.exservices.
                            o365_Lib = new O365_Lib(exservices, this._access_paramiter, currentmailbox);


                            // A source without a folder list uploads nothing but is still marked
                            // Completed by the status update below.
                            if (this.FolderList != null)
                            {
                                if (buttonMigration.InvokeRequired)
                                {
                                    buttonMigration.Invoke((MethodInvoker)delegate {
                                        // The log button becomes usable once a source starts, and
                                        // the migration button stays disabled until the run ends.
                                        buttonLogFolder.Enabled = true;
                                        buttonMigration.Enabled = false;
                                        sofList.Status = "Running";
                                    });
                                }
                                else
                                {
                                    buttonLogFolder.Enabled = true;
                                    buttonMigration.Enabled = false;
                                    sofList.Status = "Running";

                                }
                                try
                                {
                                    foreach (clsFolderList c in this.FolderList)
                                    {
                                        // Folders without a tree node cannot be checked, so they
                                        // are skipped.
                                        if (c.TreeNode != null)
                                        {
                                            NotesViewEntryCollection collEntry = null;
                                            // Only folders whose tree node is checked are
                                            // migrated; cancel is also tested here so that no new
                                            // folder starts after Cancel.
                                            if (CheckFolderForSave(c.TreeNode.FullPath) == true && cancel_process == false)
                                            {
                                                int counter = 0;

                                                // A new converter per folder, carrying the open
                                                // database, the exporter, the DXL body option, the
                                                // temp path, the folder name and the CN translation
                                                // settings.
                                                notesMailItems = new NotesMailItems();
                                                notesMailItems.notesDatabase = CurrentSource.notesDatabase;
                                                notesMailItems.exporter = CurrentSource.exporter;

                                                notesMailItems.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                notesMailItems.tempPath = this.tempPath;
                                                notesMailItems.FolderName = c.FullPath;
                                                notesMailItems.translate_cn_smtp = translate_cn_smtp;
                                                notesMailItems.nscnList = this.nscnList;

                                                // The target path is built by getFolderPath, and
                                                // then the source path and the characters (, ) and $
                                                // are removed. Example: "Top of Personal
                                                // Folders\($Inbox)" becomes "($Inbox)", then
                                                // "Inbox".
                                                string FolderPath = getFolderPath(c.FullPath);
                                                FolderPath = FolderPath.Replace(CurrentSource.FilePath, "");
                                                FolderPath = FolderPath.Replace("(", "");
                                                FolderPath = FolderPath.Replace(")", "");
                                                FolderPath = FolderPath.Replace("$", "");
                                                if (!string.IsNullOrEmpty(FolderPath))
                                                {
                                                    // Removes a remaining root label together with its
                                                    // backslash; a path that becomes empty skips the
                                                    // folder.
                                                    FolderPath = FolderPath.Replace(@"Top of Personal Folders\", "");
                                                    FolderPath = FolderPath.Replace(@"Top of Personal Folders\", "");
                                                    if (!string.IsNullOrEmpty(FolderPath) && cancel_process == false)
                                                    {
                                                        try
                                                        {
                                                            counter = 0;
                                                            foldername = c.FullPath;
                                                            // GetView takes the Notes folder name as listed in
                                                            // FolderList, not the cleaned target path.
                                                            var defaultFolder = CurrentSource.notesDatabase.GetView(c.FullPath);
                                                            if (defaultFolder != null)
                                                            {
                                                                List<AttachmentList> attachList = new List<AttachmentList>();

                                                                // AllEntries gives every entry of the view; its
                                                                // Count sets both the loop bound and the progress
                                                                // maximum.
                                                                collEntry = defaultFolder.AllEntries;
                                                                if (collEntry != null)
                                                                {
                                                                    counter = collEntry.Count;
                                                                }
                                                            }
                                                            // The progress row must be created and added on the
                                                            // UI thread; tempLog is then shared by the worker
                                                            // and ReportingMessage for this folder.
                                                            if (buttonMigration.InvokeRequired)
                                                            {
                                                                buttonMigration.Invoke((MethodInvoker)delegate {
                                                                    tempLog = new savingLogProgress();
                                                                    tempLog.mailbox_name = this.DestinationStoreName;
                                                                    // The row shows the source file and the target
                                                                    // mailbox, e.g. "sales.nsf ===> <mailbox>".
                                                                    tempLog.currentmailbox = SourceFilename + ".nsf" + " ===> " + currentmailbox;
                                                                    tempLog.folder_path = FolderPath;
                                                                    tempLog.loaded_message_count = counter;

                                                                    tempLog.saved_message_count = 0;
                                                                    toolStripStatusL1.Text = "Please wait... loading folder";
                                                                    // One more than the entry count, so the last
                                                                    // position still passes the Maximum > index test in
                                                                    // ReportingMessage.
                                                                    progressBar1.Maximum = counter + 1;

                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }
                                                                });
                                                            }
                                                            else
                                                            {
                                                                tempLog = new savingLogProgress();
                                                                tempLog.mailbox_name = this.DestinationStoreName;
                                                                tempLog.folder_path = FolderPath;
                                                                tempLog.loaded_message_count = counter;

                                                                tempLog.saved_message_count = 0;
                                                                toolStripStatusL1.Text = "Please wait... loading folder";
                                                                progressBar1.Maximum = counter + 1;

                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            // Empty or unopened views have counter 0 and only
                                                            // get their progress row.
                                                            if (counter > 0)
                                                            {
                                                                int att_err = 0;
                                                                // Makes up to six attempts to get the target folder.
                                                                // After each failure it waits about ten seconds, and
                                                                // after the fifth failure it makes one last try.
                                                                // Items are walked afterwards even if all attempts
                                                                // fail.
                                                                while (true)
                                                                {
                                                                    // Without a service the folder is not looked up, and
                                                                    // whatever EWS_CurrentFolder already holds is
                                                                    // tested.
                                                                    if (this.exservices != null)
                                                                    {
                                                                        o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(FolderPath, "");
                                                                    }
                                                                    if (o365_Lib.EWS_CurrentFolder != null || att_err >= 5)
                                                                    {
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        att_err++;
                                                                        // Raises the request timeout to 800000 ms, about 13
                                                                        // minutes, before the next attempt.
                                                                        this.exservices.Timeout = 800000;
                                                                        ReportingMessage("Please wait - Creating Folders", 0, tempLog);
                                                                        System.Threading.Thread.Sleep(9999);
                                                                    }

                                                                }
                                                                // Positions run from 1 to counter inclusive, as view
                                                                // positions are 1-based. An entry that throws or
                                                                // converts to null is passed over.
                                                                for (int entryPos = 1; entryPos <= (counter); entryPos++)
                                                                {
                                                                    // In Demo mode the folder stops after position 30.
                                                                    // Cancel is honoured only between items.
                                                                    if ((this.SoftwareAs == "Demo" && entryPos > 30) || cancel_process == true)
                                                                    { break; }
                                                                    // A failing entry is dropped silently, and the loop
                                                                    // moves to the next position without a progress
                                                                    // report for it.
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            NotesViewEntry collDocument = collEntry.GetNthEntry(entryPos);

                                                                            // Converts the Notes entry to a MapiMessage; a null
                                                                            // result skips the entry.
                                                                            MapiMessage msg = notesMailItems.CreateMapiMessage(collDocument);
                                                                            if (msg != null)
                                                                            {
                                                                                string action = "";
                                                                                int error_count = 0;
                                                                                // Upload loop: it routes the message by class, then
                                                                                // repeats only when the result reports server
                                                                                // throttling.
                                                                                while (true)
                                                                                {
                                                                                    if (this.exservices != null)
                                                                                    {
                                                                                        if (msg != null)
                                                                                        {
                                                                                            // A null class becomes empty and matches none of the
                                                                                            // special branches below, so it is imported as mail.
                                                                                            if (msg.MessageClass == null) { msg.MessageClass = ""; }
                                                                                            // Appointment classes and any class containing
                                                                                            // "meeting" go to the calendar; the test ignores
                                                                                            // case.
                                                                                            if (msg.MessageClass.ToLower() == "ipm.appointment" || msg.MessageClass.ToLower() == "ipf.appointment" || msg.MessageClass.ToLower().Contains("meeting"))
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    if (o365_Lib.EWS_CalendarCurrentFolder != null)
                                                                                                    {
                                                                                                        // Preset to "fail", so that an empty ICS text or an
                                                                                                        // ICS import that returns "fail" falls through to
                                                                                                        // the MapiCalendar conversion.
                                                                                                        action = "fail";
                                                                                                        if (!string.IsNullOrEmpty(notesMailItems.ics_calendar_mimecontent))
                                                                                                        {
                                                                                                            action = o365_Lib.ImportAppointmentItems(o365_Lib.EWS_CalendarCurrentFolder.Id, notesMailItems.ics_calendar_mimecontent);
                                                                                                        }
                                                                                                        if (action == "fail")
                                                                                                        {
                                                                                                            // ToMapiMessageItem returns the typed item for the
                                                                                                            // message class; a cast that does not fit throws
                                                                                                            // into the catch, and action keeps its last value.
                                                                                                            var calendarItem = (MapiCalendar)msg.ToMapiMessageItem();
                                                                                                            action = o365_Lib.ImportAppointmentItems(o365_Lib.EWS_CalendarCurrentFolder.Id, calendarItem);
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            else if (msg.MessageClass.ToLower() == "ipm.contact" || msg.MessageClass.ToLower() == "ipf.contact")
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    // Contacts go through a MapiContact cast of the
                                                                                                    // converted message. Without a contact folder on
                                                                                                    // o365_Lib, action stays empty.
                                                                                                    if (o365_Lib.EWS_ContactCurrentFolder != null)
                                                                                                    {
                                                                                                        var cItem = (MapiContact)msg.ToMapiMessageItem();
                                                                                                        action = o365_Lib.ImportContactItems(o365_Lib.EWS_ContactCurrentFolder.Id, cItem);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            else if (msg.MessageClass == "IPM.Task")
                                                                                            {
                                                                                                // The task and sticky-note classes are matched with
                                                                                                // exact case, unlike the calendar and contact tests,
                                                                                                // which ignore case.
                                                                                                try
                                                                                                {
                                                                                                    if (o365_Lib.EWS_TaskCurrentFolder != null)
                                                                                                    {
                                                                                                        var tItem = (MapiTask)msg.ToMapiMessageItem();
                                                                                                        action = o365_Lib.ImportTaskItems(o365_Lib.EWS_TaskCurrentFolder.Id, tItem);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            else if (msg.MessageClass == "IPF.StickyNote")
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    if (o365_Lib.EWS_NotesCurrentFolder != null)
                                                                                                    {
                                                                                                        var item = (MapiNote)msg.ToMapiMessageItem();
                                                                                                        action = o365_Lib.ImportStickyNoteItems(o365_Lib.EWS_NotesCurrentFolder.Id, item);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            else if (o365_Lib.EWS_CurrentFolder != null)
                                                                                            {
                                                                                                // All other classes are imported as mail into the
                                                                                                // folder resolved above. When that folder is null,
                                                                                                // no import runs and action stays empty.
                                                                                                action = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, msg);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // This text does not contain the throttling phrase,
                                                                                        // so after the 50-second wait and the token check
                                                                                        // the loop exits and the item is reported with this
                                                                                        // text.
                                                                                        action = "error - exchange services return null";
                                                                                        System.Threading.Thread.Sleep(50000);
                                                                                        RefreshTokan();
                                                                                    }
                                                                                    // Repeats only when the lowercased result contains
                                                                                    // both "error" and the throttling phrase. Example:
                                                                                    // "error -- The server cannot service this request
                                                                                    // right now" retries after 10 s, while "success" or
                                                                                    // any other error breaks. There is no attempt limit,
                                                                                    // and Cancel is not checked inside this loop.
                                                                                    if (!((action.ToLower()).Contains("error")) || !((action.ToLower()).Contains("the server cannot service this request right now")))
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        error_count++;
                                                                                        string message = "Please wait - uploading again - Attept - " + error_count.ToString() + System.Environment.NewLine;
                                                                                        // The "--" separators in the result become line
                                                                                        // breaks in the status text.
                                                                                        message += action.Replace("--", System.Environment.NewLine);
                                                                                        ReportingMessage(message, entryPos, tempLog);
                                                                                        System.Threading.Thread.Sleep(10000);
                                                                                    }
                                                                                }

                                                                                //Reporting Import Message
                                                                                tempLog.saved_message_count = entryPos;
                                                                                // The status line is written only when the message
                                                                                // has a subject. The saved count above is updated
                                                                                // either way, but it is repainted only by the next
                                                                                // report.
                                                                                if (msg.Subject != null)
                                                                                {
                                                                                    // Example text: "<result> -- Saving Message 12/50: (
                                                                                    // Budget )".
                                                                                    string message = action + " -- Saving Message " + entryPos.ToString() + "/" + counter.ToString() + ": ( " + msg.Subject.ToString() + " )";
                                                                                    ReportingMessage(message, entryPos, tempLog);
                                                                                }

                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        // Runs for every source, even a skipped one, so after Cancel every
                        // remaining source shows Cancel and the finished ones show Completed.
                        if (buttonMigration.InvokeRequired)
                        {
                            buttonMigration.Invoke((MethodInvoker)delegate {
                                if (cancel_process == true)
                                {
                                    sofList.Status = "Cancel";
                                }
                                else
                                {
                                    sofList.Status = "Completed";
                                }
                                objectListView1.RefreshObject(sofList);
                            });
                        }
                        else
                        {
                            if (cancel_process == true)
                            {
                                sofList.Status = "Cancel";
                            }
                            else
                            {
                                sofList.Status = "Completed";
                            }
                            objectListView1.RefreshObject(sofList);
                        }
                    }

                    // After the last source the migration button is enabled again with the text
                    // "Completed", which makes its next click close the form.
                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke((MethodInvoker)delegate {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            buttonMigration.Text = "Completed";
                            toolStripStatusL1.Text = "Saving process has been completed successfully";
                        });
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        buttonMigration.Text = "Completed";
                        toolStripStatusL1.Text = "Saving process has been completed successfully";
                    }
                }
                catch { }
            }
            // Restores the cancel button to "Exit" and enables the mapping grid and the CN link
            // again, even when the run ended by an exception.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)delegate {
                    buttonCancel.Text = "Exit";
                    linkLabel4.Enabled = true;
                    this.objectListView1.Enabled = true;
                });
            }
            else
            {
                buttonCancel.Text = "Exit";
                linkLabel4.Enabled = true;
                this.objectListView1.Enabled = true;

            }

        }

        /// <summary>
        /// Follows the same flow as ImportTaskLoadData, with a CSV log per folder. Each uploaded
        /// position is written with its result. With Ignore Uploaded Items checked, a position
        /// found in the previous log is not sent again; its record is copied into the new log
        /// instead.
        /// </summary>
        private void LoadData(Object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (exservices == null)
            {
                if (_access_paramiter.exservices != null)
                {
                    this.exservices = _access_paramiter.exservices;
                }
                else
                {
                    RefreshTokan();
                    while (ews_refresh == true)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(1000);
                    }
                }
            }
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)delegate {
                    this.objectListView1.Enabled = false;
                    buttonCancel.Text = "Cancel";
                    linkLabel4.Enabled = false;
                    if (checkBoxCNAddress.Checked)
                    {
                        this.translate_cn_smtp = true;
                    }
                    else
                    {
                        this.translate_cn_smtp = false;
                    }
                });
            }
            else
            {
                this.objectListView1.Enabled = false;
                buttonCancel.Text = "Cancel";
                linkLabel4.Enabled = false;
                if (checkBoxCNAddress.Checked)
                {
                    this.translate_cn_smtp = true;
                }
                else
                {
                    this.translate_cn_smtp = false;
                }

            }
            cancel_process = false;

            if (sourceFileListData.Count > 0)
            {

                try
                {
                    foreach (var sofList in sourceFileListData)
                    {
                        if (cancel_process == false)
                        {
                            //Clear Message Log
                            MessageLog = new List<savingLogProgress>();
                            DestinationStoreName = sofList.FileName;
                            this.FolderList = sofList.FolderList;
                            CurrentSource = sofList;
                            currentmailbox = sofList.Mailbox;

                            string SourceFilename = Path.GetFileNameWithoutExtension(sofList.FilePath);
                            string user_log_path = _logDirectory;
                            user_log_path = PathCombine(user_log_path, "o365+" + SourceFilename + "+" + currentmailbox);
                            if (!Directory.Exists(user_log_path))
                            {
                                Directory.CreateDirectory(user_log_path);
                            }
                            SourceFilename = SourceFilename.Replace(".nsf", "");
                            DestinationStoreName = SourceFilename;

                            o365_Lib = new O365_Lib(this.exservices, this._access_paramiter, currentmailbox);


                            if (this.FolderList != null)
                            {
                                if (buttonMigration.InvokeRequired)
                                {
                                    buttonMigration.Invoke((MethodInvoker)delegate {
                                        buttonLogFolder.Enabled = true;
                                        buttonMigration.Enabled = false;
                                        sofList.Status = "Running";
                                    });
                                }
                                else
                                {
                                    buttonLogFolder.Enabled = true;
                                    buttonMigration.Enabled = false;
                                    sofList.Status = "Running";
                                }
                                try
                                {
                                    foreach (clsFolderList c in this.FolderList)
                                    {
                                        if (c.TreeNode != null)
                                        {
                                            NotesViewEntryCollection collEntry = null;
                                            if (CheckFolderForSave(c.TreeNode.FullPath) == true && cancel_process == false)
                                            {
                                                int counter = 0;

                                                notesMailItems = new NotesMailItems();
                                                notesMailItems.notesDatabase = CurrentSource.notesDatabase;
                                                notesMailItems.exporter = CurrentSource.exporter;

                                                notesMailItems.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                notesMailItems.tempPath = this.tempPath;
                                                notesMailItems.FolderName = c.FullPath;
                                                notesMailItems.translate_cn_smtp = translate_cn_smtp;
                                                notesMailItems.nscnList = this.nscnList;

                                                string FolderPath = getFolderPath(c.FullPath);
                                                FolderPath = FolderPath.Replace(CurrentSource.FilePath, "");
                                                FolderPath = FolderPath.Replace("(", "");
                                                FolderPath = FolderPath.Replace(")", "");
                                                FolderPath = FolderPath.Replace("$", "");
                                                if (!string.IsNullOrEmpty(FolderPath))
                                                {
                                                    FolderPath = FolderPath.Replace(@"Top of Personal Folders\", "");
                                                    FolderPath = FolderPath.Replace(@"Top of Personal Folders\", "");
                                                    if (!string.IsNullOrEmpty(FolderPath) && cancel_process == false)
                                                    {
                                                        // The log file path mirrors the target path below
                                                        // the source's log folder. Example: FolderPath
                                                        // "Inbox\Projects" gives <log
                                                        // folder>\Inbox\Projects.csv.
                                                        string _ime_log_path = PathCombine(user_log_path, FolderPath + ".csv");
                                                        // A new writer per folder, so each folder has its
                                                        // own CSV file.
                                                        LogWriter lw = new LogWriter();
                                                        List<LogItem> _old_stored_items = null;
                                                        if (System.IO.File.Exists(_ime_log_path))
                                                        {
                                                            // The old log is read before LogWriterOpen touches
                                                            // the same file, so earlier results are still
                                                            // available for the skip test.
                                                            _old_stored_items = LogWriter.ReadLogCsvFile(_ime_log_path);
                                                        }
                                                        // The writer stays open for the whole folder and is
                                                        // closed after the last position.
                                                        lw.LogWriterOpen(_ime_log_path);
                                                        try
                                                        {

                                                            counter = 0;
                                                            foldername = c.FullPath;
                                                            var defaultFolder = CurrentSource.notesDatabase.GetView(c.FullPath);
                                                            if (defaultFolder != null)
                                                            {
                                                                List<AttachmentList> attachList = new List<AttachmentList>();

                                                                collEntry = defaultFolder.AllEntries;
                                                                if (collEntry != null)
                                                                {
                                                                    counter = collEntry.Count;
                                                                }
                                                            }
                                                            if (buttonMigration.InvokeRequired)
                                                            {
                                                                buttonMigration.Invoke((MethodInvoker)delegate {
                                                                    tempLog = new savingLogProgress();
                                                                    tempLog.mailbox_name = this.DestinationStoreName;
                                                                    tempLog.currentmailbox = SourceFilename + ".nsf" + " ===> " + currentmailbox;
                                                                    tempLog.folder_path = FolderPath;
                                                                    tempLog.loaded_message_count = counter;

                                                                    tempLog.saved_message_count = 0;
                                                                    toolStripStatusL1.Text = "Please wait... loading folder";
                                                                    progressBar1.Maximum = counter + 1;

                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }
                                                                });
                                                            }
                                                            else
                                                            {
                                                                tempLog = new savingLogProgress();
                                                                tempLog.mailbox_name = this.DestinationStoreName;
                                                                tempLog.folder_path = FolderPath;
                                                                tempLog.loaded_message_count = counter;

                                                                tempLog.saved_message_count = 0;
                                                                toolStripStatusL1.Text = "Please wait... loading folder";
                                                                progressBar1.Maximum = counter + 1;

                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            if (counter > 0)
                                                            {
                                                                int att_err = 0;
                                                                while (true)
                                                                {
                                                                    if (exservices != null)
                                                                    {
                                                                        o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(FolderPath, "");
                                                                    }
                                                                    if (o365_Lib.EWS_CurrentFolder != null || att_err >= 5)
                                                                    {
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        att_err++;
                                                                        this.exservices.Timeout = 800000;
                                                                        ReportingMessage("Please wait - Creating Folders", 0, tempLog);
                                                                        System.Threading.Thread.Sleep(9999);
                                                                    }

                                                                }
                                                                for (int entryPos = 1; entryPos <= (counter); entryPos++)
                                                                {
                                                                    bool item_has_been_inserted = false;
                                                                    // The Demo limit is checked before the skip test, so
                                                                    // skipped positions also count toward it.
                                                                    if ((this.SoftwareAs == "Demo" && entryPos > 30))
                                                                    { break; }
                                                                    try
                                                                    {
                                                                        // The key is the view position as text, e.g. "17",
                                                                        // not a document identity, so a skip assumes the
                                                                        // view lists entries in the same order as in the
                                                                        // previous run.
                                                                        if (checkBoxIgnoreItems.Checked)
                                                                        {
                                                                            if (_old_stored_items != null && _old_stored_items.Count > 0)
                                                                            {
                                                                                item_has_been_inserted = lw.verifyUploadedItems(entryPos.ToString(), _old_stored_items);
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                    // A failed lookup leaves item_has_been_inserted
                                                                    // false, so the item is uploaded rather than
                                                                    // skipped.
                                                                    if (item_has_been_inserted == false)
                                                                    {
                                                                        // Placed after the skip test, so after Cancel the
                                                                        // positions already logged keep being passed over
                                                                        // until the first position that would upload.
                                                                        if (cancel_process == true)
                                                                        { break; }
                                                                        try
                                                                        {
                                                                            try
                                                                            {
                                                                                NotesViewEntry collDocument = collEntry.GetNthEntry(entryPos);

                                                                                MapiMessage msg = notesMailItems.CreateMapiMessage(collDocument);
                                                                                if (msg != null)
                                                                                {
                                                                                    string action = "";
                                                                                    int error_count = 0;
                                                                                    while (true)
                                                                                    {
                                                                                        if (this.exservices != null)
                                                                                        {
                                                                                            if (msg != null)
                                                                                            {
                                                                                                if (msg.MessageClass == null) { msg.MessageClass = ""; }
                                                                                                if (msg.MessageClass.ToLower() == "ipm.appointment" || msg.MessageClass.ToLower() == "ipf.appointment" || msg.MessageClass.ToLower().Contains("meeting"))
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        if (o365_Lib.EWS_CalendarCurrentFolder != null)
                                                                                                        {
                                                                                                            action = "fail";
                                                                                                            if (!string.IsNullOrEmpty(notesMailItems.ics_calendar_mimecontent))
                                                                                                            {
                                                                                                                action = o365_Lib.ImportAppointmentItems(o365_Lib.EWS_CalendarCurrentFolder.Id, notesMailItems.ics_calendar_mimecontent);
                                                                                                            }
                                                                                                            if (action == "fail")
                                                                                                            {
                                                                                                                var calendarItem = (MapiCalendar)msg.ToMapiMessageItem();
                                                                                                                action = o365_Lib.ImportAppointmentItems(o365_Lib.EWS_CalendarCurrentFolder.Id, calendarItem);
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    catch { }
                                                                                                }
                                                                                                else if (msg.MessageClass.ToLower() == "ipm.contact" || msg.MessageClass.ToLower() == "ipf.contact")
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        if (o365_Lib.EWS_ContactCurrentFolder != null)
                                                                                                        {
                                                                                                            var cItem = (MapiContact)msg.ToMapiMessageItem();
                                                                                                            action = o365_Lib.ImportContactItems(o365_Lib.EWS_ContactCurrentFolder.Id, cItem);
                                                                                                        }
                                                                                                    }
                                                                                                    catch { }
                                                                                                }
                                                                                                else if (msg.MessageClass == "IPM.Task")
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        if (o365_Lib.EWS_TaskCurrentFolder != null)
                                                                                                        {
                                                                                                            var tItem = (MapiTask)msg.ToMapiMessageItem();
                                                                                                            action = o365_Lib.ImportTaskItems(o365_Lib.EWS_TaskCurrentFolder.Id, tItem);
                                                                                                        }
                                                                                                    }
                                                                                                    catch { }
                                                                                                }
                                                                                                else if (msg.MessageClass == "IPF.StickyNote")
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        if (o365_Lib.EWS_NotesCurrentFolder != null)
                                                                                                        {
                                                                                                            var item = (MapiNote)msg.ToMapiMessageItem();
                                                                                                            action = o365_Lib.ImportStickyNoteItems(o365_Lib.EWS_NotesCurrentFolder.Id, item);
                                                                                                        }
                                                                                                    }
                                                                                                    catch { }
                                                                                                }
                                                                                                else if (o365_Lib.EWS_CurrentFolder != null)
                                                                                                {
                                                                                                    action = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, msg);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            action = "error - exchange services return null";
                                                                                            System.Threading.Thread.Sleep(50000);
                                                                                            RefreshTokan();
                                                                                        }
                                                                                        if (!((action.ToLower()).Contains("error")) || !((action.ToLower()).Contains("the server cannot service this request right now")))
                                                                                        {
                                                                                            break;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            error_count++;
                                                                                            string message = "Please wait - uploading again - Attept - " + error_count.ToString() + System.Environment.NewLine;
                                                                                            message += action.Replace("--", System.Environment.NewLine);
                                                                                            ReportingMessage(message, entryPos, tempLog);
                                                                                            System.Threading.Thread.Sleep(10000);
                                                                                        }
                                                                                    }

                                                                                    //Reporting Import Message
                                                                                    tempLog.saved_message_count = entryPos;
                                                                                    if (msg.Subject != null)
                                                                                    {
                                                                                        string message = action + " -- Saving Message " + entryPos.ToString() + "/" + counter.ToString() + ": ( " + msg.Subject.ToString() + " )";
                                                                                        ReportingMessage(message, entryPos, tempLog);
                                                                                    }
                                                                                    // Every processed message is logged, whatever its
                                                                                    // result, with the action text as ItemsStatus; a
                                                                                    // failed write is ignored.
                                                                                    try
                                                                                    {
                                                                                        LogItem lgItem = new LogItem();
                                                                                        // The position is the key that verifyUploadedItems
                                                                                        // is given on the next run.
                                                                                        lgItem.ItemsId = entryPos.ToString();
                                                                                        // Subject and message class joined with "--", e.g.
                                                                                        // "Weekly notes--IPM.Note".
                                                                                        lgItem.ItemsSubject = msg.Subject + "--" + msg.MessageClass;
                                                                                        lgItem.ItemsStatus = action;
                                                                                        lgItem.ItemsFolder = FolderPath;
                                                                                        lgItem.comments = "Upload From (" + SourceFilename + ".nsf ==To=> " + currentmailbox + ")";

                                                                                        lw.Write(lgItem);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Skipped positions still advance the saved count
                                                                        // and the progress bar, and are reported as SKIPED
                                                                        // ITEMS.
                                                                        try
                                                                        {
                                                                            tempLog.saved_message_count = entryPos;
                                                                            string message = "SKIPED ITEMS -- Saving Message " + entryPos.ToString() + "/" + counter.ToString();
                                                                            ReportingMessage(message, entryPos, tempLog);
                                                                            // Writes the writer's currentItems, when present,
                                                                            // into the log being built.
                                                                            if (lw != null && lw.currentItems != null)
                                                                            {
                                                                                lw.Write(lw.currentItems);
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                            }
                                                            // Closes this folder's log before the next folder
                                                            // opens its own.
                                                            lw.LogWriterClose();
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        if (buttonMigration.InvokeRequired)
                        {
                            buttonMigration.Invoke((MethodInvoker)delegate {
                                if (cancel_process == true)
                                {
                                    sofList.Status = "Cancel";
                                }
                                else
                                {
                                    sofList.Status = "Completed";
                                }
                                objectListView1.RefreshObject(sofList);
                            });
                        }
                        else
                        {
                            if (cancel_process == true)
                            {
                                sofList.Status = "Cancel";
                            }
                            else
                            {
                                sofList.Status = "Completed";
                            }
                            objectListView1.RefreshObject(sofList);
                        }
                    }

                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke((MethodInvoker)delegate {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            buttonMigration.Text = "Completed";
                            toolStripStatusL1.Text = "Saving process has been completed successfully";
                        });
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        buttonMigration.Text = "Completed";
                        toolStripStatusL1.Text = "Saving process has been completed successfully";
                    }
                }
                catch { }
            }
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)delegate {
                    buttonCancel.Text = "Exit";
                    linkLabel4.Enabled = true;
                    this.objectListView1.Enabled = true;
                    buttonMigration.Enabled = true;
                });
            }
            else
            {
                buttonCancel.Text = "Exit";
                linkLabel4.Enabled = true;
                this.objectListView1.Enabled = true;
                buttonMigration.Enabled = true;
            }

        }

        /// <summary>
        /// The button text picks the action: "Import Now" disables the button and starts a
        /// background worker running LoadData, and any other text closes the form. The worker
        /// enables the button again at its end.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonMigration.Text == "Import Now")
                {
                    // BackgroundWorker runs DoWork on a thread-pool thread, which is why the
                    // worker wraps every control access in Invoke.
                    buttonMigration.Enabled = false;
                    BackgroundWorker bgWorker = new BackgroundWorker();
                    bgWorker.DoWork += new DoWorkEventHandler(LoadData);
                    bgWorker.RunWorkerAsync();
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception) { }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// Opens the CN-to-SMTP mapping dialog for the current sources. Its table replaces nscnList
        /// only when it returns entries, and the next run passes it on when translation is checked.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SMTPConfigration szFrm = new SMTPConfigration();
            szFrm.sourceFileListData = sourceFileListData;
            szFrm.sqldata = sqldata;
            szFrm.StartPosition = FormStartPosition.CenterParent;
            szFrm.FormClosed += (_, arg) =>
            {
                if (szFrm.nscnList != null && szFrm.nscnList.Count > 0)
                {
                    nscnList = szFrm.nscnList;
                }
            };
            szFrm.ShowDialog();
        }
        List<savingLogProgress> MessageLog;
        /// <summary>
        /// Progress row of the folder being uploaded; it is created on the UI thread, updated by
        /// the worker and repainted by ReportingMessage.
        /// </summary>
        savingLogProgress tempLog = null;
        /// <summary>
        /// Turns a Notes folder path into the target path. It applies the user's source-to-target
        /// replacements when mapping is checked, removes the two root labels and rejoins the
        /// remaining pieces without empty parts. Example: "Top of Personal Folders\($Sent)\Old"
        /// becomes "($Sent)\Old", which the caller then cleans to "Sent\Old". On an error the input
        /// path is returned unchanged.
        /// </summary>
        private string getFolderPath(string folderPath)
        {
            try
            {
                try
                {
                    // The mapping pairs run first, so their source names are matched against the
                    // raw Notes path before the root labels are removed.
                    if (checkBoxMappingFolder.Checked)
                    {
                        if (_mappingFolders != null && _mappingFolders.Count > 0)
                        {
                            foreach (var mp in _mappingFolders)
                            {
                                if (!string.IsNullOrEmpty(mp.source_folder))
                                {
                                    // Replace works on any substring anywhere in the path, and the
                                    // pairs apply in list order, so a later pair sees the output
                                    // of the earlier ones.
                                    folderPath = folderPath.Replace(mp.source_folder, mp.destination_folder);
                                }
                            }
                        }
                    }
                }
                catch { }
                // Both root labels are removed without their backslash; the split below drops the
                // empty piece left behind.
                folderPath = folderPath.Replace(@"Top of Personal Folders", "");
                folderPath = folderPath.Replace(@"Top of Information Store", "");
                // RemoveEmptyEntries also collapses doubled backslashes into one separator.
                string[] splitstring = folderPath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                string nfolderPath = "";
                foreach (var str in splitstring)
                {
                    nfolderPath = PathCombine(nfolderPath, str);
                }
                return nfolderPath;
            }
            catch { }
            return folderPath;
        }
        /// <summary>
        /// Source-to-target folder name pairs. They are filled when the mapping box is ticked,
        /// replaced by the dialog's list when it closes, and applied only while the box stays
        /// checked.
        /// </summary>
        List<MappingFolderReplace> _mappingFolders = new List<MappingFolderReplace>();
        /// <summary>
        /// Location of the mapping file in local application data, passed to the mapping dialog.
        /// </summary>
        string MappingPath = "";

        /// <summary>
        /// Current per-source upload helper; RefreshTokan pushes a renewed service into it.
        /// </summary>
        private O365_Lib o365_Lib;
        /// <summary>
        /// True while RefreshTokan is getting a token; the worker's setup polls it.
        /// </summary>
        bool ews_refresh = false;

        /// <summary>
        /// Ticking the box builds default pairs from every folder's last name segment and opens the
        /// mapping dialog. Unticking runs nothing here, but it turns replacement off in
        /// getFolderPath.
        /// </summary>
        private void checkBoxMappingFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMappingFolder.Checked)
            {
                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }
                // %LOCALAPPDATA% is expanded to the current user's local application data folder.
                MappingPath = PathCombine(System.Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%"), "FolderMapping.ini");
                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }
                try
                {
                    if (sourceFileListData != null)
                    {
                        foreach (var strListData in this.sourceFileListData)
                        {
                            if (strListData.FolderList != null)
                            {
                                foreach (var fld in strListData.FolderList)
                                {
                                    // Only folders that have a tree node and a name contribute a
                                    // pair.
                                    if (fld.TreeNode != null && fld.FolderName != null && fld.FolderName != null)
                                    {
                                        // The default pair maps the last path segment to itself
                                        // with $, {, }, ( and ) removed. Example:
                                        // "Folders\($Sent)" gives source "($Sent)" and target
                                        // "Sent".
                                        string lastword = fld.FolderName;
                                        // Splitting on backslash keeps only the last segment; a
                                        // name without a backslash is used whole.
                                        lastword = lastword.Split('\\').LastOrDefault();
                                        string mr = lastword;
                                        mr = mr.Replace("$", "");
                                        mr = mr.Replace("{", "");
                                        mr = mr.Replace("}", "");
                                        mr = mr.Replace("(", "");
                                        mr = mr.Replace(")", "");
                                        MappingFolderReplace item = new MappingFolderReplace();
                                        item.source_folder = lastword;
                                        item.destination_folder = mr;
                                        // This handler does not clear the list, so ticking the box
                                        // again appends the same pairs again.
                                        _mappingFolders.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
                FolderMappingReplace szFrm = new FolderMappingReplace();
                szFrm._mappingFolders = _mappingFolders;
                szFrm.MappingPath = MappingPath;
                szFrm.StartPosition = FormStartPosition.CenterParent;
                // The dialog's list replaces the local one when the dialog closes, so edits and an
                // emptied list take effect.
                szFrm.FormClosed += (_, arg) =>
                {
                    try
                    {
                        _mappingFolders = szFrm._mappingFolders;
                    }
                    catch { }
                };
                // The dialog is modal, so the pairs are final when this checkbox handler returns.
                szFrm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the log root in the shell, only when that folder exists.
        /// </summary>
        private void buttonLogFolder_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(_logDirectory))
            {
                // Process.Start with a folder path opens it in the file explorer.
                Process.Start(_logDirectory);
            }
        }

        /// <summary>
        /// Opens a help page about EWS throttling in the default browser; the nearby label points
        /// users to it when the server asks them to try again later.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.converter-help.example/setting/disable-ews-throttling-in-exchange-online.html");
        }
        /// <summary>
        /// Notes folder name of the folder being processed; the worker sets it for each folder.
        /// </summary>
        private string foldername = "";

        /// <summary>
        /// Designer-created controls: objectListView1 lists the sources, fastObjectListView1 lists
        /// folder progress, labelTokan shows the token status and toolStripStatusL1 shows the
        /// current item.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label materialLabel1;
        private System.Windows.Forms.Label label1;
        private BrightIdeasSoftware.FastObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn FilePath;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.FastObjectListView fastObjectListView1;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonMigration;
        private System.Windows.Forms.Label toolStripStatusL1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panelDesktop;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkLabel4;
        private System.Windows.Forms.CheckBox checkBoxCNAddress;
        private System.Windows.Forms.CheckBox checkBoxMappingFolder;
        private System.Windows.Forms.Button buttonLogFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelTokan;
        private BrightIdeasSoftware.OLVColumn olvColumnCurrentMailbox;
        private System.Windows.Forms.CheckBox checkBoxIgnoreItems;

        /// <summary>
        /// Standard form cleanup: disposes the designer container when disposing, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the window. The column AspectNames bind the grids to object properties:
        /// objectListView1 shows FilePath, Mailbox and Status of each source, and
        /// fastObjectListView1 shows currentmailbox, folder_path, loaded_message_count and
        /// saved_message_count of each progress row. The button texts "Import Now" and "Exit" set
        /// here are the values that buttonMigration_Click and buttonCancel_Click compare against.
        /// Click and KeyPress on the source grid open the mapping dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrateToOffice365));
            this.materialLabel1 = new System.Windows.Forms.Label();
            this.objectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.FilePath = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.fastObjectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumnCurrentMailbox = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonMigration = new System.Windows.Forms.Button();
            this.toolStripStatusL1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panelDesktop = new System.Windows.Forms.Panel();
            this.checkBoxIgnoreItems = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.labelTokan = new System.Windows.Forms.Label();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.checkBoxCNAddress = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxMappingFolder = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonLogFolder = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).BeginInit();
            this.panelDesktop.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // materialLabel1
            // 
            this.materialLabel1.AutoSize = true;
            this.materialLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.materialLabel1.Location = new System.Drawing.Point(11, 13);
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(327, 17);
            this.materialLabel1.TabIndex = 76;
            this.materialLabel1.Text = "Click on Import Now Button Start Migration Process";
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.FilePath);
            this.objectListView1.AllColumns.Add(this.olvColumn2);
            this.objectListView1.AllColumns.Add(this.olvColumn1);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FilePath,
            this.olvColumn2,
            this.olvColumn1});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new System.Drawing.Point(8, 48);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.RowHeight = 20;
            this.objectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new System.Drawing.Size(654, 91);
            this.objectListView1.TabIndex = 4;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseSubItemCheckBoxes = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.VirtualMode = true;
            this.objectListView1.Click += new System.EventHandler(this.objectListView1_Click);
            this.objectListView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.objectListView1_KeyPress);
            // 
            // FilePath
            // 
            this.FilePath.AspectName = "FilePath";
            this.FilePath.CellPadding = null;
            this.FilePath.Text = "File Path";
            this.FilePath.Width = 215;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Mailbox";
            this.olvColumn2.CellPadding = null;
            this.olvColumn2.Text = "User Mailbox";
            this.olvColumn2.Width = 189;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Status";
            this.olvColumn1.CellPadding = null;
            this.olvColumn1.Text = "Status";
            this.olvColumn1.Width = 64;
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllColumns.Add(this.olvColumnCurrentMailbox);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn3);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn4);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn5);
            this.fastObjectListView1.AllowColumnReorder = true;
            this.fastObjectListView1.AllowDrop = true;
            this.fastObjectListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fastObjectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnCurrentMailbox,
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5});
            this.fastObjectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.fastObjectListView1.HeaderWordWrap = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView1.Location = new System.Drawing.Point(8, 204);
            this.fastObjectListView1.Name = "fastObjectListView1";
            this.fastObjectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.Size = new System.Drawing.Size(657, 113);
            this.fastObjectListView1.TabIndex = 7;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseExplorerTheme = true;
            this.fastObjectListView1.UseFiltering = true;
            this.fastObjectListView1.View = System.Windows.Forms.View.Details;
            this.fastObjectListView1.VirtualMode = true;
            // 
            // olvColumnCurrentMailbox
            // 
            this.olvColumnCurrentMailbox.AspectName = "currentmailbox";
            this.olvColumnCurrentMailbox.CellPadding = null;
            this.olvColumnCurrentMailbox.Text = "Current Mailbox";
            this.olvColumnCurrentMailbox.Width = 260;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "folder_path";
            this.olvColumn3.CellPadding = null;
            this.olvColumn3.FillsFreeSpace = true;
            this.olvColumn3.Text = "Folder Path";
            this.olvColumn3.Width = 181;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "loaded_message_count";
            this.olvColumn4.CellPadding = null;
            this.olvColumn4.Text = "Folders Item";
            this.olvColumn4.Width = 120;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "saved_message_count";
            this.olvColumn5.CellPadding = null;
            this.olvColumn5.Text = "Saved Item";
            this.olvColumn5.Width = 120;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Gray;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(369, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 30);
            this.buttonCancel.TabIndex = 74;
            this.buttonCancel.Text = "Exit";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonMigration
            // 
            this.buttonMigration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(140)))), ((int)(((byte)(186)))));
            this.buttonMigration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMigration.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMigration.ForeColor = System.Drawing.Color.White;
            this.buttonMigration.Location = new System.Drawing.Point(192, 7);
            this.buttonMigration.Name = "buttonMigration";
            this.buttonMigration.Size = new System.Drawing.Size(127, 30);
            this.buttonMigration.TabIndex = 73;
            this.buttonMigration.Text = "Import Now";
            this.buttonMigration.UseVisualStyleBackColor = false;
            this.buttonMigration.Click += new System.EventHandler(this.buttonMigration_Click);
            // 
            // toolStripStatusL1
            // 
            this.toolStripStatusL1.BackColor = System.Drawing.Color.White;
            this.toolStripStatusL1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripStatusL1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolStripStatusL1.ForeColor = System.Drawing.Color.Black;
            this.toolStripStatusL1.Location = new System.Drawing.Point(0, 511);
            this.toolStripStatusL1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripStatusL1.Name = "toolStripStatusL1";
            this.toolStripStatusL1.Size = new System.Drawing.Size(687, 50);
            this.toolStripStatusL1.TabIndex = 72;
            this.toolStripStatusL1.Text = "-------";
            this.toolStripStatusL1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 502);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(687, 9);
            this.progressBar1.TabIndex = 71;
            // 
            // panelDesktop
            // 
            this.panelDesktop.BackColor = System.Drawing.Color.White;
            this.panelDesktop.Controls.Add(this.checkBoxIgnoreItems);
            this.panelDesktop.Controls.Add(this.groupBox1);
            this.panelDesktop.Controls.Add(this.linkLabel4);
            this.panelDesktop.Controls.Add(this.checkBoxCNAddress);
            this.panelDesktop.Controls.Add(this.panel1);
            this.panelDesktop.Controls.Add(this.label1);
            this.panelDesktop.Controls.Add(this.objectListView1);
            this.panelDesktop.Controls.Add(this.fastObjectListView1);
            this.panelDesktop.Controls.Add(this.panel3);
            this.panelDesktop.Controls.Add(this.panel2);
            this.panelDesktop.Location = new System.Drawing.Point(7, 12);
            this.panelDesktop.Name = "panelDesktop";
            this.panelDesktop.Size = new System.Drawing.Size(668, 482);
            this.panelDesktop.TabIndex = 77;
            // 
            // checkBoxIgnoreItems
            // 
            this.checkBoxIgnoreItems.AutoSize = true;
            this.checkBoxIgnoreItems.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxIgnoreItems.FlatAppearance.BorderColor = System.Drawing.Color.IndianRed;
            this.checkBoxIgnoreItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxIgnoreItems.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxIgnoreItems.Location = new System.Drawing.Point(526, 331);
            this.checkBoxIgnoreItems.Name = "checkBoxIgnoreItems";
            this.checkBoxIgnoreItems.Size = new System.Drawing.Size(139, 18);
            this.checkBoxIgnoreItems.TabIndex = 75;
            this.checkBoxIgnoreItems.Text = "Ignore Uploaded Items";
            this.checkBoxIgnoreItems.UseVisualStyleBackColor = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelTokan);
            this.groupBox1.Location = new System.Drawing.Point(10, 370);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(652, 64);
            this.groupBox1.TabIndex = 74;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Import Notes :";
            // 
            // button2
            // 
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(525, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(74, 24);
            this.button2.TabIndex = 84;
            this.button2.Text = "Click Here";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(254)));
            this.label2.ForeColor = System.Drawing.Color.IndianRed;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(458, 12);
            this.label2.TabIndex = 83;
            this.label2.Text = "If Error Message Found : The server cannot service this request right now. Try again later";
            // 
            // labelTokan
            // 
            this.labelTokan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTokan.AutoSize = true;
            this.labelTokan.BackColor = System.Drawing.Color.Transparent;
            this.labelTokan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(254)));
            this.labelTokan.ForeColor = System.Drawing.Color.Goldenrod;
            this.labelTokan.Location = new System.Drawing.Point(3, 43);
            this.labelTokan.Name = "labelTokan";
            this.labelTokan.Size = new System.Drawing.Size(111, 13);
            this.labelTokan.TabIndex = 82;
            this.labelTokan.Text = "--------------------------";
            // 
            // linkLabel4
            // 
            this.linkLabel4.AutoSize = true;
            this.linkLabel4.Location = new System.Drawing.Point(25, 351);
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.Size = new System.Drawing.Size(254, 13);
            this.linkLabel4.TabIndex = 26;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = "Click here to mapping CN Address to SMTP Address";
            this.linkLabel4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            // 
            // checkBoxCNAddress
            // 
            this.checkBoxCNAddress.AutoSize = true;
            this.checkBoxCNAddress.Location = new System.Drawing.Point(13, 331);
            this.checkBoxCNAddress.Name = "checkBoxCNAddress";
            this.checkBoxCNAddress.Size = new System.Drawing.Size(215, 17);
            this.checkBoxCNAddress.TabIndex = 25;
            this.checkBoxCNAddress.Text = "Translate CN Address to SMTP Address";
            this.checkBoxCNAddress.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.checkBoxMappingFolder);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new System.Drawing.Point(5, 141);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(660, 32);
            this.panel1.TabIndex = 9;
            // 
            // checkBoxMappingFolder
            // 
            this.checkBoxMappingFolder.AutoSize = true;
            this.checkBoxMappingFolder.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxMappingFolder.FlatAppearance.BorderColor = System.Drawing.Color.IndianRed;
            this.checkBoxMappingFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxMappingFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxMappingFolder.Location = new System.Drawing.Point(8, 9);
            this.checkBoxMappingFolder.Name = "checkBoxMappingFolder";
            this.checkBoxMappingFolder.Size = new System.Drawing.Size(253, 18);
            this.checkBoxMappingFolder.TabIndex = 73;
            this.checkBoxMappingFolder.Text = "Replace && Mapping Folder to Exchaneg Online";
            this.checkBoxMappingFolder.UseVisualStyleBackColor = false;
            this.checkBoxMappingFolder.CheckedChanged += new System.EventHandler(this.checkBoxMappingFolder_CheckedChanged);
            // 
            // button1
            // 
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(486, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(170, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Mapping Mailboxes - Click Here";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 183);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Migration Logs - Status";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(200)))), ((int)(((byte)(252)))));
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Controls.Add(this.buttonMigration);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 437);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(668, 45);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.buttonLogFolder);
            this.panel2.Controls.Add(this.materialLabel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 42);
            this.panel2.TabIndex = 0;
            // 
            // buttonLogFolder
            // 
            this.buttonLogFolder.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.buttonLogFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLogFolder.Location = new System.Drawing.Point(546, 11);
            this.buttonLogFolder.Name = "buttonLogFolder";
            this.buttonLogFolder.Size = new System.Drawing.Size(107, 23);
            this.buttonLogFolder.TabIndex = 77;
            this.buttonLogFolder.Text = "Open Log Folder";
            this.buttonLogFolder.UseVisualStyleBackColor = true;
            this.buttonLogFolder.Click += new System.EventHandler(this.buttonLogFolder_Click);
            // 
            // MigrateToOffice365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(687, 561);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.toolStripStatusL1);
            this.Controls.Add(this.panelDesktop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MigrateToOffice365";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Migrate To Office 365 or Exchange Server";
            this.Load += new System.EventHandler(this.MigrateToOffice365_Load);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).EndInit();
            this.panelDesktop.ResumeLayout(false);
            this.panelDesktop.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
