/*
 * Moves the checked Lotus Notes folders of each listed source database into the IMAP mailbox held
 * by imapclientservices. The caller must connect that client and assign sourceFileListData,
 * MailBoxList, treeView and tempPath before the dialog is shown. On load, each source without a
 * mailbox is matched to one in MailBoxList by the part before '@', and the tree is flattened so
 * checked folders can be found by path. The import button starts a BackgroundWorker whose LoadData
 * creates each destination folder through PathCombine and CreateFolder, converts every view entry
 * with NotesMailItems and appends it as a temporary EML file. UI changes go through Invoke, and
 * the shared cancel_process flag stops the loops between folders and messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Domino;
using Microsoft.Identity.Client;
using Aspose.Email.Clients.Exchange.WebService;
using System.IO;
using AsposeImapClient = Aspose.Email.Clients.Imap.ImapClient;
using Aspose.Email;

namespace DorreRen
{
    /// <summary>
    /// The private fields hold per-run state shared by LoadData and the import helpers.
    /// CurrentFolder, CurrentSource, tempLog and notesMailItems are overwritten for each folder, so
    /// the helpers always act on the folder LoadData is processing at that moment.
    /// </summary>
    public class MigrateToGmail : Form
    {
        /// <summary>
        /// GDI function that builds a rounded-rectangle region from the corner coordinates and the
        /// ellipse width and height, and returns its handle.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        /// <summary>
        /// When this is "Demo", LoadData breaks out of each folder's upload loop once the message
        /// index passes 30.
        /// </summary>
        public string SoftwareAs { get; set; }
        public vsoftware_comman_api.Product pd { get; set; }
        /// <summary>
        /// LoadData replaces this with each source's own FolderList at the start of that source's
        /// pass; entries whose TreeNode is null are skipped.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Must already be connected. CreateFolder, SelectFolder and AppendMessage all act on it,
        /// and AppendMessage targets its CurrentFolder, so the folder has to be selected in
        /// LoadData before any upload.
        /// </summary>
        public AsposeImapClient imapclientservices { get; set; }
        /// <summary>
        /// Fallback mailbox for a source whose name matches no entry of MailBoxList.
        /// </summary>
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        /// <summary>
        /// The load handler and LoadData read this without a null check, so it must be set before
        /// the form is shown.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Directory where each message is written as an EML file before it is appended; it is also
        /// handed to every NotesMailItems.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// Its nodes are flattened into ListTreeNode on load, and their Checked state decides which
        /// folders are migrated.
        /// </summary>
        public TreeView treeView { get; set; }
        /// <summary>
        /// Candidate destination addresses, compared to sources by the text before '@'.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        public bool connecting_thread { get; set; }
        /// <summary>
        /// CN-to-SMTP mapping handed to every NotesMailItems; it is replaced when the mapping
        /// dialog closes with a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        public SQLData sqldata { get; set; }
        string rootFolder = "Inbox";
        bool cancel_process;
        /// <summary>
        /// Searched for a folder named exactly "Inbox" when a destination folder cannot be created;
        /// while it is null, no fallback is found.
        /// </summary>
        ImapFolderInfoCollection folderInfoColl;
        PersonalStorage personalStorage;
        PersonalStorage pst;
        /// <summary>
        /// Destination folder for the folder LoadData is working on; ImportImapServer does
        /// nothing while it is null.
        /// </summary>
        ImapFolderInfo CurrentFolder;
        FolderInfo currentFolder;
        sourceFileList CurrentSource;
        /// <summary>
        /// Copied from the checkbox on the UI thread at the start of each run and passed to each
        /// NotesMailItems.
        /// </summary>
        bool translate_cn_smtp = false;
        /// <summary>
        /// Flat list of every node below the tree's roots, built once on load. Root nodes are not
        /// in it, because BuildTreeNodeList adds only children.
        /// </summary>
        List<TreeNode> ListTreeNode = new List<TreeNode>();
        string foldername = "";
        /// <summary>
        /// Name of the top-level IMAP folder for the current source: the source file name without
        /// ".nsf".
        /// </summary>
        string DestinationStoreName = "";
        bool IgnoreMetafile = true;
        NotesSession currentNotesSession;
        /// <summary>
        /// Rebuilt for every folder that is migrated.
        /// </summary>
        NotesMailItems notesMailItems;
        string SourceOSTPath = "";
        List<savingLogProgress> MessageLog;
        /// <summary>
        /// Progress row for the current folder. Its saved_message_count is updated after each
        /// upload, and the row is refreshed on the UI thread.
        /// </summary>
        savingLogProgress tempLog;
        public MigrateToGmail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One button both cancels and closes. While a run is active its text is "Cancel", and a
        /// click only raises cancel_process, which LoadData checks before each folder and each
        /// message. Otherwise the click closes the dialog.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
                return;
            }
            this.Close();
        }
        /// <summary>
        /// Runs LoadData on a BackgroundWorker so the dialog stays responsive. The button is
        /// disabled before the worker starts, so a second click starts no second run; LoadData
        /// enables it again at its end.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                this.buttonMigration.Enabled = false;
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += LoadData;
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            {

            }
        }
        private void MigrateToGmail_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (var s1 in sourceFileListData)
                {
                    s1.Status = "Pending";
                    if (string.IsNullOrEmpty(s1.Mailbox))
                    {
                        try
                        {
                            s1.Status = "Pending";
                            bool account_found = false;
                            string account_name = s1.FileName;
                            string[] arydata = account_name.Split('@');
                            if (arydata.Count() > 1)
                            {
                                account_name = arydata[0];
                            }
                            foreach (string s2 in MailBoxList)
                            {
                                try
                                {
                                    string account_name1 = "";
                                    // A mailbox entry without '@' leaves account_name1 empty, so
                                    // it can only match an empty source name.
                                    string[] arydata1 = s2.Split('@');
                                    if (arydata1.Count() > 1)
                                    {
                                        account_name1 = arydata1[0];
                                    }
                                    if (account_name.ToLower() == account_name1.ToLower())
                                    {
                                        account_found = true;
                                        s1.Mailbox = s2;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (account_found == false)
                            {
                                s1.Mailbox = defaultusername;
                            }

                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // The sources are bound only after matching, so the grid shows the chosen mailboxes.
            // The flattened node list that CheckFolderForSave searches is built next.
            this.objectListView1.AddObjects(sourceFileListData);
            foreach (TreeNode tn in this.treeView.Nodes)
            {
                BuildTreeNodeList(this.ListTreeNode, tn);
            }

        }
        /// <summary>
        /// Depth-first: each child is added before its own children, and the node passed in is
        /// never added itself.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode tn in Node.Nodes)
            {
                Nodes.Add(tn);
                BuildTreeNodeList(Nodes, tn);
            }
        }
        /// <summary>
        /// Ensures the path exists one segment at a time. It splits on either slash and joins with
        /// '/', so "Store\Inbox\Work" ensures "Store", then "Store/Inbox", then "Store/Inbox/Work".
        /// A failure on one segment is swallowed and the walk goes on. Returns null for an empty
        /// path, or when a later step throws.
        /// </summary>
        private ImapFolderInfo CreateFolder(string folderPath, string FolderType)
        {
            try
            {
                ImapFolderInfo imapFolderInfo = null;

                string temppath = "";
                if (!string.IsNullOrEmpty(folderPath))
                {
                    try
                    {
                        foreach (string folder in folderPath.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(folder))
                                {
                                    temppath += folder;
                                    if (!imapclientservices.ExistFolder(temppath)) // check if it exists, if not create it
                                    {
                                        imapclientservices.CreateFolder(temppath);
                                    }
                                    temppath += "/";
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Strips the '/' added after the last segment. If every segment was empty,
                    // temppath is empty, Substring throws, and the outer catch returns null.
                    folderPath = temppath.Substring(0, temppath.Length - 1);
                    // Checks once more, so a final segment whose creation failed in the loop gets
                    // one more attempt before its info is fetched.
                    if (imapclientservices.ExistFolder(folderPath))
                    {
                        imapFolderInfo = imapclientservices.GetFolderInfo(folderPath);
                    }
                    else
                    {
                        imapclientservices.CreateFolder(folderPath); // create folder if it doesn't exist
                        imapFolderInfo = imapclientservices.GetFolderInfo(folderPath);
                    }
                }

                return imapFolderInfo;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Wraps CreateFolder with a fallback. If no folder comes back, or the call throws, it uses
        /// the entry named exactly "Inbox" in folderInfoColl. It returns null when that collection
        /// is unset or has no such entry.
        /// </summary>
        private ImapFolderInfo InitFolderPathID(string folderpath, string folderType)
        {
            ImapFolderInfo imapFolder = null;
            try
            {
                imapFolder = CreateFolder(folderpath, folderType);
                if (imapFolder == null)
                {
                    if (folderInfoColl != null)
                    {
                        foreach (ImapFolderInfo folder in folderInfoColl)
                        {
                            if (folder.Name == "Inbox")
                            {
                                imapFolder = folder;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (folderInfoColl != null)
                {
                    foreach (ImapFolderInfo folder in folderInfoColl)
                    {
                        if (folder.Name == "Inbox")
                        {
                            imapFolder = folder;
                            break;
                        }
                    }
                }
            }
            return imapFolder;
        }
        /// <summary>
        /// Appends each non-empty backslash-separated part of append with Path.Combine, so
        /// ("Store", "\Inbox\Work") gives "Store\Inbox\Work". An empty append returns sourcePath
        /// unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                string[] folders = append.Split('\\');
                foreach (string folder in folders)
                {
                    if (!string.IsNullOrEmpty(folder))
                    {
                        sourcePath = Path.Combine(sourcePath, folder);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// Deletes files first, then subdirectories when recursive is set, then the folder itself,
        /// swallowing every individual failure. It returns false only when the folder is missing or
        /// an outer step throws, so true means the walk ran, not that everything was removed.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return false;
                }
                try
                {
                    // Delete all files
                    foreach (var file in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                if (recursive)
                {
                    try
                    {
                        // Recursively traverse subdirectories
                        foreach (var subDir in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(subDir, recursive);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Delete the folder
                try
                {
                    // Non-recursive Directory.Delete succeeds only on an empty folder, which is
                    // why files and subfolders are cleared first.
                    Directory.Delete(folderPath);
                }
                catch
                {
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns null for an empty or separator-only path, because LastOrDefault then finds no
        /// segment; "a\b/c/" gives "c".
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            // Split the path by slashes and return the last segment
            return path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }
        /// <summary>
        /// Runs on the worker thread. For each source it walks the checked folders, creates the
        /// matching IMAP folder under the store name, selects it, uploads every view entry and logs
        /// counts per folder. Errors are swallowed at each level, so a failing message, folder or
        /// source is skipped and the run goes on. After a cancel, every remaining source is marked
        /// "Cancel" without being processed.
        /// </summary>
        private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // A cancel ends the run it was given in, not the next one.
            cancel_process = false;
            // The checkbox is read and the controls changed on the UI thread. From the worker,
            // InvokeRequired is true; the else branch covers a direct call.
            if (this.buttonMigration.InvokeRequired)
            {
                this.buttonMigration.Invoke(new MethodInvoker(() =>
                {
                    this.objectListView1.Enabled = false;
                    buttonCancel.Text = "Cancel";
                    linkLabel4.Enabled = false;
                    if (checkBoxCNAddress.Checked)
                    {
                        translate_cn_smtp = true;
                    }
                    else
                    {
                        translate_cn_smtp = false;
                    }
                }));
            }
            else
            {
                this.objectListView1.Enabled = false;
                buttonCancel.Text = "Cancel";
                linkLabel4.Enabled = false;
                if (checkBoxCNAddress.Checked)
                {
                    translate_cn_smtp = true;
                }
                else
                {
                    translate_cn_smtp = false;
                }
            }

            // With no sources, only the control reset at the end runs.
            if (sourceFileListData.Count > 0)
            {
                try
                {
                    foreach (var sofList1 in sourceFileListData)
                    {
                        MessageLog = new List<savingLogProgress>();
                        DestinationStoreName = sofList1.FileName;
                        this.FolderList = sofList1.FolderList;
                        this.CurrentSource = sofList1;
                        // The store name is the file name without ".nsf", so "C:\Mail\ann.nsf"
                        // becomes "ann". This replaces the FileName value set just above.
                        string storeName = Path.GetFileName(sofList1.FilePath);
                        storeName = storeName.Replace(".nsf", "");
                        DestinationStoreName = storeName;
                        Domino.NotesViewEntryCollection view_entries = null;
                        // A source without a folder list is still marked Completed or Cancel
                        // below.
                        if (FolderList != null)
                        {
                            if (cancel_process == false)
                            {
                                if (this.buttonMigration.InvokeRequired)
                                {
                                    this.buttonMigration.Invoke(new MethodInvoker(() =>
                                    {
                                        this.buttonMigration.Enabled = false;
                                        sofList1.Status = "Running";
                                    }));
                                }
                                else
                                {
                                    this.buttonMigration.Enabled = false;
                                    sofList1.Status = "Running";
                                }
                                try
                                {
                                // Folders are taken in FolderList order, and only those whose tree
                                // path is checked in ListTreeNode are migrated.
                                foreach (var tid in FolderList)
                                {
                                    if (tid.TreeNode == null)
                                    {
                                    }
                                    else if (CheckFolderForSave(tid.TreeNode.FullPath) == true)
                                    {
                                        if (cancel_process == false)
                                        {
                                            // A fresh converter per folder carries the source
                                            // database, exporter, DXL option, temp path and CN
                                            // mapping that CreateMapiMessage uses.
                                            notesMailItems = new NotesMailItems();
                                            notesMailItems.notesDatabase = CurrentSource.notesDatabase;
                                            notesMailItems.exporter = CurrentSource.exporter;
                                            notesMailItems.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                            notesMailItems.tempPath = tempPath;
                                            notesMailItems.FolderName = tid.FullPath;
                                            notesMailItems.translate_cn_smtp = translate_cn_smtp;
                                            notesMailItems.nscnList = nscnList;
                                            // The IMAP path is the folder path with the source
                                            // file path and every '(', ')' and '$' removed, so
                                            // "($Inbox)" becomes "Inbox". It is then joined under
                                            // the store name, and a folder whose path ends up
                                            // empty is skipped.
                                            string path = tid.FullPath;
                                            path = path.Replace(CurrentSource.FilePath, "");
                                            path = path.Replace("(", "");
                                            path = path.Replace(")", "");
                                            path = path.Replace("$", "");
                                            if (!string.IsNullOrEmpty(path))
                                            {
                                                string tempNAME = PathCombine(DestinationStoreName, path);
                                                // Drops that segment, so "ann\Top of Personal
                                                // Folders\Work" becomes "ann\Work".
                                                tempNAME = tempNAME.Replace("Top of Personal Folders\\", "");
                                                tempNAME = tempNAME.Replace("Top of Personal Folders\\", "");
                                                CurrentFolder = InitFolderPathID(tempNAME, "");
                                                if (CurrentFolder != null)
                                                {
                                                    if (cancel_process == false)
                                                    {
                                                        try
                                                        {

                                                                // Selecting sets imapclientservices.CurrentFolder,
                                                                // the folder ImportMailItems appends to. A failure
                                                                // is written to the console and the folder is
                                                                // skipped, so nothing lands in the previous one.
                                                                imapclientservices.SelectFolder(CurrentFolder.Name);
                                                                imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Console.WriteLine(ex.Message);
                                                            continue;
                                                        }
                                                        try
                                                        {


                                                            int idx = 0;
                                                            foldername = tid.FullPath;
                                                            // Entries come from the Notes view with the folder's
                                                            // name. idx stays 0 when the view or its entries are
                                                            // missing, so nothing is uploaded, but a log row is
                                                            // still added.
                                                            Domino.NotesView myView = CurrentSource.notesDatabase.GetView(tid.FullPath);
                                                            if (myView != null)
                                                            {
                                                                    List<AttachmentList> Attachments = new List<AttachmentList>();
                                                                    view_entries = myView.AllEntries;
                                                                if (view_entries != null)
                                                                {
                                                                    idx = view_entries.Count;
                                                                }

                                                            }
                                                            tempLog = new savingLogProgress();
                                                            tempLog.mailbox_name = DestinationStoreName;
                                                            tempLog.folder_path = path;
                                                            tempLog.loaded_message_count = idx;
                                                            tempLog.saved_message_count = 0;
                                                            if (this.buttonMigration.InvokeRequired)
                                                            {
                                                                this.buttonMigration.Invoke(new MethodInvoker(() =>
                                                                {
                                                                    // Maximum is idx + 1; the loop index runs from 1 to
                                                                    // idx inclusive, as view positions are 1-based.
                                                                    progressBar1.Maximum = idx + 1;
                                                                    toolStripStatusL1.Text = "Loading Message :" + path;
                                                                    if (tempLog != null)
                                                                    {
                                                                        this.fastObjectListView1.AddObject(tempLog);
                                                                        this.fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar1.Maximum = idx + 1;
                                                                toolStripStatusL1.Text = "Loading Message :" + path;
                                                                if (tempLog != null)
                                                                {
                                                                    this.fastObjectListView1.AddObject(tempLog);
                                                                    this.fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }

                                                            if (idx > 0)
                                                            {
                                                                // An entry that cannot be read or converted throws
                                                                // inside the inner try and is skipped; the loop
                                                                // moves to the next index.
                                                                for (int i = 1; i <= idx; i++)
                                                                {

                                                                    // In demo mode the loop stops when i reaches 31, so
                                                                    // at most the indexes 1 to 30 are tried in each
                                                                    // folder.
                                                                    if (SoftwareAs == "Demo" && i > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    NotesViewEntry entry;
                                                                    if (cancel_process == false)
                                                                    {
                                                                        try
                                                                        {
                                                                            entry = view_entries.GetNthEntry(i);
                                                                                    MapiMessage message = notesMailItems.CreateMapiMessage(entry);

                                                                            if (message != null)
                                                                            {
                                                                                // saved_message_count is set to the loop index, not
                                                                                // a running total, once the import call returns.
                                                                                // A failed upload throws out of that call, so the
                                                                                // count does not advance for it.
                                                                                ImportImapServer(message.MessageClass, message);
                                                                                tempLog.saved_message_count = i;
                                                                                if (this.buttonMigration.InvokeRequired)
                                                                                {
                                                                                    this.buttonMigration.Invoke(new MethodInvoker(() =>
                                                                                    {
                                                                                        // Invoke blocks the worker until the UI thread has
                                                                                        // run this, so the captured i is still the current
                                                                                        // index.
                                                                                        progressBar1.Value = i;
                                                                                        if (message.Subject != null)
                                                                                        {
                                                                                            toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + idx.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                        }
                                                                                        if (tempLog != null)
                                                                                        {
                                                                                            this.fastObjectListView1.RefreshObject(tempLog);
                                                                                        }
                                                                                    }));
                                                                                }
                                                                                else
                                                                                {
                                                                                            if (message.Subject != null)
                                                                                            {
                                                                                                toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + idx.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                            }
                                                                                    if (tempLog != null)
                                                                                    {
                                                                                                this.fastObjectListView1.RefreshObject(tempLog);
                                                                                    }

                                                                                }
                                                                            }

                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }
                                                                }
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                }
                                catch
                                {
                                }

                            }
                        }
                        // Each source ends as "Cancel" if the flag was raised at any point,
                        // otherwise "Completed", even when errors skipped some folders or
                        // messages.
                        if (this.buttonMigration.InvokeRequired)
                        {
                            this.buttonMigration.Invoke(new MethodInvoker(() =>
                            {
                                if (cancel_process == true)
                                {
                                    sofList1.Status = "Cancel";
                                }
                                else
                                {
                                    sofList1.Status = "Completed";
                                }

                                this.objectListView1.RefreshObject(sofList1);
                            }));
                        }
                        else
                        {
                            if (cancel_process == true)
                            {
                                sofList1.Status = "Cancel";
                            }
                            else
                            {
                                sofList1.Status = "Completed";
                            }
                            this.objectListView1.RefreshObject(sofList1);
                        }
                    }
                    // This completion text appears whether or not the run was cancelled.
                    if (this.buttonMigration.InvokeRequired)
                    {
                        this.buttonMigration.Invoke(new MethodInvoker(() =>
                        {
                            this.buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            this.toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                        }));

                    }
                    else
                    {
                        this.buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        this.toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                    }
                }
                catch
                {
                }
            }
            // Restores the dialog for another run or for exit; this runs even when there were no
            // sources.
            if (this.buttonMigration.InvokeRequired)
            {
                this.buttonMigration.Invoke(new MethodInvoker(() =>
                {
                    buttonCancel.Text = "Exit";
                    linkLabel4.Enabled = true;
                    this.objectListView1.Enabled = true;
                    this.buttonMigration.Enabled = true;
                }));
            }
            else
            {
                buttonCancel.Text = "Exit";
                linkLabel4.Enabled = true;
                this.objectListView1.Enabled = true;
                this.buttonMigration.Enabled = true;
            }
        }
        /// <summary>
        /// Both branches call ImportMailItems, so every message class is uploaded the same way; the
        /// only gate is a non-null CurrentFolder. A failed upload throws to the caller.
        /// </summary>
        private void ImportImapServer(string itemType, MapiMessage message)
        {
            try
            {
                if (this.CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            this.ImportMailItems(message);
                        }
                        else
                        {
                            this.ImportMailItems(message);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Saves the message as EML under tempPath with a random name, appends that file to the
        /// selected IMAP folder, then deletes the file, whether or not the append succeeded. A
        /// failed save or append throws to the caller.
        /// </summary>
        private void ImportMailItems(MapiMessage message)
        {
            try
            {
                string randmFilename = tempPath + "\\temp" + GetFormNumber() + ".eml";
                message.Save(randmFilename, SaveOptions.DefaultEml);
                try
                {
                    imapclientservices.AppendMessage(imapclientservices.CurrentFolder.Name, randmFilename);
                }
                finally
                {
                    File.Delete(randmFilename); // Delete the temporary file
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// XORs the four 32-bit words of a new GUID's 16 bytes into one uint and formats it as
        /// uppercase hex without padding, giving at most eight characters such as "3FA2C01". The
        /// result is random rather than guaranteed unique.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] guidArry = Guid.NewGuid().ToByteArray();
            uint tmp = BitConverter.ToUInt32(guidArry, 0) ^ BitConverter.ToUInt32(guidArry, 4) ^ BitConverter.ToUInt32(guidArry, 8) ^ BitConverter.ToUInt32(guidArry, 12);
            string hashCode = tmp.ToString("X");
            return hashCode;
        }
        /// <summary>
        /// Finds the first node whose FullPath equals the given path and returns its Checked state.
        /// A path not in the list, including any root node, gives false.
        /// </summary>
        bool CheckFolderForSave(string fullpath)
        {
            bool result = false;
            foreach (var res1 in ListTreeNode)
            {
                if (res1.FullPath == fullpath)
                {
                    if (res1.Checked == true)
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Opens the mapping dialog modally with the source list and sqldata. Only a non-empty
        /// nscnList from it replaces the current mapping, so closing it with an empty list keeps
        /// the old one. LoadData disables this link while a run is active.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SMTPConfigration szFrm = new SMTPConfigration();
            szFrm.sourceFileListData = this.sourceFileListData;
            szFrm.sqldata = this.sqldata;
            szFrm.StartPosition = FormStartPosition.CenterParent;
            szFrm.FormClosed += (object _, FormClosedEventArgs arg) =>
            {
                if (szFrm.nscnList != null && szFrm.nscnList.Count > 0)
                {
                    this.nscnList = szFrm.nscnList;
                }
            };
            szFrm.ShowDialog();
        }

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private IContainer components = null;
        private BrightIdeasSoftware.FastObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn FilePath;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.FastObjectListView fastObjectListView1;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private ProgressBar progressBar1;
        private Label toolStripStatusL1;
        private Button buttonCancel;
        private Button buttonMigration;
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Label materialLabel2;
        private Panel panel4;
        private Label label1;
        private LinkLabel linkLabel4;
        private CheckBox checkBoxCNAddress;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The upper grid binds FilePath, Mailbox and Status of each source. The lower log grid
        /// binds folder_path, loaded_message_count and saved_message_count of each progress row, so
        /// these aspect names must match those types' properties. Both grids are virtual and are
        /// filled through AddObject(s) and RefreshObject.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MigrateToGmail));
            this.objectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.FilePath = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.fastObjectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.progressBar1 = new ProgressBar();
            this.toolStripStatusL1 = new Label();
            this.buttonCancel = new Button();
            this.buttonMigration = new Button();
            this.panel1 = new Panel();
            this.checkBoxCNAddress = new CheckBox();
            this.linkLabel4 = new LinkLabel();
            this.panel4 = new Panel();
            this.label1 = new Label();
            this.panel3 = new Panel();
            this.panel2 = new Panel();
            this.materialLabel2 = new Label();
            ((ISupportInitialize)(this.objectListView1)).BeginInit();
            ((ISupportInitialize)(this.fastObjectListView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.FilePath);
            this.objectListView1.AllColumns.Add(this.olvColumn2);
            this.objectListView1.AllColumns.Add(this.olvColumn1);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.BorderStyle = BorderStyle.FixedSingle;
            this.objectListView1.Columns.AddRange(new ColumnHeader[] {
            this.FilePath,
            this.olvColumn2,
            this.olvColumn1});
            this.objectListView1.Cursor = Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderUsesThemes = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.HighlightBackgroundColor = Color.Empty;
            this.objectListView1.HighlightForegroundColor = Color.Empty;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new Point(6, 49);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.RowHeight = 20;
            this.objectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new Size(522, 114);
            this.objectListView1.TabIndex = 4;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseSubItemCheckBoxes = true;
            this.objectListView1.View = View.Details;
            this.objectListView1.VirtualMode = true;
            // 
            // FilePath
            // 
            this.FilePath.AspectName = "FilePath";
            this.FilePath.Text = "File Path";
            this.FilePath.Width = 215;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Mailbox";
            this.olvColumn2.Text = "User Mailbox";
            this.olvColumn2.Width = 189;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Status";
            this.olvColumn1.Text = "Status";
            this.olvColumn1.Width = 64;
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllColumns.Add(this.olvColumn3);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn4);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn5);
            this.fastObjectListView1.AllowColumnReorder = true;
            this.fastObjectListView1.AllowDrop = true;
            this.fastObjectListView1.BorderStyle = BorderStyle.FixedSingle;
            this.fastObjectListView1.Columns.AddRange(new ColumnHeader[] {
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5});
            this.fastObjectListView1.Cursor = Cursors.Default;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.fastObjectListView1.HeaderUsesThemes = true;
            this.fastObjectListView1.HeaderWordWrap = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.HighlightBackgroundColor = Color.Empty;
            this.fastObjectListView1.HighlightForegroundColor = Color.Empty;
            this.fastObjectListView1.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView1.Location = new Point(7, 216);
            this.fastObjectListView1.Name = "fastObjectListView1";
            this.fastObjectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.Size = new Size(521, 185);
            this.fastObjectListView1.TabIndex = 7;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseExplorerTheme = true;
            this.fastObjectListView1.UseFiltering = true;
            this.fastObjectListView1.View = View.Details;
            this.fastObjectListView1.VirtualMode = true;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "folder_path";
            this.olvColumn3.FillsFreeSpace = true;
            this.olvColumn3.Text = "Folder Path";
            this.olvColumn3.Width = 181;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "loaded_message_count";
            this.olvColumn4.Text = "Folders Item";
            this.olvColumn4.Width = 120;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "saved_message_count";
            this.olvColumn5.Text = "Saved Item";
            this.olvColumn5.Width = 120;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.Location = new Point(0, 534);
            this.progressBar1.Margin = new Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(545, 5);
            this.progressBar1.TabIndex = 65;
            // 
            // toolStripStatusL1
            // 
            this.toolStripStatusL1.BackColor = Color.White;
            this.toolStripStatusL1.Dock = DockStyle.Bottom;
            this.toolStripStatusL1.FlatStyle = FlatStyle.Flat;
            this.toolStripStatusL1.ForeColor = Color.Black;
            this.toolStripStatusL1.Location = new Point(0, 499);
            this.toolStripStatusL1.Margin = new Padding(2, 0, 2, 0);
            this.toolStripStatusL1.Name = "toolStripStatusL1";
            this.toolStripStatusL1.Size = new Size(545, 35);
            this.toolStripStatusL1.TabIndex = 66;
            this.toolStripStatusL1.Text = "-------";
            this.toolStripStatusL1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = Color.Gray;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = Color.White;
            this.buttonCancel.Location = new Point(276, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(96, 32);
            this.buttonCancel.TabIndex = 68;
            this.buttonCancel.Text = "Exit";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonMigration
            // 
            this.buttonMigration.BackColor = Color.FromArgb(0, 140, 186);
            this.buttonMigration.FlatStyle = FlatStyle.Flat;
            this.buttonMigration.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonMigration.ForeColor = Color.White;
            this.buttonMigration.Location = new Point(143, 6);
            this.buttonMigration.Name = "buttonMigration";
            this.buttonMigration.Size = new Size(127, 32);
            this.buttonMigration.TabIndex = 67;
            this.buttonMigration.Text = "Import Now";
            this.buttonMigration.UseVisualStyleBackColor = false;
            this.buttonMigration.Click += new EventHandler(this.buttonMigration_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.checkBoxCNAddress);
            this.panel1.Controls.Add(this.linkLabel4);
            this.panel1.Controls.Add(this.fastObjectListView1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.objectListView1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new Point(3, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(535, 483);
            this.panel1.TabIndex = 71;
            // 
            // checkBoxCNAddress
            // 
            this.checkBoxCNAddress.AutoSize = true;
            this.checkBoxCNAddress.Location = new Point(9, 407);
            this.checkBoxCNAddress.Name = "checkBoxCNAddress";
            this.checkBoxCNAddress.Size = new Size(215, 17);
            this.checkBoxCNAddress.TabIndex = 25;
            this.checkBoxCNAddress.Text = "Translate CN Address to SMTP Address";
            this.checkBoxCNAddress.UseVisualStyleBackColor = true;
            // 
            // linkLabel4
            // 
            this.linkLabel4.AutoSize = true;
            this.linkLabel4.Location = new Point(254, 411);
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.Size = new Size(254, 13);
            this.linkLabel4.TabIndex = 26;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = "Click here to mapping CN Address to SMTP Address";
            this.linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.FromArgb(224, 224, 224);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Location = new Point(0, 169);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(535, 41);
            this.panel4.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Migration Logs - Status";
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(224, 224, 224);
            this.panel3.Controls.Add(this.buttonMigration);
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 437);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(535, 46);
            this.panel3.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(224, 224, 224);
            this.panel2.Controls.Add(this.materialLabel2);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(535, 43);
            this.panel2.TabIndex = 1;
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.materialLabel2.Location = new Point(9, 12);
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new Size(230, 17);
            this.materialLabel2.TabIndex = 76;
            this.materialLabel2.Text = "Gmail or IMAP Account - Migrations";
            // 
            // MigrateToGmail
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(184, 224, 255);
            this.ClientSize = new Size(545, 539);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripStatusL1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MigrateToGmail";
            this.Text = "Migrate To Gmail or IMAP Account";
            this.Load += new EventHandler(this.MigrateToGmail_Load);
            ((ISupportInitialize)(this.objectListView1)).EndInit();
            ((ISupportInitialize)(this.fastObjectListView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
