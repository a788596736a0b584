/*
 * Keeps every opened Notes database in sourceFileListData and shows it in treeView1 as a checkable
 * tree: AddFiles opens each new file through the shared session, adds a root node per file and a
 * node per view path part, and records each view with its leaf node. The export and migration
 * buttons hand that same list, the tree, the temporary folder and the single address store to
 * their dialogs, so the dialogs work on whatever the user has checked. The constructor runs
 * sqldata.Init and creates tempPath before any button can open a dialog. Checking a node makes all
 * nodes below it follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Domino;

namespace DorreRen
{
    /// <summary>
    /// The main window: the opened Notes databases with their folders as a checkable tree, and the buttons
    /// that open the conversion and migration dialogs for the checked folders.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// One session for the window's lifetime; every database and every DXL exporter is created
        /// from it.
        /// </summary>
        NotesSession session = new NotesSession();

        /// <summary>
        /// One row per opened database.
        /// </summary>
        public List<sourceFileList> sourceFileListData = new List<sourceFileList>();

        /// <summary>
        /// The CN to SMTP address store, opened once for every dialog.
        /// </summary>
        public SQLData sqldata = new SQLData();

        /// <summary>
        /// The folder for temporary files of the dialogs.
        /// </summary>
        public string tempPath = Path.Combine(Path.GetTempPath(), "DorreRen");

        /// <summary>
        /// Creates the window, opens the address store and the temporary folder.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            sqldata.Init();
            Directory.CreateDirectory(tempPath);
        }

        private void buttonAddFiles_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Notes databases (*.nsf)|*.nsf", Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddFiles(dialog.FileNames);
                }
            }
        }

        /// <summary>
        /// Opens each database not yet open and adds it to the tree: a root node per file, a node per view or
        /// folder, nested folders "A\B" as nested nodes.
        /// </summary>
        public void AddFiles(IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                // A file already in the list, compared by its full path, is skipped, so adding the
                // same file twice gives no second root node.
                if (sourceFileListData.Any(s => s.FilePath == Path.GetFullPath(path)))
                {
                    continue;
                }
                NotesDatabase database;
                try
                {
                    // If opening fails, the file gets an error box and the loop moves on, so
                    // nothing is added to the tree or the list for it.
                    database = session.GetDatabase("", path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, path + ": " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                sourceFileList source = new sourceFileList
                {
                    FilePath = database.FilePath,
                    FileName = Path.GetFileNameWithoutExtension(database.FilePath),
                    Status = "Pending",
                    notesDatabase = database,
                    exporter = session.CreateDXLExporter(),
                    FolderList = new List<clsFolderList>()
                };
                // The root node text is the database's full file path.
                TreeNode root = treeView1.Nodes.Add(database.FilePath);
                foreach (NotesView view in database.Views)
                {
                    TreeNode node = root;
                    // A view named "Archive\Old" finds or adds "Archive" under the root, then
                    // "Old" under that node. A later "Archive\New" reuses the same "Archive" node.
                    foreach (string part in view.Name.Split('\\'))
                    {
                        node = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == part) ?? node.Nodes.Add(part);
                    }
                    // FullPath and FolderName both hold the whole '\'-separated view name, and
                    // TreeNode is the deepest node reached for that view.
                    source.FolderList.Add(new clsFolderList { FullPath = view.Name, FolderName = view.Name, TreeNode = node });
                }
                // Expands the whole tree so that every folder node can be checked without opening
                // its parent first.
                root.ExpandAll();
                sourceFileListData.Add(source);
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (ExportData dialog = new ExportData())
            {
                dialog.treeView = treeView1;
                dialog.sourceFileListData = sourceFileListData;
                dialog.SoftwareAs = "Demo";
                dialog.tempPath = tempPath;
                dialog.sqldata = sqldata;
                dialog.ShowDialog(this);
            }
        }

        private void buttonGmail_Click(object sender, EventArgs e)
        {
            using (ImapSignIn signIn = new ImapSignIn())
            {
                if (signIn.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The IMAP client from the sign-in stays alive for the migration dialog and is
                // disposed only after that dialog closes.
                using (signIn.imapclientservices)
                using (MigrateToGmail dialog = new MigrateToGmail())
                {
                    dialog.imapclientservices = signIn.imapclientservices;
                    dialog.sourceFileListData = sourceFileListData;
                    dialog.treeView = treeView1;
                    dialog.tempPath = tempPath;
                    // The IMAP path migrates into just the signed-in mailbox.
                    dialog.MailBoxList = new List<string> { signIn.EmailAddress };
                    dialog.defaultusername = signIn.EmailAddress;
                    dialog.sqldata = sqldata;
                    dialog.SoftwareAs = "Demo";
                    dialog.ShowDialog(this);
                }
            }
        }

        private void buttonOffice365_Click(object sender, EventArgs e)
        {
            using (Office365SignIn signIn = new Office365SignIn())
            {
                if (signIn.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                using (MigrateToOffice365 dialog = new MigrateToOffice365())
                {
                    dialog._access_paramiter = new AccessParameters { ClientId = signIn.ClientId, TenantId = signIn.TenantId };
                    dialog.MailBoxList = signIn.MailBoxList;
                    // Takes the first mailbox from the sign-in as the default, so the sign-in must
                    // return at least one.
                    dialog.defaultusername = signIn.MailBoxList[0];
                    dialog.sourceFileListData = sourceFileListData;
                    dialog.treeView = treeView1;
                    dialog.tempPath = tempPath;
                    dialog.sqldata = sqldata;
                    dialog.SoftwareAs = "Demo";
                    dialog.ShowDialog(this);
                }
            }
        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                // Setting Checked raises AfterCheck again for each child, so the change reaches
                // every descendant. Parents are not changed when a child is checked.
                child.Checked = e.Node.Checked;
            }
        }
    }
}
