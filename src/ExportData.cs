/*
 * Runs the export dialog that converts the folders of Notes databases, listed in
 * sourceFileListData with a checked folder tree, into a PST, MBOX files, DXL files, or one file
 * per item (EML, EMLX, MSG, HTML, MHTML, VCF, ICS, PDF). The caller sets treeView,
 * sourceFileListData, SoftwareAs, tempPath and the other public properties before the form loads.
 * Load flattens the tree into ListTreeNode and fills the option list and the extension-to-MIME
 * table. Browse sets destinationPath to a new time-stamped subfolder, and Convert Now starts
 * bw_DoWorkSaveMailbox on a BackgroundWorker. The worker visits each source's FolderList, keeps
 * folders whose tree node is checked, reads each Notes view entry by position, converts it to a
 * MapiMessage through NotesMailItems and writes it in the format named by export_mode. In PST mode
 * it calls getPSTPath, CreatePST, AddFolder and initFolder in that order, and the worker's UI
 * updates go through Invoke while it polls the cancel_process flag.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using LumiSoft.Net.Mime;
using BrightIdeasSoftware;
using Domino;
using SevenZip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using vsoftware_comman_api;
using File = System.IO.File;
namespace DorreRen
{
    public partial class ExportData : Form
    {
        /// <summary>
        /// Imports the GDI call that builds a rectangular region with elliptical corners. It
        /// returns a native region handle, which the constructor wraps in a managed Region.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
        /// <summary>
        /// Builds the controls and then gives panel2 rounded corners.
        /// </summary>
        public ExportData()
        {
            // InitializeComponent has to run first, because it creates panel2 and sets the width
            // and height that the rounded region is built from.
            InitializeComponent();
            // Clips panel2 to a rectangle whose corners are rounded by a 4 by 4 pixel ellipse. The
            // size is read only once, here, so the clip keeps these bounds even though panel2 is
            // anchored on all four sides.
            this.panel2.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.panel2.Width, this.panel2.Height, 4, 4));
        }

        /// <summary>
        /// The PST folder that later AddMessage calls write into. initFolder sets it to the last
        /// folder on the path it walks. The PST branch of the worker and AddMail read it.
        /// </summary>
        private Aspose.Email.Storage.Pst.FolderInfo currentFolder;
        /// <summary>
        /// The PST file being written. CreatePST opens or creates it, AddFolder and initFolder walk
        /// its RootFolder, and ReleaseStore disposes it. A split replaces it with a new store.
        /// </summary>
        private Aspose.Email.Storage.Pst.PersonalStorage pst;
        /// <summary>
        /// The sourceFileList entry being exported. Its notesDatabase, exporter, extactBodyByDXL
        /// and FilePath are read again for every folder.
        /// </summary>
        private sourceFileList CurrentSource;
        private TreeView szTreeView;
        private long splitsize;

        /// <summary>
        /// Folder tree from the caller. It must be set before the form loads, because Load
        /// enumerates its Nodes. The check boxes on its nodes decide which folders are exported.
        /// </summary>
        public TreeView treeView { get; set; }

        /// <summary>
        /// Licence mode. Only "Full" lifts the per-folder limit. Any other value shows a notice and
        /// stops each folder early: after 29 messages in PST mode and 30 elsewhere. The PST branch
        /// compares the value case-insensitively; the other branches compare it with "Full"
        /// exactly.
        /// </summary>
        public string SoftwareAs { get; set; }

        /// <summary>
        /// Base name for the output store, folder or MBOX file. The worker overwrites it for each
        /// source with the source's file name minus ".nsf", so any value the caller sets is
        /// replaced.
        /// </summary>
        public string DestinationStoreName { get; set; }

        public string SourceOSTPath { get; set; }

        /// <summary>
        /// Folders of the source being exported. The worker copies each source's list here and
        /// visits it in order.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        public Product pd { get; set; }

        public List<string> LstSpecialCharaters { get; set; }

        public SevenZip.SevenZipExtractor zipfile { get; set; }

        /// <summary>
        /// Output folder. It stays empty until Browse sets it, and Convert Now will not start while
        /// it is empty.
        /// </summary>
        private string destinationPath = "";

        private string cPathName = "";

        private List<clsMessageHeader> AllMessageHeaderList = new List<clsMessageHeader>();

        /// <summary>
        /// Scratch folder handed to every NotesMailItems and to the PDFCreator. No code in this
        /// form assigns it, so it must be set from outside before a run.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// Lower-case name of the chosen export option. The worker compares it with "pst", "mbox",
        /// "dxl" and the per-item file modes, and the per-item modes also use it as the file
        /// extension.
        /// </summary>
        string export_mode = "pst";

        /// <summary>
        /// Set by the Cancel button on the UI thread and polled by the worker before each folder
        /// and each message. Nothing in the form clears it after Load, and the form closes once a
        /// cancelled worker finishes.
        /// </summary>
        private bool cancel_process;

        /// <summary>
        /// Rows shown in objectListView1. Each row's ExportOption becomes export_mode when the row
        /// is selected.
        /// </summary>
        private List<ExportDataOption> exportOptionList = new List<ExportDataOption>();

        /// <summary>
        /// Display name and file stem of the current PST. getPSTPath writes it and CreatePST reads
        /// it, so the two have to be called in that order.
        /// </summary>
        string storename = "";
        /// <summary>
        /// Full path returned by the last getPSTPath call. The split check measures the size of
        /// this file.
        /// </summary>
        string pstpath = "";
        private Domino.NotesSession currentNotesSession;
        private NotesMailItems notesMailItems;
        private Aspose.Email.Storage.Pst.PersonalStorage personalStorage;
        /// <summary>
        /// Flat list of every node below the top level of treeView, built once in Load.
        /// CheckFolderForSave searches it by FullPath.
        /// </summary>
        System.Collections.Generic.List<TreeNode> ListTreeNode = new List<TreeNode>();
        List<savingLogProgress> MessageLog;
        /// <summary>
        /// Progress row of the folder being exported. The Invoke lambdas read this field when they
        /// run. Invoke waits for the UI thread, so they see the row of the current folder.
        /// </summary>
        savingLogProgress tempLog;
        /// <summary>
        /// Maps a file extension, with its leading dot, to a MIME type. Load fills it and
        /// getContentType searches it.
        /// </summary>
        private Hashtable ContentType_HashTable = new Hashtable();
        /// <summary>
        /// Passed through unchanged to the CN-to-SMTP mapping dialog.
        /// </summary>
        public SQLData sqldata { get; set; }
        string foldername = "";
        /// <summary>
        /// MBOX writer in use. In merge mode one writer serves every folder of a source; in
        /// per-folder mode each folder opens its own writer and disposes it.
        /// </summary>
        Aspose.Email.Storage.Mbox.MboxStorageWriter mboxWriter;
        /// <summary>
        /// Number appended to split PST names by getPSTPath. It starts at 0 and only grows, so
        /// within one form instance the numbering carries on from one source to the next.
        /// </summary>
        int pstindex = 0;
        private bool IgnoreMetafile = true;
        /// <summary>
        /// Caption used for this form's message boxes.
        /// </summary>
        private string pd_title = "NSF to PST Converter";

        #region export_datas
        /// <summary>
        /// Prepares the dialog after the caller has set its properties. It fills the option list
        /// with PST first, puts the split controls in their unchecked state, flattens treeView into
        /// ListTreeNode and loads the extension-to-MIME table. A null treeView makes it throw.
        /// </summary>
        private void ExportData_Load(object sender, EventArgs e)
        {

            ExportDataOption ed = new ExportDataOption();
            // Only the PST row is created with exportcheck true, so through the list's
            // CheckedAspectName it is the one option that starts checked.
            ed.exportcheck = true;
            ed.ExportOption = "PST";
            ed.ExportDesc = "Export to Outlook PST";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "MBOX";
            ed.ExportDesc = "Export to MBOX Format";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "EML";
            ed.ExportDesc = "Export to Windows Live Message";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "EMLX";
            ed.ExportDesc = "Export to MAC EMLX Message";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "MSG";
            ed.ExportDesc = "Export to Outlook Message";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "HTML";
            ed.ExportDesc = "Export Message to HTML";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "DXL";
            ed.ExportDesc = "Export Items as DXL";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "VCF";
            ed.ExportDesc = "Export Contact to vCard";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "ICS";
            ed.ExportDesc = "Export Calendar to ICS";
            exportOptionList.Add(ed);
            ed = new ExportDataOption();
            ed.ExportOption = "PDF";
            ed.ExportDesc = "Export Message to PDF";
            exportOptionList.Add(ed);
            // Adds the ten options in the order built above. The list is in virtual mode, so it
            // shows these objects without copying them into ListViewItems.
            this.objectListView1.AddObjects(exportOptionList);
            // Index 0 is the PST row, matching the "pst" default of export_mode.
            this.objectListView1.SelectedIndex = 0;
            // A new dialog starts uncancelled. No other code clears the flag after this.
            cancel_process = false;
            export_mode = "pst";
            // panel1 holds the split check box and the size combo. It starts disabled here, and
            // objectListView1_SelectedIndexChanged enables it when the PST row is selected.
            panel1.Enabled = false;
            // Calls the handler directly so the size controls match pMode's unchecked state. The
            // handler never reads its arguments, so passing nulls is harmless.
            pMode_CheckedChanged(null, null);
            // FindString("1") returns the first item whose text starts with "1", which is "100-MB"
            // at index 0. The assignment of index 3 further down replaces this choice.
            textFileSize.SelectedIndex = textFileSize.FindString("1");
            // Only the descendants of each top-level node are added. The top-level nodes
            // themselves are left out, so CheckFolderForSave returns false for them.
            foreach (TreeNode node in treeView.Nodes)
            {
                BuildTreeNodeList(ListTreeNode, node);
            }
            // Index 3 is "1-GB" in the designer's list (100-MB, 200-MB, 500-MB, 1-GB, ...), so a
            // split run defaults to files of 1024^3 bytes.
            textFileSize.SelectedIndex = 3;
            // Hashtable.Add throws ArgumentException on a key that is already present, so each
            // extension may be added only once. Keys are compared case-sensitively, so ".AAC" and
            // ".aac" would be separate entries, and getContentType matches only the exact spelling
            // stored here.
            ContentType_HashTable.Add(".323", "text/h323");
            ContentType_HashTable.Add(".3g2", "video/3gpp2");
            ContentType_HashTable.Add(".3gp", "video/3gpp");
            ContentType_HashTable.Add(".3gp2", "video/3gpp2");
            ContentType_HashTable.Add(".3gpp", "video/3gpp");
            ContentType_HashTable.Add(".7z", "application/x-7z-compressed");
            ContentType_HashTable.Add(".aa", "audio/audible");
            ContentType_HashTable.Add(".AAC", "audio/aac");
            ContentType_HashTable.Add(".aaf", "application/octet-stream");
            ContentType_HashTable.Add(".aax", "audio/vnd.audible.aax");
            ContentType_HashTable.Add(".ac3", "audio/ac3");
            ContentType_HashTable.Add(".aca", "application/octet-stream");
            ContentType_HashTable.Add(".accda", "application/msaccess.addin");
            ContentType_HashTable.Add(".accdb", "application/msaccess");
            ContentType_HashTable.Add(".accdc", "application/msaccess.cab");
            ContentType_HashTable.Add(".accde", "application/msaccess");
            ContentType_HashTable.Add(".accdr", "application/msaccess.runtime");
            ContentType_HashTable.Add(".accdt", "application/msaccess");
            ContentType_HashTable.Add(".accdw", "application/msaccess.webapplication");
            ContentType_HashTable.Add(".accft", "application/msaccess.ftemplate");
            ContentType_HashTable.Add(".acx", "application/internet-property-stream");
            ContentType_HashTable.Add(".AddIn", "text/xml");
            ContentType_HashTable.Add(".ade", "application/msaccess");
            ContentType_HashTable.Add(".adobebridge", "application/x-bridge-url");
            ContentType_HashTable.Add(".adp", "application/msaccess");
            ContentType_HashTable.Add(".ADT", "audio/vnd.dlna.adts");
            ContentType_HashTable.Add(".ADTS", "audio/aac");
            ContentType_HashTable.Add(".afm", "application/octet-stream");
            ContentType_HashTable.Add(".ai", "application/postscript");
            ContentType_HashTable.Add(".aif", "audio/aiff");
            ContentType_HashTable.Add(".aifc", "audio/aiff");
            ContentType_HashTable.Add(".aiff", "audio/aiff");
            ContentType_HashTable.Add(".air", "application/vnd.adobe.air-application-installer-package+zip");
            ContentType_HashTable.Add(".amc", "application/mpeg");
            ContentType_HashTable.Add(".anx", "application/annodex");
            ContentType_HashTable.Add(".apk", "application/vnd.android.package-archive");
            ContentType_HashTable.Add(".application", "application/x-ms-application");
            ContentType_HashTable.Add(".art", "image/x-jg");
            ContentType_HashTable.Add(".asa", "application/xml");
            ContentType_HashTable.Add(".asax", "application/xml");
            ContentType_HashTable.Add(".ascx", "application/xml");
            ContentType_HashTable.Add(".asd", "application/octet-stream");
            ContentType_HashTable.Add(".asf", "video/x-ms-asf");
            ContentType_HashTable.Add(".ashx", "application/xml");
            ContentType_HashTable.Add(".asi", "application/octet-stream");
            ContentType_HashTable.Add(".asm", "text/plain");
            ContentType_HashTable.Add(".asmx", "application/xml");
            ContentType_HashTable.Add(".aspx", "application/xml");
            ContentType_HashTable.Add(".asr", "video/x-ms-asf");
            ContentType_HashTable.Add(".asx", "video/x-ms-asf");
            ContentType_HashTable.Add(".atom", "application/atom+xml");
            ContentType_HashTable.Add(".au", "audio/basic");
            ContentType_HashTable.Add(".avi", "video/x-msvideo");
            ContentType_HashTable.Add(".axa", "audio/annodex");
            ContentType_HashTable.Add(".axs", "application/olescript");
            ContentType_HashTable.Add(".axv", "video/annodex");
            ContentType_HashTable.Add(".bas", "text/plain");
            ContentType_HashTable.Add(".bcpio", "application/x-bcpio");
            ContentType_HashTable.Add(".bin", "application/octet-stream");
            ContentType_HashTable.Add(".bmp", "image/bmp");
            ContentType_HashTable.Add(".c", "text/plain");
            ContentType_HashTable.Add(".cab", "application/octet-stream");
            ContentType_HashTable.Add(".caf", "audio/x-caf");
            ContentType_HashTable.Add(".calx", "application/vnd.ms-office.calx");
            ContentType_HashTable.Add(".cat", "application/vnd.ms-pki.seccat");
            ContentType_HashTable.Add(".cc", "text/plain");
            ContentType_HashTable.Add(".cd", "text/plain");
            ContentType_HashTable.Add(".cdda", "audio/aiff");
            ContentType_HashTable.Add(".cdf", "application/x-cdf");
            ContentType_HashTable.Add(".cer", "application/x-x509-ca-cert");
            ContentType_HashTable.Add(".cfg", "text/plain");
            ContentType_HashTable.Add(".chm", "application/octet-stream");
            ContentType_HashTable.Add(".class", "application/x-java-applet");
            ContentType_HashTable.Add(".clp", "application/x-msclip");
            ContentType_HashTable.Add(".cmd", "text/plain");
            ContentType_HashTable.Add(".cmx", "image/x-cmx");
            ContentType_HashTable.Add(".cnf", "text/plain");
            ContentType_HashTable.Add(".cod", "image/cis-cod");
            ContentType_HashTable.Add(".config", "application/xml");
            ContentType_HashTable.Add(".contact", "text/x-ms-contact");
            ContentType_HashTable.Add(".coverage", "application/xml");
            ContentType_HashTable.Add(".cpio", "application/x-cpio");
            ContentType_HashTable.Add(".cpp", "text/plain");
            ContentType_HashTable.Add(".crd", "application/x-mscardfile");
            ContentType_HashTable.Add(".crl", "application/pkix-crl");
            ContentType_HashTable.Add(".crt", "application/x-x509-ca-cert");
            ContentType_HashTable.Add(".cs", "text/plain");
            ContentType_HashTable.Add(".csdproj", "text/plain");
            ContentType_HashTable.Add(".csh", "application/x-csh");
            ContentType_HashTable.Add(".csproj", "text/plain");
            ContentType_HashTable.Add(".css", "text/css");
            ContentType_HashTable.Add(".csv", "text/csv");
            ContentType_HashTable.Add(".cur", "application/octet-stream");
            ContentType_HashTable.Add(".cxx", "text/plain");
            ContentType_HashTable.Add(".dat", "application/octet-stream");
            ContentType_HashTable.Add(".datasource", "application/xml");
            ContentType_HashTable.Add(".dbproj", "text/plain");
            ContentType_HashTable.Add(".dcr", "application/x-director");
            ContentType_HashTable.Add(".def", "text/plain");
            ContentType_HashTable.Add(".deploy", "application/octet-stream");
            ContentType_HashTable.Add(".der", "application/x-x509-ca-cert");
            ContentType_HashTable.Add(".dgml", "application/xml");
            ContentType_HashTable.Add(".dib", "image/bmp");
            ContentType_HashTable.Add(".dif", "video/x-dv");
            ContentType_HashTable.Add(".dir", "application/x-director");
            ContentType_HashTable.Add(".disco", "text/xml");
            ContentType_HashTable.Add(".divx", "video/divx");
            ContentType_HashTable.Add(".dll", "application/x-msdownload");
            ContentType_HashTable.Add(".dll.config", "text/xml");
            ContentType_HashTable.Add(".dlm", "text/dlm");
            ContentType_HashTable.Add(".doc", "application/msword");
            ContentType_HashTable.Add(".docm", "application/vnd.ms-word.document.macroEnabled.12");
            ContentType_HashTable.Add(".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
            ContentType_HashTable.Add(".dot", "application/msword");
            ContentType_HashTable.Add(".dotm", "application/vnd.ms-word.template.macroEnabled.12");
            ContentType_HashTable.Add(".dotx", "application/vnd.openxmlformats-officedocument.wordprocessingml.template");
            ContentType_HashTable.Add(".dsp", "application/octet-stream");
            ContentType_HashTable.Add(".dsw", "text/plain");
            ContentType_HashTable.Add(".dtd", "text/xml");
            ContentType_HashTable.Add(".dtsConfig", "text/xml");
            ContentType_HashTable.Add(".dv", "video/x-dv");
            ContentType_HashTable.Add(".dvi", "application/x-dvi");
            ContentType_HashTable.Add(".dwf", "drawing/x-dwf");
            ContentType_HashTable.Add(".dwp", "application/octet-stream");
            ContentType_HashTable.Add(".dxr", "application/x-director");
            ContentType_HashTable.Add(".eml", "message/rfc822");
            ContentType_HashTable.Add(".emz", "application/octet-stream");
            ContentType_HashTable.Add(".eot", "application/vnd.ms-fontobject");
            ContentType_HashTable.Add(".eps", "application/postscript");
            ContentType_HashTable.Add(".etl", "application/etl");
            ContentType_HashTable.Add(".etx", "text/x-setext");
            ContentType_HashTable.Add(".evy", "application/envoy");
            ContentType_HashTable.Add(".exe", "application/octet-stream");
            ContentType_HashTable.Add(".exe.config", "text/xml");
            ContentType_HashTable.Add(".fdf", "application/vnd.fdf");
            ContentType_HashTable.Add(".fif", "application/fractals");
            ContentType_HashTable.Add(".filters", "application/xml");
            ContentType_HashTable.Add(".fla", "application/octet-stream");
            ContentType_HashTable.Add(".flac", "audio/flac");
            ContentType_HashTable.Add(".flr", "x-world/x-vrml");
            ContentType_HashTable.Add(".flv", "video/x-flv");
            ContentType_HashTable.Add(".fsscript", "application/fsharp-script");
            ContentType_HashTable.Add(".fsx", "application/fsharp-script");
            ContentType_HashTable.Add(".generictest", "application/xml");
            ContentType_HashTable.Add(".gif", "image/gif");
            ContentType_HashTable.Add(".gpx", "application/gpx+xml");
            ContentType_HashTable.Add(".group", "text/x-ms-group");
            ContentType_HashTable.Add(".gsm", "audio/x-gsm");
            ContentType_HashTable.Add(".gtar", "application/x-gtar");
            ContentType_HashTable.Add(".gz", "application/x-gzip");
            ContentType_HashTable.Add(".h", "text/plain");
            ContentType_HashTable.Add(".hdf", "application/x-hdf");
            ContentType_HashTable.Add(".hdml", "text/x-hdml");
            ContentType_HashTable.Add(".hhc", "application/x-oleobject");
            ContentType_HashTable.Add(".hhk", "application/octet-stream");
            ContentType_HashTable.Add(".hhp", "application/octet-stream");
            ContentType_HashTable.Add(".hlp", "application/winhlp");
            ContentType_HashTable.Add(".hpp", "text/plain");
            ContentType_HashTable.Add(".hqx", "application/mac-binhex40");
            ContentType_HashTable.Add(".hta", "application/hta");
            ContentType_HashTable.Add(".htc", "text/x-component");
            ContentType_HashTable.Add(".htm", "text/html");
            ContentType_HashTable.Add(".html", "text/html");
            ContentType_HashTable.Add(".htt", "text/webviewhtml");
            ContentType_HashTable.Add(".hxa", "application/xml");
            ContentType_HashTable.Add(".hxc", "application/xml");
            ContentType_HashTable.Add(".hxd", "application/octet-stream");
            ContentType_HashTable.Add(".hxe", "application/xml");
            ContentType_HashTable.Add(".hxf", "application/xml");
            ContentType_HashTable.Add(".hxh", "application/octet-stream");
            ContentType_HashTable.Add(".hxi", "application/octet-stream");
            ContentType_HashTable.Add(".hxk", "application/xml");
            ContentType_HashTable.Add(".hxq", "application/octet-stream");
            ContentType_HashTable.Add(".hxr", "application/octet-stream");
            ContentType_HashTable.Add(".hxs", "application/octet-stream");
            ContentType_HashTable.Add(".hxt", "text/html");
            ContentType_HashTable.Add(".hxv", "application/xml");
            ContentType_HashTable.Add(".hxw", "application/octet-stream");
            ContentType_HashTable.Add(".hxx", "text/plain");
            ContentType_HashTable.Add(".i", "text/plain");
            ContentType_HashTable.Add(".ico", "image/x-icon");
            ContentType_HashTable.Add(".ics", "application/octet-stream");
            ContentType_HashTable.Add(".idl", "text/plain");
            ContentType_HashTable.Add(".ief", "image/ief");
            ContentType_HashTable.Add(".iii", "application/x-iphone");
            ContentType_HashTable.Add(".inc", "text/plain");
            ContentType_HashTable.Add(".inf", "application/octet-stream");
            ContentType_HashTable.Add(".ini", "text/plain");
            ContentType_HashTable.Add(".inl", "text/plain");
            ContentType_HashTable.Add(".ins", "application/x-internet-signup");
            ContentType_HashTable.Add(".ipa", "application/x-itunes-ipa");
            ContentType_HashTable.Add(".ipg", "application/x-itunes-ipg");
            ContentType_HashTable.Add(".ipproj", "text/plain");
            ContentType_HashTable.Add(".ipsw", "application/x-itunes-ipsw");
            ContentType_HashTable.Add(".iqy", "text/x-ms-iqy");
            ContentType_HashTable.Add(".isp", "application/x-internet-signup");
            ContentType_HashTable.Add(".ite", "application/x-itunes-ite");
            ContentType_HashTable.Add(".itlp", "application/x-itunes-itlp");
            ContentType_HashTable.Add(".itms", "application/x-itunes-itms");
            ContentType_HashTable.Add(".itpc", "application/x-itunes-itpc");
            ContentType_HashTable.Add(".IVF", "video/x-ivf");
            ContentType_HashTable.Add(".jar", "application/java-archive");
            ContentType_HashTable.Add(".java", "application/octet-stream");
            ContentType_HashTable.Add(".jck", "application/liquidmotion");
            ContentType_HashTable.Add(".jcz", "application/liquidmotion");
            ContentType_HashTable.Add(".jfif", "image/pjpeg");
            ContentType_HashTable.Add(".jnlp", "application/x-java-jnlp-file");
            ContentType_HashTable.Add(".jpb", "application/octet-stream");
            ContentType_HashTable.Add(".jpe", "image/jpeg");
            ContentType_HashTable.Add(".jpeg", "image/jpeg");
            ContentType_HashTable.Add(".jpg", "image/jpeg");
            ContentType_HashTable.Add(".js", "application/javascript");
            ContentType_HashTable.Add(".json", "application/json");
            ContentType_HashTable.Add(".jsx", "text/jscript");
            ContentType_HashTable.Add(".jsxbin", "text/plain");
            ContentType_HashTable.Add(".latex", "application/x-latex");
            ContentType_HashTable.Add(".library-ms", "application/windows-library+xml");
            ContentType_HashTable.Add(".lit", "application/x-ms-reader");
            ContentType_HashTable.Add(".loadtest", "application/xml");
            ContentType_HashTable.Add(".lpk", "application/octet-stream");
            ContentType_HashTable.Add(".lsf", "video/x-la-asf");
            ContentType_HashTable.Add(".lst", "text/plain");
            ContentType_HashTable.Add(".lsx", "video/x-la-asf");
            ContentType_HashTable.Add(".lzh", "application/octet-stream");
            ContentType_HashTable.Add(".m13", "application/x-msmediaview");
            ContentType_HashTable.Add(".m14", "application/x-msmediaview");
            ContentType_HashTable.Add(".m1v", "video/mpeg");
            ContentType_HashTable.Add(".m2t", "video/vnd.dlna.mpeg-tts");
            ContentType_HashTable.Add(".m2ts", "video/vnd.dlna.mpeg-tts");
            ContentType_HashTable.Add(".m2v", "video/mpeg");
            ContentType_HashTable.Add(".m3u", "audio/x-mpegurl");
            ContentType_HashTable.Add(".m3u8", "audio/x-mpegurl");
            ContentType_HashTable.Add(".m4a", "audio/m4a");
            ContentType_HashTable.Add(".m4b", "audio/m4b");
            ContentType_HashTable.Add(".m4p", "audio/m4p");
            ContentType_HashTable.Add(".m4r", "audio/x-m4r");
            ContentType_HashTable.Add(".m4v", "video/x-m4v");
            ContentType_HashTable.Add(".mac", "image/x-macpaint");
            ContentType_HashTable.Add(".mak", "text/plain");
            ContentType_HashTable.Add(".man", "application/x-troff-man");
            ContentType_HashTable.Add(".manifest", "application/x-ms-manifest");
            ContentType_HashTable.Add(".map", "text/plain");
            ContentType_HashTable.Add(".master", "application/xml");
            ContentType_HashTable.Add(".mda", "application/msaccess");
            ContentType_HashTable.Add(".mdb", "application/x-msaccess");
            ContentType_HashTable.Add(".mde", "application/msaccess");
            ContentType_HashTable.Add(".mdp", "application/octet-stream");
            ContentType_HashTable.Add(".me", "application/x-troff-me");
            ContentType_HashTable.Add(".mfp", "application/x-shockwave-flash");
            ContentType_HashTable.Add(".mht", "message/rfc822");
            ContentType_HashTable.Add(".mhtml", "message/rfc822");
            ContentType_HashTable.Add(".mid", "audio/mid");
            ContentType_HashTable.Add(".midi", "audio/mid");
            ContentType_HashTable.Add(".mix", "application/octet-stream");
            ContentType_HashTable.Add(".mk", "text/plain");
            ContentType_HashTable.Add(".mmf", "application/x-smaf");
            ContentType_HashTable.Add(".mno", "text/xml");
            ContentType_HashTable.Add(".mny", "application/x-msmoney");
            ContentType_HashTable.Add(".mod", "video/mpeg");
            ContentType_HashTable.Add(".mov", "video/quicktime");
            ContentType_HashTable.Add(".movie", "video/x-sgi-movie");
            ContentType_HashTable.Add(".mp2", "video/mpeg");
            ContentType_HashTable.Add(".mp2v", "video/mpeg");
            ContentType_HashTable.Add(".mp3", "audio/mpeg");
            ContentType_HashTable.Add(".mp4", "video/mp4");
            ContentType_HashTable.Add(".mp4v", "video/mp4");
            ContentType_HashTable.Add(".mpa", "video/mpeg");
            ContentType_HashTable.Add(".mpe", "video/mpeg");
            ContentType_HashTable.Add(".mpeg", "video/mpeg");
            ContentType_HashTable.Add(".mpf", "application/vnd.ms-mediapackage");
            ContentType_HashTable.Add(".mpg", "video/mpeg");
            ContentType_HashTable.Add(".mpp", "application/vnd.ms-project");
            ContentType_HashTable.Add(".mpv2", "video/mpeg");
            ContentType_HashTable.Add(".mqv", "video/quicktime");
            ContentType_HashTable.Add(".ms", "application/x-troff-ms");
            ContentType_HashTable.Add(".msi", "application/octet-stream");
            ContentType_HashTable.Add(".mso", "application/octet-stream");
            ContentType_HashTable.Add(".mts", "video/vnd.dlna.mpeg-tts");
            ContentType_HashTable.Add(".mtx", "application/xml");
            ContentType_HashTable.Add(".mvb", "application/x-msmediaview");
            ContentType_HashTable.Add(".mvc", "application/x-miva-compiled");
            ContentType_HashTable.Add(".mxp", "application/x-mmxp");
            ContentType_HashTable.Add(".nc", "application/x-netcdf");
            ContentType_HashTable.Add(".nsc", "video/x-ms-asf");
            ContentType_HashTable.Add(".nws", "message/rfc822");
            ContentType_HashTable.Add(".ocx", "application/octet-stream");
            ContentType_HashTable.Add(".oda", "application/oda");
            ContentType_HashTable.Add(".odb", "application/vnd.oasis.opendocument.database");
            ContentType_HashTable.Add(".odc", "application/vnd.oasis.opendocument.chart");
            ContentType_HashTable.Add(".odf", "application/vnd.oasis.opendocument.formula");
            ContentType_HashTable.Add(".odg", "application/vnd.oasis.opendocument.graphics");
            ContentType_HashTable.Add(".odh", "text/plain");
            ContentType_HashTable.Add(".odi", "application/vnd.oasis.opendocument.image");
            ContentType_HashTable.Add(".odl", "text/plain");
            ContentType_HashTable.Add(".odm", "application/vnd.oasis.opendocument.text-master");
            ContentType_HashTable.Add(".odp", "application/vnd.oasis.opendocument.presentation");
            ContentType_HashTable.Add(".ods", "application/vnd.oasis.opendocument.spreadsheet");
            ContentType_HashTable.Add(".odt", "application/vnd.oasis.opendocument.text");
            ContentType_HashTable.Add(".oga", "audio/ogg");
            ContentType_HashTable.Add(".ogg", "audio/ogg");
            ContentType_HashTable.Add(".ogv", "video/ogg");
            ContentType_HashTable.Add(".ogx", "application/ogg");
            ContentType_HashTable.Add(".one", "application/onenote");
            ContentType_HashTable.Add(".onea", "application/onenote");
            ContentType_HashTable.Add(".onepkg", "application/onenote");
            ContentType_HashTable.Add(".onetmp", "application/onenote");
            ContentType_HashTable.Add(".onetoc", "application/onenote");
            ContentType_HashTable.Add(".onetoc2", "application/onenote");
            ContentType_HashTable.Add(".opus", "audio/ogg");
            ContentType_HashTable.Add(".orderedtest", "application/xml");
            ContentType_HashTable.Add(".osdx", "application/opensearchdescription+xml");
            ContentType_HashTable.Add(".otf", "application/font-sfnt");
            ContentType_HashTable.Add(".otg", "application/vnd.oasis.opendocument.graphics-template");
            ContentType_HashTable.Add(".oth", "application/vnd.oasis.opendocument.text-web");
            ContentType_HashTable.Add(".otp", "application/vnd.oasis.opendocument.presentation-template");
            ContentType_HashTable.Add(".ots", "application/vnd.oasis.opendocument.spreadsheet-template");
            ContentType_HashTable.Add(".ott", "application/vnd.oasis.opendocument.text-template");
            ContentType_HashTable.Add(".oxt", "application/vnd.openofficeorg.extension");
            ContentType_HashTable.Add(".p10", "application/pkcs10");
            ContentType_HashTable.Add(".p12", "application/x-pkcs12");
            ContentType_HashTable.Add(".p7b", "application/x-pkcs7-certificates");
            ContentType_HashTable.Add(".p7c", "application/pkcs7-mime");
            ContentType_HashTable.Add(".p7m", "application/pkcs7-mime");
            ContentType_HashTable.Add(".p7r", "application/x-pkcs7-certreqresp");
            ContentType_HashTable.Add(".p7s", "application/pkcs7-signature");
            ContentType_HashTable.Add(".pbm", "image/x-portable-bitmap");
            ContentType_HashTable.Add(".pcast", "application/x-podcast");
            ContentType_HashTable.Add(".pct", "image/pict");
            ContentType_HashTable.Add(".pcx", "application/octet-stream");
            ContentType_HashTable.Add(".pcz", "application/octet-stream");
            ContentType_HashTable.Add(".pdf", "application/pdf");
            ContentType_HashTable.Add(".pfb", "application/octet-stream");
            ContentType_HashTable.Add(".pfm", "application/octet-stream");
            ContentType_HashTable.Add(".pfx", "application/x-pkcs12");
            ContentType_HashTable.Add(".pgm", "image/x-portable-graymap");
            ContentType_HashTable.Add(".pic", "image/pict");
            ContentType_HashTable.Add(".pict", "image/pict");
            ContentType_HashTable.Add(".pkgdef", "text/plain");
            ContentType_HashTable.Add(".pkgundef", "text/plain");
            ContentType_HashTable.Add(".pko", "application/vnd.ms-pki.pko");
            ContentType_HashTable.Add(".pls", "audio/scpls");
            ContentType_HashTable.Add(".pma", "application/x-perfmon");
            ContentType_HashTable.Add(".pmc", "application/x-perfmon");
            ContentType_HashTable.Add(".pml", "application/x-perfmon");
            ContentType_HashTable.Add(".pmr", "application/x-perfmon");
            ContentType_HashTable.Add(".pmw", "application/x-perfmon");
            ContentType_HashTable.Add(".png", "image/png");
            ContentType_HashTable.Add(".pnm", "image/x-portable-anymap");
            ContentType_HashTable.Add(".pnt", "image/x-macpaint");
            ContentType_HashTable.Add(".pntg", "image/x-macpaint");
            ContentType_HashTable.Add(".pnz", "image/png");
            ContentType_HashTable.Add(".pot", "application/vnd.ms-powerpoint");
            ContentType_HashTable.Add(".potm", "application/vnd.ms-powerpoint.template.macroEnabled.12");
            ContentType_HashTable.Add(".potx", "application/vnd.openxmlformats-officedocument.presentationml.template");
            ContentType_HashTable.Add(".ppa", "application/vnd.ms-powerpoint");
            ContentType_HashTable.Add(".ppam", "application/vnd.ms-powerpoint.addin.macroEnabled.12");
            ContentType_HashTable.Add(".ppm", "image/x-portable-pixmap");
            ContentType_HashTable.Add(".pps", "application/vnd.ms-powerpoint");
            ContentType_HashTable.Add(".ppsm", "application/vnd.ms-powerpoint.slideshow.macroEnabled.12");
            ContentType_HashTable.Add(".ppsx", "application/vnd.openxmlformats-officedocument.presentationml.slideshow");
            ContentType_HashTable.Add(".ppt", "application/vnd.ms-powerpoint");
            ContentType_HashTable.Add(".pptm", "application/vnd.ms-powerpoint.presentation.macroEnabled.12");
            ContentType_HashTable.Add(".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            ContentType_HashTable.Add(".prf", "application/pics-rules");
            ContentType_HashTable.Add(".prm", "application/octet-stream");
            ContentType_HashTable.Add(".prx", "application/octet-stream");
            ContentType_HashTable.Add(".ps", "application/postscript");
            ContentType_HashTable.Add(".psc1", "application/PowerShell");
            ContentType_HashTable.Add(".psd", "application/octet-stream");
            ContentType_HashTable.Add(".psess", "application/xml");
            ContentType_HashTable.Add(".psm", "application/octet-stream");
            ContentType_HashTable.Add(".psp", "application/octet-stream");
            ContentType_HashTable.Add(".pub", "application/x-mspublisher");
            ContentType_HashTable.Add(".pwz", "application/vnd.ms-powerpoint");
            ContentType_HashTable.Add(".qht", "text/x-html-insertion");
            ContentType_HashTable.Add(".qhtm", "text/x-html-insertion");
            ContentType_HashTable.Add(".qt", "video/quicktime");
            ContentType_HashTable.Add(".qti", "image/x-quicktime");
            ContentType_HashTable.Add(".qtif", "image/x-quicktime");
            ContentType_HashTable.Add(".qtl", "application/x-quicktimeplayer");
            ContentType_HashTable.Add(".qxd", "application/octet-stream");
            ContentType_HashTable.Add(".ra", "audio/x-pn-realaudio");
            ContentType_HashTable.Add(".ram", "audio/x-pn-realaudio");
            ContentType_HashTable.Add(".rar", "application/x-rar-compressed");
            ContentType_HashTable.Add(".ras", "image/x-cmu-raster");
            ContentType_HashTable.Add(".rat", "application/rat-file");
            ContentType_HashTable.Add(".rc", "text/plain");
            ContentType_HashTable.Add(".rc2", "text/plain");
            ContentType_HashTable.Add(".rct", "text/plain");
            ContentType_HashTable.Add(".rdlc", "application/xml");
            ContentType_HashTable.Add(".reg", "text/plain");
            ContentType_HashTable.Add(".resx", "application/xml");
            ContentType_HashTable.Add(".rf", "image/vnd.rn-realflash");
            ContentType_HashTable.Add(".rgb", "image/x-rgb");
            ContentType_HashTable.Add(".rgs", "text/plain");
            ContentType_HashTable.Add(".rm", "application/vnd.rn-realmedia");
            ContentType_HashTable.Add(".rmi", "audio/mid");
            ContentType_HashTable.Add(".rmp", "application/vnd.rn-rn_music_package");
            ContentType_HashTable.Add(".roff", "application/x-troff");
            ContentType_HashTable.Add(".rpm", "audio/x-pn-realaudio-plugin");
            ContentType_HashTable.Add(".rqy", "text/x-ms-rqy");
            ContentType_HashTable.Add(".rtf", "application/rtf");
            ContentType_HashTable.Add(".rtx", "text/richtext");
            ContentType_HashTable.Add(".ruleset", "application/xml");
            ContentType_HashTable.Add(".s", "text/plain");
            ContentType_HashTable.Add(".safariextz", "application/x-safari-safariextz");
            ContentType_HashTable.Add(".scd", "application/x-msschedule");
            ContentType_HashTable.Add(".scr", "text/plain");
            ContentType_HashTable.Add(".sct", "text/scriptlet");
            ContentType_HashTable.Add(".sd2", "audio/x-sd2");
            ContentType_HashTable.Add(".sdp", "application/sdp");
            ContentType_HashTable.Add(".sea", "application/octet-stream");
            ContentType_HashTable.Add(".searchConnector-ms", "application/windows-search-connector+xml");
            ContentType_HashTable.Add(".setpay", "application/set-payment-initiation");
            ContentType_HashTable.Add(".setreg", "application/set-registration-initiation");
            ContentType_HashTable.Add(".settings", "application/xml");
            ContentType_HashTable.Add(".sgimb", "application/x-sgimb");
            ContentType_HashTable.Add(".sgml", "text/sgml");
            ContentType_HashTable.Add(".sh", "application/x-sh");
            ContentType_HashTable.Add(".shar", "application/x-shar");
            ContentType_HashTable.Add(".shtml", "text/html");
            ContentType_HashTable.Add(".sit", "application/x-stuffit");
            ContentType_HashTable.Add(".sitemap", "application/xml");
            ContentType_HashTable.Add(".skin", "application/xml");
            ContentType_HashTable.Add(".sldm", "application/vnd.ms-powerpoint.slide.macroEnabled.12");
            ContentType_HashTable.Add(".sldx", "application/vnd.openxmlformats-officedocument.presentationml.slide");
            ContentType_HashTable.Add(".slk", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".sln", "text/plain");
            ContentType_HashTable.Add(".slupkg-ms", "application/x-ms-license");
            ContentType_HashTable.Add(".smd", "audio/x-smd");
            ContentType_HashTable.Add(".smi", "application/octet-stream");
            ContentType_HashTable.Add(".smx", "audio/x-smd");
            ContentType_HashTable.Add(".smz", "audio/x-smd");
            ContentType_HashTable.Add(".snd", "audio/basic");
            ContentType_HashTable.Add(".snippet", "application/xml");
            ContentType_HashTable.Add(".snp", "application/octet-stream");
            ContentType_HashTable.Add(".sol", "text/plain");
            ContentType_HashTable.Add(".sor", "text/plain");
            ContentType_HashTable.Add(".spc", "application/x-pkcs7-certificates");
            ContentType_HashTable.Add(".spl", "application/futuresplash");
            ContentType_HashTable.Add(".spx", "audio/ogg");
            ContentType_HashTable.Add(".src", "application/x-wais-source");
            ContentType_HashTable.Add(".srf", "text/plain");
            ContentType_HashTable.Add(".SSISDeploymentManifest", "text/xml");
            ContentType_HashTable.Add(".ssm", "application/streamingmedia");
            ContentType_HashTable.Add(".sst", "application/vnd.ms-pki.certstore");
            ContentType_HashTable.Add(".stl", "application/vnd.ms-pki.stl");
            ContentType_HashTable.Add(".sv4cpio", "application/x-sv4cpio");
            ContentType_HashTable.Add(".sv4crc", "application/x-sv4crc");
            ContentType_HashTable.Add(".svc", "application/xml");
            ContentType_HashTable.Add(".svg", "image/svg+xml");
            ContentType_HashTable.Add(".swf", "application/x-shockwave-flash");
            ContentType_HashTable.Add(".step", "application/step");
            ContentType_HashTable.Add(".stp", "application/step");
            ContentType_HashTable.Add(".t", "application/x-troff");
            ContentType_HashTable.Add(".tar", "application/x-tar");
            ContentType_HashTable.Add(".tcl", "application/x-tcl");
            ContentType_HashTable.Add(".testrunconfig", "application/xml");
            ContentType_HashTable.Add(".testsettings", "application/xml");
            ContentType_HashTable.Add(".tex", "application/x-tex");
            ContentType_HashTable.Add(".texi", "application/x-texinfo");
            ContentType_HashTable.Add(".texinfo", "application/x-texinfo");
            ContentType_HashTable.Add(".tgz", "application/x-compressed");
            ContentType_HashTable.Add(".thmx", "application/vnd.ms-officetheme");
            ContentType_HashTable.Add(".thn", "application/octet-stream");
            ContentType_HashTable.Add(".tif", "image/tiff");
            ContentType_HashTable.Add(".tiff", "image/tiff");
            ContentType_HashTable.Add(".tlh", "text/plain");
            ContentType_HashTable.Add(".tli", "text/plain");
            ContentType_HashTable.Add(".toc", "application/octet-stream");
            ContentType_HashTable.Add(".tr", "application/x-troff");
            ContentType_HashTable.Add(".trm", "application/x-msterminal");
            ContentType_HashTable.Add(".trx", "application/xml");
            ContentType_HashTable.Add(".ts", "video/vnd.dlna.mpeg-tts");
            ContentType_HashTable.Add(".tsv", "text/tab-separated-values");
            ContentType_HashTable.Add(".ttf", "application/font-sfnt");
            ContentType_HashTable.Add(".tts", "video/vnd.dlna.mpeg-tts");
            ContentType_HashTable.Add(".txt", "text/plain");
            ContentType_HashTable.Add(".u32", "application/octet-stream");
            ContentType_HashTable.Add(".uls", "text/iuls");
            ContentType_HashTable.Add(".user", "text/plain");
            ContentType_HashTable.Add(".ustar", "application/x-ustar");
            ContentType_HashTable.Add(".vb", "text/plain");
            ContentType_HashTable.Add(".vbdproj", "text/plain");
            ContentType_HashTable.Add(".vbk", "video/mpeg");
            ContentType_HashTable.Add(".vbproj", "text/plain");
            ContentType_HashTable.Add(".vbs", "text/vbscript");
            ContentType_HashTable.Add(".vcf", "text/x-vcard");
            ContentType_HashTable.Add(".vcproj", "application/xml");
            ContentType_HashTable.Add(".vcs", "text/plain");
            ContentType_HashTable.Add(".vcxproj", "application/xml");
            ContentType_HashTable.Add(".vddproj", "text/plain");
            ContentType_HashTable.Add(".vdp", "text/plain");
            ContentType_HashTable.Add(".vdproj", "text/plain");
            ContentType_HashTable.Add(".vdx", "application/vnd.ms-visio.viewer");
            ContentType_HashTable.Add(".vml", "text/xml");
            ContentType_HashTable.Add(".vscontent", "application/xml");
            ContentType_HashTable.Add(".vsct", "text/xml");
            ContentType_HashTable.Add(".vsd", "application/vnd.visio");
            ContentType_HashTable.Add(".vsi", "application/ms-vsi");
            ContentType_HashTable.Add(".vsix", "application/vsix");
            ContentType_HashTable.Add(".vsixlangpack", "text/xml");
            ContentType_HashTable.Add(".vsixmanifest", "text/xml");
            ContentType_HashTable.Add(".vsmdi", "application/xml");
            ContentType_HashTable.Add(".vspscc", "text/plain");
            ContentType_HashTable.Add(".vss", "application/vnd.visio");
            ContentType_HashTable.Add(".vsscc", "text/plain");
            ContentType_HashTable.Add(".vssettings", "text/xml");
            ContentType_HashTable.Add(".vssscc", "text/plain");
            ContentType_HashTable.Add(".vst", "application/vnd.visio");
            ContentType_HashTable.Add(".vstemplate", "text/xml");
            ContentType_HashTable.Add(".vsto", "application/x-ms-vsto");
            ContentType_HashTable.Add(".vsw", "application/vnd.visio");
            ContentType_HashTable.Add(".vsx", "application/vnd.visio");
            ContentType_HashTable.Add(".vtx", "application/vnd.visio");
            ContentType_HashTable.Add(".wav", "audio/wav");
            ContentType_HashTable.Add(".wave", "audio/wav");
            ContentType_HashTable.Add(".wax", "audio/x-ms-wax");
            ContentType_HashTable.Add(".wbk", "application/msword");
            ContentType_HashTable.Add(".wbmp", "image/vnd.wap.wbmp");
            ContentType_HashTable.Add(".wcm", "application/vnd.ms-works");
            ContentType_HashTable.Add(".wdb", "application/vnd.ms-works");
            ContentType_HashTable.Add(".wdp", "image/vnd.ms-photo");
            ContentType_HashTable.Add(".webarchive", "application/x-safari-webarchive");
            ContentType_HashTable.Add(".webm", "video/webm");
            ContentType_HashTable.Add(".webp", "image/webp");
            ContentType_HashTable.Add(".webtest", "application/xml");
            ContentType_HashTable.Add(".wiq", "application/xml");
            ContentType_HashTable.Add(".wiz", "application/msword");
            ContentType_HashTable.Add(".wks", "application/vnd.ms-works");
            ContentType_HashTable.Add(".WLMP", "application/wlmoviemaker");
            ContentType_HashTable.Add(".wlpginstall", "application/x-wlpg-detect");
            ContentType_HashTable.Add(".wlpginstall3", "application/x-wlpg3-detect");
            ContentType_HashTable.Add(".wm", "video/x-ms-wm");
            ContentType_HashTable.Add(".wma", "audio/x-ms-wma");
            ContentType_HashTable.Add(".wmd", "application/x-ms-wmd");
            ContentType_HashTable.Add(".wmf", "application/x-msmetafile");
            ContentType_HashTable.Add(".wml", "text/vnd.wap.wml");
            ContentType_HashTable.Add(".wmlc", "application/vnd.wap.wmlc");
            ContentType_HashTable.Add(".wmls", "text/vnd.wap.wmlscript");
            ContentType_HashTable.Add(".wmlsc", "application/vnd.wap.wmlscriptc");
            ContentType_HashTable.Add(".wmp", "video/x-ms-wmp");
            ContentType_HashTable.Add(".wmv", "video/x-ms-wmv");
            ContentType_HashTable.Add(".wmx", "video/x-ms-wmx");
            ContentType_HashTable.Add(".wmz", "application/x-ms-wmz");
            ContentType_HashTable.Add(".woff", "application/font-woff");
            ContentType_HashTable.Add(".wpl", "application/vnd.ms-wpl");
            ContentType_HashTable.Add(".wps", "application/vnd.ms-works");
            ContentType_HashTable.Add(".wri", "application/x-mswrite");
            ContentType_HashTable.Add(".wrl", "x-world/x-vrml");
            ContentType_HashTable.Add(".wrz", "x-world/x-vrml");
            ContentType_HashTable.Add(".wsc", "text/scriptlet");
            ContentType_HashTable.Add(".wsdl", "text/xml");
            ContentType_HashTable.Add(".wvx", "video/x-ms-wvx");
            ContentType_HashTable.Add(".x", "application/directx");
            ContentType_HashTable.Add(".xaf", "x-world/x-vrml");
            ContentType_HashTable.Add(".xaml", "application/xaml+xml");
            ContentType_HashTable.Add(".xap", "application/x-silverlight-app");
            ContentType_HashTable.Add(".xbap", "application/x-ms-xbap");
            ContentType_HashTable.Add(".xbm", "image/x-xbitmap");
            ContentType_HashTable.Add(".xdr", "text/plain");
            ContentType_HashTable.Add(".xht", "application/xhtml+xml");
            ContentType_HashTable.Add(".xhtml", "application/xhtml+xml");
            ContentType_HashTable.Add(".xla", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xlam", "application/vnd.ms-excel.addin.macroEnabled.12");
            ContentType_HashTable.Add(".xlc", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xld", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xlk", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xll", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xlm", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xls", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xlsb", "application/vnd.ms-excel.sheet.binary.macroEnabled.12");
            ContentType_HashTable.Add(".xlsm", "application/vnd.ms-excel.sheet.macroEnabled.12");
            ContentType_HashTable.Add(".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            ContentType_HashTable.Add(".xlt", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xltm", "application/vnd.ms-excel.template.macroEnabled.12");
            ContentType_HashTable.Add(".xltx", "application/vnd.openxmlformats-officedocument.spreadsheetml.template");
            ContentType_HashTable.Add(".xlw", "application/vnd.ms-excel");
            ContentType_HashTable.Add(".xml", "text/xml");
            ContentType_HashTable.Add(".xmta", "application/xml");
            ContentType_HashTable.Add(".xof", "x-world/x-vrml");
            ContentType_HashTable.Add(".XOML", "text/plain");
            ContentType_HashTable.Add(".xpm", "image/x-xpixmap");
            ContentType_HashTable.Add(".xps", "application/vnd.ms-xpsdocument");
            ContentType_HashTable.Add(".xrm-ms", "text/xml");
            ContentType_HashTable.Add(".xsc", "application/xml");
            ContentType_HashTable.Add(".xsd", "text/xml");
            ContentType_HashTable.Add(".xsf", "text/xml");
            ContentType_HashTable.Add(".xsl", "text/xml");
            ContentType_HashTable.Add(".xslt", "text/xml");
            ContentType_HashTable.Add(".xsn", "application/octet-stream");
            ContentType_HashTable.Add(".xss", "application/xml");
            ContentType_HashTable.Add(".xspf", "application/xspf+xml");
            ContentType_HashTable.Add(".xtp", "application/octet-stream");
            ContentType_HashTable.Add(".xwd", "image/x-xwindowdump");
            ContentType_HashTable.Add(".z", "application/x-compress");
            ContentType_HashTable.Add(".zip", "application/zip");
        }




        /// <summary>
        /// One button serves as both Exit and Cancel. The worker sets its text to "Cancel" while a
        /// run is active and back to "Exit" when the run ends.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (button3.Text == "Cancel")
            {
                // Only raises the flag. The worker stops at its next check, after the message it
                // is currently writing, and then closes the form itself.
                cancel_process = true;
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Opens the PST at Path for writing, or creates a Unicode PST there, and stores it in pst.
        /// When the store name is not empty it also renames the store and adds the standard
        /// folders.
        /// </summary>
        private void CreatePST(string Path, string PSTStoreName)
        {
            // Both branches replace the PSTStoreName argument with storename, so the display name
            // is always the one getPSTPath computed last. For that reason getPSTPath must run
            // before this method.
            if (pMode.Checked == true)
            {
                PSTStoreName = storename;
            }
            else
            {
                PSTStoreName = storename;
            }

            // When no file exists at Path, a new Unicode-format PST is created there.
            if (System.IO.File.Exists(Path) == false)
            {
                pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                try
                {
                    // When a file already exists it is opened. If opening throws, the file is
                    // deleted and created anew, so whatever it held is lost.
                    pst = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
                }
                catch
                {
                    System.IO.File.Delete(Path);
                    pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, FileFormatVersion.Unicode);
                }
            }

            // An empty name skips both the rename and the folder creation. The seven folder
            // creations share one try block, so if one of them throws, the ones after it are
            // skipped without notice.
            if (PSTStoreName != "")
            {
                pst.Store.ChangeDisplayName(PSTStoreName);

                try
                {
                    pst.CreatePredefinedFolder("Calendar", StandardIpmFolder.Calendar);
                    pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    pst.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                    pst.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    pst.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                    pst.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                    pst.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                }
                catch { }
            }
        }

        /// <summary>
        /// Disposes pst to release the PST file and swallows any error. The field still refers to
        /// the disposed store afterwards, so CreatePST must run before pst is used again.
        /// </summary>
        private void ReleaseStore()
        {
            try
            {
                pst.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Counts the checked leaf nodes in the collection and at every level below it. A node that
        /// has children is never counted itself, whatever its check state; only its subtree counts.
        /// Example: a checked parent P with leaves A (checked) and B (unchecked), plus a checked
        /// top-level leaf L, gives 2.
        /// </summary>
        private int TreeviewCountCheckedNodes(TreeNodeCollection treeNodeCollection)
        {
            int count = 0;
            // A null collection counts as 0.
            if (treeNodeCollection != null)
                foreach (TreeNode childNode in treeNodeCollection)
                {
                    if (childNode.Nodes.Count == 0 && childNode.Checked == true)
                        count += 1;
                    else if (childNode.Nodes.Count > 0)
                        count += TreeviewCountCheckedNodes(childNode.Nodes); // We call the function again for the subtree so it can add the number of checked nodes in that subtree to our final output.
                }
            return count;
        }


        /// <summary>
        /// Walks pst from its root along FolderPath. Each named subfolder is opened if it exists
        /// and created, with the one-argument AddSubFolder, if it does not. The last folder reached
        /// becomes currentFolder for later AddMessage calls, and its full path is returned.
        /// </summary>
        private string initFolder(string FolderPath)
        {
            try
            {
                // The C# literal is two backslash characters. Each such pair is removed rather
                // than collapsed, so the names on both sides join: "A", a pair, then "B" becomes
                // "AB". The loop repeats until no pair is left.
                while (FolderPath.Contains("\\\\"))
                {
                    FolderPath = FolderPath.Replace("\\\\", "");
                }

                // The path is split only on backslashes, as DirectorySeparatorChar is on Windows,
                // and forward slashes stay part of the folder names.
                string[] FolderPathList = FolderPath.Split('\\');
                Aspose.Email.Storage.Pst.FolderInfo currFolder;
                // Every call starts at the root, so FolderPath is always read as relative to the
                // root.
                currFolder = pst.RootFolder;
                foreach (string _strTxt in FolderPathList)
                {
                    if (pst != null)
                    {
                        // A failure on one segment is swallowed, and the next segment is looked up
                        // in the folder reached so far.
                        try
                        {
                            System.Collections.Generic.IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> _Folders = currFolder.EnumerateFolders();
                            bool folderFound = false;
                            // Display names are compared with ordinal, case-sensitive equality.
                            // The loop does not stop at the first match, so when two subfolders
                            // share a name, the last one enumerated is used.
                            foreach (var ofolder in _Folders)
                            {
                                if (ofolder.DisplayName == _strTxt)
                                {
                                    folderFound = true;
                                    currFolder = ofolder;
                                }
                            }
                            // A segment with no matching subfolder is created under the current
                            // folder, and the walk continues inside the new folder.
                            if (folderFound == false)
                                currFolder = currFolder.AddSubFolder(_strTxt);
                        }
                        catch { }
                    }
                }
                // currentFolder changes only when the whole walk finishes. If pst is null, reading
                // RootFolder throws before this point and the previous value stays.
                currentFolder = currFolder;
            }
            catch { }
            // This call sits outside the try, so if currentFolder is still null it throws to the
            // caller. The PST worker loop catches that for the folder it is exporting.
            return currentFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Creates every missing folder along folderPath under pst's root and gives each new folder
        /// a container class (IPF.*). The class comes from FolderType, or, when FolderType is
        /// empty, from the name of the first folder created. Existing folders are reused and keep
        /// their class. currentFolder is not changed; the worker calls initFolder afterwards to
        /// select the folder.
        /// </summary>
        private string AddFolder(string folderPath, string FolderType)
        {
            // Removes doubled backslashes exactly as initFolder does, so both methods split a
            // given path into the same segments.
            while (folderPath.Contains("\\\\"))
            {
                folderPath = folderPath.Replace("\\\\", "");
            }

            string[] folderPathSplit = folderPath.Split('\\');

            // FolderType is normalised by tests run in this order: calendar/appointment, then
            // journal/activity, then task, then notes (exactly "Notes" or "note", or containing
            // "stickynote"), then contact. The first test that passes wins, so "ContactTasks" maps
            // to IPF.Task. Any other non-empty value goes to AddSubFolder unchanged.
            if (FolderType == "Appointment" || FolderType == "Calendar" || FolderType.ToLower().Contains("calendar") || FolderType.ToLower().Contains("appointment"))
            {
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "Activity" || FolderType == "journal" || FolderType.ToLower().Contains("journal") || FolderType.ToLower().Contains("activity"))
            {
                FolderType = "IPF.Activity";
            }
            else if (FolderType == "Task" || FolderType == "task" || FolderType.ToLower().Contains("task"))
            {
                FolderType = "IPF.Task";
            }
            else if (FolderType == "Notes" || FolderType == "note" || FolderType.ToLower().Contains("stickynote"))
            {
                FolderType = "IPF.StickyNote";
            }
            else if (FolderType == "Contact" || FolderType == "contact" || FolderType.ToLower().Contains("contact"))
            {
                FolderType = "IPF.Contact";
            }
            Aspose.Email.Storage.Pst.FolderInfo currFolder;
            // As in initFolder, the walk starts at the root and never removes or renames an
            // existing folder.
            currFolder = pst.RootFolder;
            foreach (string _strTxt in folderPathSplit)
            {
                if (pst != null)
                {
                    try
                    {
                        System.Collections.Generic.IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> _Folders = currFolder.EnumerateFolders();
                        bool folderFound = false;
                        foreach (var ofolder in _Folders)
                        {

                            // Matching is exact and case-sensitive, so "inbox" does not match an
                            // existing "Inbox" and is handled as a missing folder.
                            if (ofolder.DisplayName == _strTxt)
                            {
                                folderFound = true;
                                currFolder = ofolder;
                            }
                        }
                        if (folderFound == false)
                        {


                            // The class chosen here is written back into FolderType, so every
                            // later missing segment in the same call reuses it. Example: with
                            // FolderType empty and both folders missing, "Calendar\Work" creates
                            // Calendar as IPF.Appointment and Work as IPF.Appointment too. A
                            // "Top-of-Information" segment always gets IPF.Note, and that class
                            // then carries over as well.
                            if (_strTxt == "Top-of-Information")
                            {
                                FolderType = "IPF.Note";
                            }
                            else if (FolderType == "")
                            {
                                if (_strTxt == "Inbox")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (_strTxt == "Contacts")
                                {
                                    FolderType = "IPF.Contact";
                                }
                                else if (_strTxt == "Calendar")
                                {
                                    FolderType = "IPF.Appointment";
                                }
                                else if (_strTxt == "Journal")
                                {
                                    FolderType = "IPF.Activity";
                                }
                                else if (_strTxt == "Notes")
                                {
                                    FolderType = "IPF.StickyNote";
                                }
                                else if (_strTxt == "Tasks")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else
                                {
                                    FolderType = "IPF.Note";
                                }
                            }
                            // The new folder gets the chosen class, and the walk continues inside
                            // it.
                            currFolder = currFolder.AddSubFolder(_strTxt, FolderType);
                        }
                    }
                    catch { }
                }
            }

            // Returns the root's full path whatever was created, not the path of the last folder.
            return pst.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Lets the user pick a folder, then sets destinationPath to a new subfolder of it. The
        /// subfolder name is a fixed prefix plus the current time, so each Browse that reaches this
        /// point gets its own output folder. Cancelling the dialog leaves destinationPath
        /// unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FD = new FolderBrowserDialog();
            if (FD.ShowDialog() == DialogResult.OK)
            {
                destinationPath = FD.SelectedPath;
                textBox1.Text = destinationPath;
                if (destinationPath != "")
                {
                    // This local variable hides the tempPath property, which stays unchanged. The
                    // time text follows the current culture's format. Colons, commas and
                    // backslashes are removed, slashes and dots become hyphens, and spaces are
                    // kept.
                    string tempPath = System.DateTime.Now.ToString();
                    tempPath = tempPath.Replace(":", "");
                    tempPath = tempPath.Replace(",", "");
                    tempPath = tempPath.Replace("\\", "");
                    tempPath = tempPath.Replace("/", "-");
                    tempPath = tempPath.Replace(".", "-");
                    // PathCombine splits its second argument on backslashes. None are left, so the
                    // prefix and the time form a single folder name under the selected path.
                    destinationPath = PathCombine(destinationPath, "sylanix-" + tempPath);
                    if (!System.IO.Directory.Exists(destinationPath))
                        System.IO.Directory.CreateDirectory(destinationPath);
                    // The text box now shows the created subfolder instead of the folder picked in
                    // the dialog.
                    textBox1.Text = destinationPath;
                }
            }
        }

        /// <summary>
        /// Sources to export, set by the caller. The worker reads Count from it, so it must not be
        /// null when a run starts.
        /// </summary>
        public System.Collections.Generic.List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Starts a run on a new BackgroundWorker. Only DoWork is attached, so the worker
        /// re-enables the controls itself before it ends. The per-folder progress list is cleared
        /// before the start.
        /// </summary>
        private void SaveMailboxBtn_Click(object sender, EventArgs e)
        {
            if (destinationPath == "")
            {
                MessageBox.Show("Please select destination path where you want to save mailbox", pd_title);
                return;
            }
            if (SaveMailboxBtn.Text == "Convert Now")
            {
                // Any value other than exactly "Full" shows the notice, and the run still starts.
                if (SoftwareAs != "Full")
                {
                    MessageBox.Show("This is trail version of software, trail version export the only 30 emails from each folders", pd_title);
                }
                fastObjectListView1.ClearObjects();
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += bw_DoWorkSaveMailbox;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Writes an EML file at emlpath using LumiSoft's Mime. The message holds recipients parsed
        /// from comma-separated address strings, an optional date and subject, one Base64 part per
        /// attachment path and a body part. Errors in each stage are swallowed, and emlpath is
        /// returned whether or not a file was written.
        /// </summary>
        private string createeml(
            string emlpath,
            string mimeheader,
            string bodypath,
            string bodytype,
            string attchments,
            string emlfrom,
            string emlto,
            string emlcc,
            string emlbcc,
            string emldate,
            string subject

            )
        {
            string Attachfilename = "";
            try
            {
                // The main entity is the top-level part. Its ChildEntities receive the attachments
                // first and the body part last.
                Mime aspmime = new Mime();
                MimeEntity eml = aspmime.MainEntity;
                // To always gets a list, which may stay empty. From, Cc and Bcc are set only when
                // their input is not empty.
                eml.To = new AddressList();
                emlto.Trim();

                if (emlto != "")
                {
                    try
                    {
                        // Each comma-separated entry is split on "<". Without "<", the whole entry
                        // is the address. Otherwise the text before "<" is the display name, and
                        // the text after it, with ">" turned into a space, is the address.
                        // Example: "Name <addr>" gives name "Name " and address "addr ", both
                        // keeping a trailing space. A comma inside a display name splits that
                        // entry in two.
                        foreach (string _emladd in System.Text.RegularExpressions.Regex.Split(emlto, ","))
                        {
                            if (_emladd != "")
                            {
                                string[] emladd = System.Text.RegularExpressions.Regex.Split(_emladd, "<");
                                int aradd = 0;
                                string cmpname = "";
                                // These locals hide the storename field, so parsing addresses
                                // leaves the PST store name untouched.
                                string storename = "";
                                aradd = emladd.Length;
                                if (aradd == 1)
                                {
                                    eml.To.Add(new MailboxAddress(_emladd));
                                }
                                else
                                {
                                    if (aradd > 1)
                                    {
                                        cmpname = emladd[0];
                                        storename = emladd[1];
                                        storename = storename.Replace(">", " ");
                                    }
                                    // When the name part and the address part are the same string,
                                    // only that string is passed, with no separate display name.
                                    if (cmpname == storename)
                                    {
                                        eml.To.Add(new MailboxAddress(cmpname));
                                    }
                                    else
                                    {
                                        eml.To.Add(new MailboxAddress(cmpname, storename));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }


                // From, Cc and Bcc repeat the To parsing for their own lists. Each list has its
                // own try block, so an exception in one list drops only the rest of that list.
                if (emlfrom != "")
                {
                    try
                    {
                        eml.From = new AddressList();
                        emlfrom.Trim();
                        foreach (string _emladd in System.Text.RegularExpressions.Regex.Split(emlfrom, ","))
                        {
                            if (_emladd != "")
                            {
                                string[] emladd = System.Text.RegularExpressions.Regex.Split(_emladd, "<");
                                int aradd = 0;
                                aradd = emladd.Length;
                                if (aradd == 1)
                                {
                                    eml.From.Add(new MailboxAddress(_emladd));
                                }
                                else
                                {
                                    string cmpname = "";
                                    string storename = "";
                                    if (aradd > 1)
                                    {

                                        cmpname = emladd[0];
                                        storename = emladd[1];
                                        storename = storename.Replace(">", " ");
                                    }
                                    if (cmpname == storename)
                                    {
                                        eml.From.Add(new MailboxAddress(cmpname));
                                    }
                                    else
                                    {
                                        eml.From.Add(new MailboxAddress(cmpname, storename));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                if (emlcc != "")
                {
                    try
                    {
                        eml.Cc = new AddressList();
                        emlcc.Trim();
                        foreach (string _emladd in System.Text.RegularExpressions.Regex.Split(emlcc, ","))
                        {
                            if (_emladd != "")
                            {
                                string[] emladd = System.Text.RegularExpressions.Regex.Split(_emladd, "<");
                                int aradd = 0;
                                aradd = emladd.Length;
                                if (aradd == 1)
                                {
                                    eml.Cc.Add(new MailboxAddress(_emladd));
                                }
                                else
                                {
                                    string cmpname = "";
                                    string storename = "";
                                    if (aradd > 1)
                                    {

                                        cmpname = emladd[0];
                                        storename = emladd[1];
                                        storename = storename.Replace(">", " ");
                                    }
                                    if (cmpname == storename)
                                    {
                                        eml.Cc.Add(new MailboxAddress(cmpname));
                                    }
                                    else
                                    {
                                        eml.Cc.Add(new MailboxAddress(cmpname, storename));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                if (emlbcc != "")
                {
                    try
                    {
                        eml.Bcc = new AddressList();
                        emlbcc.Trim();
                        foreach (string _emladd in System.Text.RegularExpressions.Regex.Split(emlbcc, ","))
                        {
                            if (_emladd != "")
                            {
                                string[] emladd = System.Text.RegularExpressions.Regex.Split(_emladd, "<");
                                int aradd = 0;
                                aradd = emladd.Length;
                                if (aradd == 1)
                                {
                                    eml.Bcc.Add(new MailboxAddress(_emladd));
                                }
                                else
                                {
                                    string cmpname = "";
                                    string storename = "";
                                    if (aradd > 1)
                                    {

                                        cmpname = emladd[0];
                                        storename = emladd[1];
                                        storename = storename.Replace(">", " ");
                                    }
                                    if (cmpname == storename)
                                    {
                                        eml.Bcc.Add(new MailboxAddress(cmpname));
                                    }
                                    else
                                    {
                                        eml.Bcc.Add(new MailboxAddress(cmpname, storename));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }


                // DateTime.Parse uses the current culture. Text it cannot read leaves the Date
                // header unset.
                if (emldate != null && emldate != "")
                {
                    try { eml.Date = DateTime.Parse(emldate); }
                    catch { }
                }

                if (subject != null)
                    eml.Subject = subject;

                try
                {


                    // The message is made multipart/mixed even when it has no attachments, so the
                    // body always travels as a child part.
                    eml.ContentType = MediaType_enum.Multipart_mixed;
                    if (attchments != "")
                    {
                        // Attachment paths are separated by semicolons, and empty entries are
                        // skipped. DataFromFile reads each file from disk. They all share one try
                        // block, so if one file fails, every path after it is skipped too.
                        foreach (string _attach in System.Text.RegularExpressions.Regex.Split(attchments, ";"))
                        {
                            if (_attach != "")
                            {
                                Attachfilename = System.IO.Path.GetFileName(_attach);

                                MimeEntity attach = eml.ChildEntities.Add();
                                attach.ContentType = MediaType_enum.Application_octet_stream;
                                attach.ContentDisposition = ContentDisposition_enum.Attachment;
                                attach.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                // Only the file name, without its folder, is kept as the
                                // attachment's name.
                                attach.ContentDisposition_FileName = Attachfilename;
                                attach.DataFromFile(_attach);
                            }
                        }
                    }


                }
                catch { }

                try
                {
                    // The body part is added before its type is checked. For a bodytype other than
                    // "txt" or "html", an empty part with no content type is still appended.
                    MimeEntity arbody = eml.ChildEntities.Add();
                    if (bodytype == "txt")
                    {
                        arbody.ContentType = MediaType_enum.Text_plain;
                        arbody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        arbody.ContentDisposition = ContentDisposition_enum.Inline;
                        // bodypath is used as the body text itself; it is not read as a file.
                        arbody.DataText = bodypath;
                    }
                    else if (bodytype == "html")
                    {
                        arbody.ContentType = MediaType_enum.Text_html;
                        arbody.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        arbody.ContentDisposition = ContentDisposition_enum.Inline;
                        arbody.DataText = bodypath;
                    }
                }
                catch { }

                // Writes the whole MIME tree to emlpath. A failure here is swallowed, and the path
                // is still returned.
                aspmime.ToFile(emlpath);
            }
            catch { }

            return emlpath;
        }

        /// <summary>
        /// Removes double and single quotes from names and addresses before they go into MAPI
        /// fields. A null string throws NullReferenceException, which the try blocks in
        /// GetMessageHeader absorb.
        /// </summary>
        private string removeChar(string str)
        {
            str = str.Replace("\"", "");
            str = str.Replace("'", "");
            return str;

        }

        /// <summary>
        /// Copies addresses, subject and dates from a parsed MIME message into msg. It visits every
        /// entity in tempmime.MimeEntities, not just the main one, so headers of nested parts count
        /// too. The last From seen sets the sender, the last non-null Subject wins, and To, Cc and
        /// Bcc entries from all parts are added as recipients.
        /// </summary>
        private void GetMessageHeader(Mime tempmime, MapiMessage msg)
        {
            MimeEntity[] mimeEntityList = tempmime.MimeEntities;
            if (mimeEntityList != null)
            {
                int arrayLength = mimeEntityList.Length;
                for (int i = 0; i < arrayLength; i++)
                {


                    if (mimeEntityList[i].From != null)
                    {
                        try
                        {
                            // Each From address overwrites all five sender fields, so when there
                            // are several From addresses the last one is kept.
                            AddressList fromAddress = mimeEntityList[i].From;
                            for (int fcount = 0; fcount < fromAddress.Count; fcount++)
                            {
                                if (fromAddress[fcount] != null)
                                {
                                    try
                                    {
                                        // The cast throws for an entry that is not a
                                        // MailboxAddress. The inner catch skips that entry alone.
                                        var fromadd = (MailboxAddress)fromAddress[fcount];
                                        if (fromadd != null)
                                        {
                                            msg.SenderName = removeChar(fromadd.DisplayName);
                                            msg.SenderEmailAddress = removeChar(fromadd.EmailAddress);
                                            msg.SenderSmtpAddress = removeChar(fromadd.EmailAddress);
                                            msg.SentRepresentingName = removeChar(fromadd.DisplayName);
                                            msg.SentRepresentingEmailAddress = removeChar(fromadd.EmailAddress);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }

                    if (mimeEntityList[i].Cc != null)
                    {
                        try
                        {
                            AddressList cctAddress = mimeEntityList[i].Cc;
                            for (int fcount = 0; fcount < cctAddress.Count; fcount++)
                            {
                                if (cctAddress[fcount] != null)
                                {
                                    try
                                    {
                                        var ccmadd = (MailboxAddress)cctAddress[fcount];
                                        if (ccmadd != null)
                                        {
                                            // Cc recipients pass both address and display name
                                            // through removeChar. An entry with a null display
                                            // name throws there and is skipped.
                                            msg.Recipients.Add(removeChar(ccmadd.EmailAddress), removeChar(ccmadd.DisplayName), MapiRecipientType.MAPI_CC);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception) { }

                    }
                    if (mimeEntityList[i].Bcc != null)
                    {
                        try
                        {
                            AddressList bccAddress = mimeEntityList[i].Bcc;
                            for (int fcount = 0; fcount < bccAddress.Count; fcount++)
                            {
                                if (bccAddress[fcount] != null)
                                {
                                    try
                                    {
                                        var bccadd = (MailboxAddress)bccAddress[fcount];
                                        if (bccadd != null)
                                        {
                                            msg.Recipients.Add(removeChar(bccadd.EmailAddress), removeChar(bccadd.DisplayName), MapiRecipientType.MAPI_BCC);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    if (mimeEntityList[i].To != null)
                    {
                        try
                        {
                            AddressList toAddress = mimeEntityList[i].To;
                            for (int fcount = 0; fcount < toAddress.Count; fcount++)
                            {
                                if (toAddress[fcount] != null)
                                {
                                    try
                                    {
                                        var toadd = (MailboxAddress)toAddress[fcount];
                                        if (toadd != null)
                                        {
                                            // For To recipients only the display name goes through
                                            // removeChar; the address is added as it stands,
                                            // unlike Cc and Bcc.
                                            msg.Recipients.Add(toadd.EmailAddress, removeChar(toadd.DisplayName), MapiRecipientType.MAPI_TO);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    // A later entity with a subject replaces an earlier one's, so a nested part's
                    // subject can win over the main subject.
                    if (mimeEntityList[i].Subject != null)
                    {
                        msg.Subject = mimeEntityList[i].Subject;
                    }
                }


                // Both times come from the main entity's Date, so delivery time and submit time
                // are equal. They are set only when the entity list was not null.
                msg.DeliveryTime = tempmime.MainEntity.Date; // Message received time
                msg.ClientSubmitTime = tempmime.MainEntity.Date; // Message Sent time
            }
        }

        /// <summary>
        /// Decodes the bytes as text using StreamReader's defaults: UTF-8, unless a byte-order mark
        /// names another encoding.
        /// </summary>
        private static string BytesToStringConverted(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Parses the EML at emlPath, converts it to a MapiMessage marked as read, and adds it to
        /// currentFolder. It does nothing when currentFolder is null, that is, before initFolder
        /// has run.
        /// </summary>
        private void AddMail(string emlPath)
        {
            if (currentFolder != null)
            {
                Mime msg = Mime.Parse(emlPath);
                MimeEntity[] mimeEntity = msg.MimeEntities;
                MapiMessage outMsg = new MapiMessage();
                if (mimeEntity != null)
                {
                    try
                    {
                        GetMessageHeader(msg, outMsg);
                        // MfRead is set only if GetMessageHeader did not throw, because both calls
                        // share one try block.
                        outMsg.SetMessageFlags(MapiMessageFlags.MfRead);
                    }
                    catch
                    {

                    }
                    var atcCount = msg.Attachments.Length;
                    for (int i = 0; i < atcCount; i++)
                    {
                        // Parts without a Content-Disposition file name are not copied as
                        // attachments.
                        if (msg.Attachments[i].ContentDisposition_FileName != null)
                        {
                            try
                            {
                                // Data, the decoded content, is tried first. If that throws,
                                // DataEncoded is stored instead, and if that also fails the
                                // attachment is dropped.
                                outMsg.Attachments.Add(msg.Attachments[i].ContentDisposition_FileName, msg.Attachments[i].Data);
                            }
                            catch
                            {
                                try
                                {
                                    outMsg.Attachments.Add(msg.Attachments[i].ContentDisposition_FileName, msg.Attachments[i].DataEncoded);
                                }
                                catch { }
                            }
                        }
                    }

                    try
                    {
                        // The body is HTML when the message has an HTML part. Otherwise it is the
                        // plain text, stored as RTF when it contains the {\rtf1 marker. Failing
                        // both, it comes from the data of the MIME parts.
                        if (msg.BodyHtml != null)
                        {
                            outMsg.SetBodyContent(msg.BodyHtml, BodyContentType.Html);
                        }
                        else if (msg.BodyText != null)
                        {
                            if (msg.BodyText.Contains(@"{\rtf1"))
                            {
                                outMsg.SetBodyContent(msg.BodyText, BodyContentType.Rtf);
                            }
                            else
                            {
                                outMsg.SetBodyContent(msg.BodyText, BodyContentType.PlainText);
                            }
                        }
                        else
                        {
                            int c = msg.MimeEntities.Length;
                            if (c > 0)
                            {
                                // Each part with data replaces the body set by the part before it,
                                // so the last such part becomes the RTF body.
                                for (int ib = 0; ib < c; ib++)
                                {
                                    MimeEntity mE = msg.MimeEntities[ib];
                                    if (mE.Data != null)
                                    {
                                        byte[] data = mE.Data;
                                        outMsg.SetBodyContent(BytesToStringConverted(data), BodyContentType.Rtf);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                // This sits outside the entity-list check, so a message is added even when its
                // entity list was null, with empty content.
                currentFolder.AddMessage(outMsg);
            }
        }

        /// <summary>
        /// Creates each level of a backslash-separated path in turn. Example: C:\a\b checks, and
        /// creates if needed, C:\, then C:\a\, then C:\a\b\. Forward slashes are not treated as
        /// separators.
        /// </summary>
        private void CreateDirectoryRecursively(string path)
        {
            string[] pathElements = path.Split('\\');

            string currentPath = "";
            for (int i = 0; i < pathElements.Length; i++)
            {
                currentPath += pathElements[i] + "\\";

                if (!Directory.Exists(currentPath))
                    Directory.CreateDirectory(currentPath);
            }
        }

        /// <summary>
        /// Works out the next PST file path under destinationPath. It stores the store name in
        /// storename and the path in pstpath, which CreatePST and the split check then read.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            // With splitting on, ".ost" and ".OST" are removed from the store name and a running
            // number is appended. Example: DestinationStoreName "mail" with pstindex 0 gives
            // storename "mail(0)" and <destination>\mail(0).pst, and the next call gives mail(1).
            // Without splitting the name is used as it is, so repeated calls return the same path.
            if (pMode.Checked == true)
            {
                storename = DestinationStoreName;
                if (DestinationStoreName.Contains(".ost"))
                {
                    storename = storename.Replace(".ost", "");
                }
                if (DestinationStoreName.Contains(".OST"))
                {
                    storename = storename.Replace(".OST", "");
                }
                storename = storename + "(" + pstindex.ToString() + ")";
                pstindex++;
            }
            else
            {
                storename = DestinationStoreName;
            }

            string returnpstpath = destinationPath + "\\" + storename + ".pst";
            // If that file already exists, the current time is appended to the name with colons,
            // backslashes, slashes and question marks removed. The exact text follows the
            // culture's date format.
            if (System.IO.File.Exists(returnpstpath))
            {

                string tempPath = System.DateTime.Now.ToString();
                tempPath = tempPath.Replace(":", "");
                tempPath = tempPath.Replace("\\", "");
                tempPath = tempPath.Replace("/", "");
                tempPath = tempPath.Replace("?", "");
                returnpstpath = destinationPath + "\\" + storename + tempPath + ".pst";

            }
            pstpath = returnpstpath;
            return returnpstpath;
        }


        /// <summary>
        /// Appends every descendant of Node to Nodes depth-first, each parent before its children.
        /// Node itself is not added.
        /// </summary>
        public void BuildTreeNodeList(System.Collections.Generic.List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode node2 in Node.Nodes)
            {
                Nodes.Add(node2);
                BuildTreeNodeList(Nodes, node2);
            }
        }

        /// <summary>
        /// Returns the checked state of the first node in ListTreeNode whose FullPath equals
        /// fullpath, or false when none matches. FullPath joins node texts with the tree's
        /// PathSeparator, so the argument has to be built the same way; the worker passes the
        /// node's own FullPath.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool rest = false;
            foreach (System.Windows.Forms.TreeNode nd in ListTreeNode)
            {
                if (nd.FullPath == fullpath)
                {
                    if (nd.Checked == true)
                    {
                        rest = true;
                        break;
                    }
                    else
                    {
                        rest = false;
                        break;
                    }

                }
            }
            return rest;
        }

        /// <summary>
        /// Returns the file's length in bytes, or 0 when the file is missing or cannot be read. A
        /// PST that has not been written yet therefore never triggers a split.
        /// </summary>
        private long GetFileSize(string filePath)
        {
            long fileSize = 0;
            try
            {
                FileInfo info = new System.IO.FileInfo(filePath);
                fileSize = info.Length;
            }
            catch { }
            return fileSize;
        }

        /// <summary>
        /// Appends each backslash-separated piece of append to sourcePath with Path.Combine,
        /// skipping empty pieces. Leading, trailing and doubled backslashes in append therefore
        /// vanish. Example: sourcePath "out" with append "\Inbox\\Sub" gives out\Inbox\Sub. A piece
        /// that is itself rooted, such as a drive, restarts the path, as Path.Combine does.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                string[] paths = append.Split('\\');
                foreach (string path in paths)
                {
                    if (!string.IsNullOrEmpty(path))
                    {
                        sourcePath = Path.Combine(sourcePath, path);
                    }
                }
            }
            return sourcePath;
        }

        /// <summary>
        /// Deletes the files in folderPath, then, when recursive is true, each subfolder the same
        /// way, then the folder itself. Failures on single files or folders are ignored. True
        /// therefore means only that the folder existed when the call began; false means it did not
        /// exist or an unexpected error occurred.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                    return false;
                try
                {
                    foreach (string eraseFile in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(eraseFile);
                        }
                        catch { }
                    }
                }
                catch { }
                if (recursive)
                {
                    try
                    {
                        foreach (string eraseSubFolder in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(eraseSubFolder, recursive);
                            }
                            catch { }

                        }
                    }
                    catch { }
                }
                try
                {
                    // Directory.Delete without the recursive flag fails on a folder that still
                    // holds anything, for example a file whose delete failed. That failure is
                    // swallowed.
                    Directory.Delete(folderPath);
                }
                catch { }

            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the last non-empty piece after splitting on both \ and /, or null when the path
        /// is empty or holds only separators. Example: "Mail/Inbox\Sub" gives "Sub".
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }

        /// <summary>
        /// Copy of the CN-to-SMTP check box, taken on the UI thread when a run starts. Every
        /// NotesMailItems of the run gets this value.
        /// </summary>
        bool translate_cn_smtp = false;

        /// <summary>
        /// Runs the export on the BackgroundWorker thread. It locks the input panels, then for each
        /// source picks the split size, walks FolderList and writes each checked folder in the
        /// format named by export_mode. Each folder shows as a savingLogProgress row, and each
        /// message is reported on the status label. At the end it unlocks the controls, opens
        /// destinationPath, and closes the form if the run was cancelled.
        /// </summary>
        private void bw_DoWorkSaveMailbox(object sender, DoWorkEventArgs e)
        {
            // On the worker thread InvokeRequired is true, so UI work goes through Invoke, which
            // waits until the UI thread has done it. The else branches of these checks cover a
            // direct call from the UI thread.
            if (progressBar1.InvokeRequired)
            {

                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    // Locks the destination panel, the option list and the options panel, so
                    // export_mode, destinationPath and the merge and split settings cannot change
                    // mid-run.
                    panel4.Enabled = false;
                    objectListView1.Enabled = false;
                    linkLabel4.Enabled = false;
                    panel5.Enabled = false;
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
                panel5.Enabled = false;
                panel4.Enabled = false;
                objectListView1.Enabled = false;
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
            // Fallback used if the combo text is not read. The Invoke below replaces it with the
            // selected size.
            string textFileSize1 = "1-GB";
            // With no sources nothing is exported and the completion block is skipped.
            // objectListView1 is still re-enabled at the end.
            if (sourceFileListData.Count > 0)
            {
                foreach (var item in sourceFileListData)
                {
                    MessageLog = new List<savingLogProgress>();

                    DestinationStoreName = item.FileName;
                    FolderList = item.FolderList;
                    CurrentSource = item;
                    // The output name is the source file name with ".nsf" removed wherever it
                    // occurs, lower case only. Example: a source at ...\archive.nsf gives
                    // "archive"; the FileName assigned just above is replaced.
                    string fname = System.IO.Path.GetFileName(item.FilePath);
                    fname = fname.Replace(".nsf", "");
                    DestinationStoreName = fname;
                    // Holds the entries of the folder being exported. The message loops read
                    // entries from it by position.
                    Domino.NotesViewEntryCollection _notesViewEntryCollection = null;
                    try
                    {
                        if (FolderList != null)
                        {
                            if (progressBar1.InvokeRequired)
                            {
                                progressBar1.Invoke(new MethodInvoker(() =>
                                {
                                    progressBar1.Value = 0;
                                    // Relabels the Exit button so that a click sets cancel_process
                                    // instead of closing, and disables Convert Now for the run.
                                    button3.Text = "Cancel";
                                    SaveMailboxBtn.Enabled = false;
                                    // The size text is read on the UI thread, inside the Invoke,
                                    // because it belongs to a control.
                                    textFileSize1 = textFileSize.Text;
                                    objectListView1.Enabled = false;
                                }));
                            }
                            else
                            {
                                progressBar1.Value = 0;
                                button3.Text = "Cancel";
                                SaveMailboxBtn.Enabled = false;
                                textFileSize1 = textFileSize.Text;
                                objectListView1.Enabled = false;
                            }

                            // Split size in bytes, picked by the combo text using powers of 1024.
                            // 1-GB is 1024^3 = 1073741824, and 15-GB is 15 × 1073741824 =
                            // 16106127360. Text that matches none of the items keeps 200 MB.
                            // Literals above int's range are typed long by the language, so no
                            // suffix is needed.
                            long pstsize = 209715200; //200 MB

                            if (textFileSize1 == "100-MB")
                            {
                                pstsize = 104857600; //100 MB
                            }
                            else if (textFileSize1 == "200-MB")
                            {
                                pstsize = 209715200; //200
                            }
                            else if (textFileSize1 == "500-MB")
                            {
                                pstsize = 524288000; //500
                            }
                            else if (textFileSize1 == "1-GB")
                            {
                                pstsize = 1073741824; //1024
                            }
                            else if (textFileSize1 == "2-GB")
                            {
                                pstsize = 2147483648; // 2
                            }
                            else if (textFileSize1 == "3-GB")
                            {
                                pstsize = 3221225472; //3
                            }
                            else if (textFileSize1 == "4-GB")
                            {
                                pstsize = 4294967296; //4
                            }
                            else if (textFileSize1 == "5-GB")
                            {
                                pstsize = 5368709120; //5
                            }
                            else if (textFileSize1 == "6-GB")
                            {
                                pstsize = 6442450944; // 6
                            }
                            else if (textFileSize1 == "7-GB")
                            {
                                pstsize = 7516192768; //7
                            }
                            else if (textFileSize1 == "8-GB")
                            {
                                pstsize = 8589934592; //8
                            }
                            else if (textFileSize1 == "9-GB")
                            {
                                pstsize = 9663676416; //9
                            }
                            else if (textFileSize1 == "10-GB")
                            {
                                pstsize = 10737418240; //10
                            }
                            else if (textFileSize1 == "15-GB")
                            {
                                pstsize = 16106127360; //15
                            }


                            if (FolderList != null)
                            {
                                // One PST per source, more when splitting. For each checked
                                // folder, AddFolder creates the missing folders with their
                                // classes, initFolder selects the target folder, and then each
                                // view entry is converted and added.
                                if (export_mode == "pst")
                                {
                                    // getPSTPath runs first and sets storename and pstpath.
                                    // CreatePST then uses storename as the display name, not
                                    // DestinationStoreName.
                                    CreatePST(getPSTPath(destinationPath), DestinationStoreName);
                                    foreach (clsFolderList fl in FolderList)
                                    {
                                        // Cancel is checked before each folder. A cancelled run
                                        // still reaches ReleaseStore after this loop, so the PST
                                        // is released.
                                        if (cancel_process == true)
                                            break;

                                        if (fl.TreeNode != null)
                                        {
                                            // Only folders whose node is checked in the caller's
                                            // tree, and is not a top-level node, are exported.
                                            if (CheckFolderForSave(fl.TreeNode.FullPath) == true)
                                            {
                                                try
                                                {
                                                    // A new converter for each folder. It carries the
                                                    // source's Notes database, its DXL exporter and
                                                    // settings, and the CN-to-SMTP choice and mapping
                                                    // list.
                                                    var curnt_Email = new NotesMailItems();
                                                    curnt_Email.notesDatabase = CurrentSource.notesDatabase;
                                                    curnt_Email.exporter = CurrentSource.exporter;
                                                    curnt_Email.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                    curnt_Email.tempPath = tempPath;
                                                    curnt_Email.FolderName = fl.FullPath;
                                                    curnt_Email.translate_cn_smtp = translate_cn_smtp;
                                                    curnt_Email.nscnList = nscnList;
                                                    string oFolder = fl.FullPath;

                                                    // The PST folder path is the view name with the
                                                    // source's file path and every '(', ')' and '$'
                                                    // removed. Example: a view named ($Inbox) becomes
                                                    // Inbox.
                                                    oFolder = oFolder.Replace(CurrentSource.FilePath, "");
                                                    oFolder = oFolder.Replace("(", "");
                                                    oFolder = oFolder.Replace(")", "");
                                                    oFolder = oFolder.Replace("$", "");

                                                    if (!string.IsNullOrEmpty(oFolder))
                                                    {
                                                        // AddFolder must run before initFolder. It creates
                                                        // missing folders with a container class, whereas
                                                        // initFolder would create them without one.
                                                        AddFolder(oFolder, "");

                                                        int counter = 0;
                                                        foldername = fl.FullPath;
                                                        // The view is looked up by the folder's full path.
                                                        // If there is no such view, counter stays 0, and the
                                                        // folder is created in the PST but receives no
                                                        // messages.
                                                        Domino.NotesView n_View = CurrentSource.notesDatabase.GetView(fl.FullPath);
                                                        if (n_View != null)
                                                        {
                                                            List<AttachmentList> AttList = new List<AttachmentList>();
                                                            _notesViewEntryCollection = n_View.AllEntries;
                                                            if (_notesViewEntryCollection != null)
                                                            {
                                                                counter = _notesViewEntryCollection.Count;
                                                            }
                                                        }
                                                        initFolder(oFolder);
                                                        // Each folder gets its own progress row. The saved
                                                        // count in it is updated per message and shown by
                                                        // refreshing the row.
                                                        tempLog = new savingLogProgress();
                                                        tempLog.mailbox_name = DestinationStoreName;
                                                        tempLog.folder_path = oFolder;
                                                        tempLog.loaded_message_count = counter;
                                                        tempLog.saved_message_count = 0;

                                                        try
                                                        {
                                                            if (progressBar1.InvokeRequired)
                                                            {
                                                                progressBar1.Invoke(new MethodInvoker(() =>
                                                                {
                                                                    // Maximum is counter + 1, so Value, which goes up to
                                                                    // counter, stays in range. Example: 50 entries give
                                                                    // Maximum 51 and a last Value of 50.
                                                                    progressBar1.Maximum = counter + 1;
                                                                    toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        // Scrolls the progress list to the row just added.
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar1.Maximum = counter + 1;
                                                                toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            // Notes view entries are numbered from 1, so the
                                                            // loop runs i from 1 to counter and fetches each
                                                            // entry with GetNthEntry(i).
                                                            if (counter > 0)
                                                            {
                                                                int chksize = 0;
                                                                for (int i = 1; i <= counter; ++i)
                                                                {
                                                                    chksize = chksize + 1;
                                                                    // With splitting on, the PST size is checked every
                                                                    // 31 messages: chksize reaches 31 at i = 31, 62, 93
                                                                    // and so on, and is then reset. When the file has
                                                                    // reached pstsize, the store is released, the next
                                                                    // numbered PST is created, and the same folder path
                                                                    // is rebuilt in it before the message is added. A
                                                                    // file can therefore grow past pstsize by up to 30
                                                                    // messages.
                                                                    if (pMode.Checked == true && pstsize > 0 && pstsize != 0 && chksize > 30)
                                                                    {
                                                                        try
                                                                        {
                                                                            if (GetFileSize(pstpath) >= pstsize)
                                                                            {
                                                                                ReleaseStore();
                                                                                // getPSTPath increments pstindex, so the new file
                                                                                // gets the next number. The store is renamed and
                                                                                // given the standard folders before this folder is
                                                                                // rebuilt.
                                                                                CreatePST(getPSTPath(destinationPath), DestinationStoreName);
                                                                                AddFolder(oFolder, "");
                                                                                initFolder(oFolder);
                                                                            }
                                                                        }
                                                                        catch { }
                                                                        chksize = 0;
                                                                    }
                                                                    // The saved count is set to i before the entry is
                                                                    // fetched. It therefore counts entries attempted,
                                                                    // including ones that fail, convert to null, or are
                                                                    // cut off by the trial limit.
                                                                    tempLog.saved_message_count = i;
                                                                    if (cancel_process == true)
                                                                        break;
                                                                    try
                                                                    {
                                                                        // A failure fetching, converting or adding one entry
                                                                        // is swallowed, and the loop moves on to the next
                                                                        // entry.
                                                                        Domino.NotesViewEntry nvEntry = _notesViewEntryCollection.GetNthEntry(i);
                                                                        Aspose.Email.Mapi.MapiMessage message = curnt_Email.CreateMapiMessage(nvEntry);
                                                                        if (message != null)
                                                                        {
                                                                            // Outside full mode the loop stops at i = 30 before
                                                                            // that message is added, so at most 29 messages per
                                                                            // folder go into the PST. This comparison ignores
                                                                            // letter case.
                                                                            if (SoftwareAs.ToLower() != "full")
                                                                            {
                                                                                if (i > 29)
                                                                                {
                                                                                    break;
                                                                                }
                                                                            }
                                                                            // currentFolder is the folder initFolder selected,
                                                                            // or the rebuilt folder after a split.
                                                                            currentFolder.AddMessage(message);
                                                                            if (label1.InvokeRequired)
                                                                            {
                                                                                //Call invoke from here
                                                                                //Call anything like you usually do
                                                                                label1.Invoke(new MethodInvoker(() =>
                                                                                {
                                                                                    // progressBar1.Value is updated on the UI thread for
                                                                                    // every added message. The status text and the row
                                                                                    // refresh happen only for messages that have a
                                                                                    // subject.
                                                                                    progressBar1.Value = i;
                                                                                    if (message.Subject !=null)
                                                                                    {
                                                                                        toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                        if (tempLog != null)
                                                                                        {
                                                                                            fastObjectListView1.RefreshObject(tempLog);
                                                                                        }
                                                                                    }
                                                                                }));
                                                                            }
                                                                            else
                                                                            {
                                                                                if (message.Subject != null)
                                                                                {
                                                                                    toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                    if (tempLog != null)
                                                                                    {
                                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }

                                                            }

                                                        }
                                                        catch { }

                                                    }



                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                                else if (export_mode == "msg" || export_mode == "mhtml" || export_mode == "html" || export_mode == "eml" || export_mode == "emlx" || export_mode == "vcf" || export_mode == "ics" || export_mode == "pdf")
                                {
                                    // Writes one output file per item into a folder tree under
                                    // destinationPath and the store name. For HTML, MHTML, VCF and
                                    // ICS, the message class decides which items are written.
                                    PDFCreator pdfCreator = new PDFCreator();
                                    pdfCreator.tempPath = this.tempPath;
                                    // Folder selection and converter setup match the PST branch;
                                    // only the output differs.
                                    foreach (clsFolderList fl in FolderList)
                                    {
                                        if (cancel_process == true)
                                            break;

                                        if (fl.TreeNode != null)
                                        {
                                            if (CheckFolderForSave(fl.TreeNode.FullPath) == true)
                                            {
                                                try
                                                {
                                                    var curnt_Email = new NotesMailItems();
                                                    curnt_Email.notesDatabase = CurrentSource.notesDatabase;
                                                    curnt_Email.exporter = CurrentSource.exporter;
                                                    curnt_Email.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                    curnt_Email.tempPath = tempPath;
                                                    curnt_Email.FolderName = fl.FullPath;
                                                    curnt_Email.translate_cn_smtp = translate_cn_smtp;
                                                    curnt_Email.nscnList = nscnList;
                                                    string oFolder = fl.FullPath;

                                                    oFolder = oFolder.Replace(CurrentSource.FilePath, "");
                                                    oFolder = oFolder.Replace("(", "");
                                                    oFolder = oFolder.Replace(")", "");
                                                    oFolder = oFolder.Replace("$", "");

                                                    if (!string.IsNullOrEmpty(oFolder))
                                                    {
                                                        // The output folder is destinationPath, then the
                                                        // store name, then the folder path with colons and
                                                        // spaces removed. Example: store "archive" and
                                                        // folder "Sent Items" give
                                                        // <destination>\archive\SentItems.
                                                        string lastfolder = PathCombine(destinationPath, DestinationStoreName);

                                                        lastfolder = PathCombine(lastfolder, GetValidFileName(oFolder));
                                                        // Removes doubled backslashes after the first
                                                        // character and leaves a leading pair intact, the
                                                        // same way as ByteArrayToFile.
                                                        while (lastfolder.IndexOf("\\\\", 1) != -1)
                                                        {
                                                            lastfolder = lastfolder.Substring(0, 1) + lastfolder.Substring(1).Replace("\\\\", "");
                                                        }


                                                        // Creates the folder, and any missing parents,
                                                        // before the first item is saved into it.
                                                        if (!Directory.Exists(lastfolder))
                                                        {
                                                            Directory.CreateDirectory(lastfolder);
                                                        }
                                                        int counter = 0;
                                                        Domino.NotesView n_View = CurrentSource.notesDatabase.GetView(fl.FullPath);
                                                        if (n_View != null)
                                                        {
                                                            List<AttachmentList> AttList = new List<AttachmentList>();
                                                            _notesViewEntryCollection = n_View.AllEntries;
                                                            if (_notesViewEntryCollection != null)
                                                            {
                                                                counter = _notesViewEntryCollection.Count;
                                                            }
                                                        }
                                                        tempLog = new savingLogProgress();
                                                        tempLog.mailbox_name = DestinationStoreName;
                                                        tempLog.folder_path = oFolder;
                                                        tempLog.loaded_message_count = counter;
                                                        tempLog.saved_message_count = 0;
                                                        try
                                                        {
                                                            if (progressBar1.InvokeRequired)
                                                            {
                                                                progressBar1.Invoke(new MethodInvoker(() =>
                                                                {
                                                                    progressBar1.Maximum = counter + 1;
                                                                    toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar1.Maximum = counter + 1;
                                                                toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }

                                                            if (counter > 0)
                                                            {
                                                                int chksize = 0;
                                                                for (int i = 1; i <= counter; ++i)
                                                                {
                                                                    chksize = chksize + 1;
                                                                    if (cancel_process == true)
                                                                        break;
                                                                    // Outside full mode the loop stops before item 31,
                                                                    // so up to 30 items per folder are written. Here the
                                                                    // comparison with "Full" is case-sensitive.
                                                                    if (SoftwareAs != "Full")
                                                                    {
                                                                        if (i > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    try
                                                                    {
                                                                        Domino.NotesViewEntry nvEntry = _notesViewEntryCollection.GetNthEntry(i);
                                                                        Aspose.Email.Mapi.MapiMessage message = curnt_Email.CreateMapiMessage(nvEntry);
                                                                        if (message != null)
                                                                        {
                                                                            // Files are named by position in the view, padded to
                                                                            // six digits, with export_mode as the extension.
                                                                            // Example: i = 7 in eml mode gives 000007.eml.
                                                                            string emailId = String.Format("{0:D6}", i);
                                                                            if (string.IsNullOrEmpty(emailId))
                                                                            {
                                                                                emailId = "";
                                                                            }
                                                                            emailId = emailId.Replace(":", "");
                                                                            emailId = emailId.Replace("<", "");
                                                                            emailId = emailId.Replace(">", "");
                                                                            emailId = emailId.Replace(":", "");
                                                                            emailId = emailId.Replace("\"", "");
                                                                            emailId = emailId.Replace("\\", "");
                                                                            emailId = emailId.Replace("/", "");
                                                                            emailId = emailId.Replace("|", "");
                                                                            emailId = emailId.Replace("?", "");
                                                                            emailId = emailId.Replace("*", "");
                                                                            string itemPath = System.IO.Path.Combine(lastfolder, emailId + "." + export_mode);


                                                                            if (export_mode == "pdf")
                                                                            {
                                                                                try
                                                                                {
                                                                                    tempLog.saved_message_count = i;
                                                                                    // PDFCreator builds the PDF from the message. The
                                                                                    // saved count is set before the call, so it also
                                                                                    // counts failures.
                                                                                    pdfCreator.CreatePDFFromHTMLFile(message, itemPath);
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "eml")
                                                                            {
                                                                                try
                                                                                {
                                                                                    tempLog.saved_message_count = i;
                                                                                    // Saved in EML format through the mail library's
                                                                                    // save options. EMLX and MSG below follow the same
                                                                                    // pattern, each with its own format.
                                                                                    message.Save(itemPath, Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "emlx")
                                                                            {
                                                                                try
                                                                                {
                                                                                    tempLog.saved_message_count = i;
                                                                                    message.Save(itemPath, Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "html")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // HTML skips contacts, calendar items, appointments
                                                                                    // and tasks by a substring test on the lower-cased
                                                                                    // message class. For those items the saved count is
                                                                                    // not advanced.
                                                                                    if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("calendar") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("task"))
                                                                                    {
                                                                                        tempLog.saved_message_count = i;
                                                                                        message.Save(itemPath, Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "mhtml")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // MHTML applies the same class filter as HTML.
                                                                                    if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("calendar") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("task"))
                                                                                    {
                                                                                        tempLog.saved_message_count = i;
                                                                                        message.Save(itemPath, Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.MHtmlFormat));
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "msg")
                                                                            {
                                                                                try
                                                                                {
                                                                                    tempLog.saved_message_count = i;
                                                                                    message.Save(itemPath, Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.OutlookMessageFormat));
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                            if (export_mode == "vcf")
                                                                            {
                                                                                // Only items whose message class contains "contact"
                                                                                // are written: converted to MapiContact and saved as
                                                                                // a vCard. Other items are skipped and do not
                                                                                // advance the saved count.
                                                                                if (message.MessageClass.ToLower().Contains("contact"))
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        MapiContact contact = (MapiContact)message.ToMapiMessageItem();
                                                                                        contact.Save(itemPath, ContactSaveFormat.VCard);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            else if (export_mode == "ics")
                                                                            {
                                                                                // Only items whose class contains "appointment" are
                                                                                // saved as ICS calendar files, and the .ics
                                                                                // extension comes from export_mode.
                                                                                if (message.MessageClass.ToLower().Contains("appointment"))
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        MapiCalendar appointment = (MapiCalendar)message.ToMapiMessageItem();
                                                                                        appointment.Save(itemPath, Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                                                                                    }
                                                                                    catch (Exception)
                                                                                    {

                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (lastfolder.ToLower().Contains("calendar") && System.IO.File.Exists(cPathName))
                                                                                    {
                                                                                        Aspose.Email.MailMessage aMessage = Aspose.Email.MailMessage.Load(cPathName);
                                                                                        if (aMessage.Attachments != null)
                                                                                        {
                                                                                            if (aMessage.Attachments.Count > 0)
                                                                                            {
                                                                                                int pcount = 0;
                                                                                                foreach (Aspose.Email.Attachment attachment in aMessage.Attachments)
                                                                                                {
                                                                                                    pcount++;
                                                                                                    try
                                                                                                    {
                                                                                                        string f11name = emailId + "-" + pcount.ToString("D8");
                                                                                                        string eFP11 = System.IO.Path.Combine(lastfolder, f11name) + ".eml";
                                                                                                        attachment.Save(eFP11);
                                                                                                        if (File.Exists(eFP11))
                                                                                                        {
                                                                                                            Mime aMimeMessage = Mime.Parse(eFP11);
                                                                                                            string att_sub = aMimeMessage.MainEntity.Subject;
                                                                                                            Aspose.Email.MailMessage invitationMessage = Aspose.Email.MailMessage.Load(eFP11);
                                                                                                            if (invitationMessage.Attachments != null)
                                                                                                            {
                                                                                                                if (invitationMessage.Attachments.Count > 0)
                                                                                                                {
                                                                                                                    int index = 0;
                                                                                                                    foreach (Aspose.Email.Attachment invitationAttachment in invitationMessage.Attachments)
                                                                                                                    {
                                                                                                                        try
                                                                                                                        {
                                                                                                                            index++;
                                                                                                                            if (invitationAttachment != null)
                                                                                                                            {
                                                                                                                                if (invitationAttachment.Name.ToLower().Contains(".ics"))
                                                                                                                                {
                                                                                                                                    string f1name = f11name + "-" + index.ToString("D8") ;
                                                                                                                                    string filname = f1name + "-" + System.IO.Path.GetFileName(invitationAttachment.Name);
                                                                                                                                    string efileP = System.IO.Path.Combine(lastfolder, filname);
                                                                                                                                    invitationAttachment.Save(efileP);
                                                                                                                                }

                                                                                                                            }
                                                                                                                        }
                                                                                                                        catch { }


                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (aMimeMessage != null)
                                                                                                                    {
                                                                                                                        try
                                                                                                                        {
                                                                                                                            if (aMimeMessage.MimeEntities != null)
                                                                                                                            {
                                                                                                                                if (aMimeMessage.MimeEntities.Count() > 0)
                                                                                                                                {
                                                                                                                                    int index = 0;
                                                                                                                                    foreach (MimeEntity invitationAttachment1 in aMimeMessage.MimeEntities)
                                                                                                                                    {
                                                                                                                                        try
                                                                                                                                        {
                                                                                                                                            if (!string.IsNullOrEmpty(invitationAttachment1.ContentType_Name))
                                                                                                                                            {
                                                                                                                                                if (invitationAttachment1.ContentType_Name.ToLower().Contains(".ics"))
                                                                                                                                                {
                                                                                                                                                    string f1name = f11name + "-" + index.ToString("D8") + "-" + System.IO.Path.GetFileName(invitationAttachment1.ContentType_Name);
                                                                                                                                                    string efileP = System.IO.Path.Combine(lastfolder, f1name);
                                                                                                                                                    System.IO.File.WriteAllBytes(efileP, invitationAttachment1.Data);
                                                                                                                                                }
                                                                                                                                                index++;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        catch { }


                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        catch { }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        
                                                                                                        try { System.IO.File.Delete(eFP11); }
                                                                                                        catch { }

                                                                                                    }
                                                                                                    catch { }


                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }


                                                                            
                                                                            // Progress reporting matches the PST branch: the bar
                                                                            // always moves, and the status text and row refresh
                                                                            // happen only for items with a subject.
                                                                            if (label1.InvokeRequired)
                                                                            {
                                                                                //Call invoke from here
                                                                                //Call anything like you usually do
                                                                                label1.Invoke(new MethodInvoker(() =>
                                                                                {
                                                                                    progressBar1.Value = i;
                                                                                    if (message.Subject != null)
                                                                                    {
                                                                                        toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                        if (tempLog != null)
                                                                                        {
                                                                                            fastObjectListView1.RefreshObject(tempLog);
                                                                                        }
                                                                                    }

                                                                                }));
                                                                            }
                                                                            else
                                                                            {
                                                                                if (message.Subject != null)
                                                                                {
                                                                                    toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                    if (tempLog != null)
                                                                                    {
                                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }

                                                                }

                                                            }

                                                        }
                                                        catch { }


                                                    }



                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                                else if (export_mode == "mbox")
                                {
                                    // MBOX output. Messages are converted to MailMessage and
                                    // appended to an mboxrd file, either one file per source or
                                    // one file per folder.
                                    string mboxPath = "";
                                    // Merge mode opens one writer for <destination>\<store>.mbox
                                    // before the folder loop and closes it after the loop, so
                                    // every exported folder is appended to that single file.
                                    if (checkBoxMerge.Checked == true)
                                    {
                                        mboxPath = PathCombine(destinationPath, DestinationStoreName + ".mbox");
                                        mboxWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(mboxPath, true);
                                    }

                                    foreach (clsFolderList fl in FolderList)
                                    {
                                        if (cancel_process == true)
                                            break;

                                        if (fl.TreeNode != null)
                                        {
                                            if (CheckFolderForSave(fl.TreeNode.FullPath) == true)
                                            {
                                                try
                                                {
                                                    var curnt_Email = new NotesMailItems();
                                                    curnt_Email.notesDatabase = CurrentSource.notesDatabase;
                                                    curnt_Email.exporter = CurrentSource.exporter;
                                                    curnt_Email.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                    curnt_Email.tempPath = tempPath;
                                                    curnt_Email.FolderName = fl.FullPath;
                                                    curnt_Email.translate_cn_smtp = translate_cn_smtp;
                                                    curnt_Email.nscnList = nscnList;
                                                    string oFolder = fl.FullPath;

                                                    oFolder = oFolder.Replace(CurrentSource.FilePath, "");
                                                    oFolder = oFolder.Replace("(", "");
                                                    oFolder = oFolder.Replace(")", "");
                                                    oFolder = oFolder.Replace("$", "");

                                                    if (!string.IsNullOrEmpty(oFolder))
                                                    {
                                                        // Only in per-folder mode is lastfolder extended
                                                        // with the folder path and created on disk.
                                                        string lastfolder = PathCombine(destinationPath, DestinationStoreName);
                                                        if (checkBoxMerge.Checked == false)
                                                        {
                                                            lastfolder = PathCombine(lastfolder, GetValidFileName(oFolder));

                                                            while (lastfolder.IndexOf("\\\\", 1) != -1)
                                                            {
                                                                lastfolder = lastfolder.Substring(0, 1) + lastfolder.Substring(1).Replace("\\\\", "");
                                                            }

                                                            // Windows also treats '/' as a separator, so a slash
                                                            // left in a folder name would create extra directory
                                                            // levels. Where '/' is the separator itself it stays.
                                                            lastfolder = lastfolder.Replace("/", System.IO.Path.DirectorySeparatorChar == '/' ? "/" : " ");
                                                        }
                                                        int counter = 0;
                                                        Domino.NotesView n_View = CurrentSource.notesDatabase.GetView(fl.FullPath);
                                                        if (n_View != null)
                                                        {
                                                            List<AttachmentList> AttList = new List<AttachmentList>();
                                                            _notesViewEntryCollection = n_View.AllEntries;
                                                            if (_notesViewEntryCollection != null)
                                                            {
                                                                counter = _notesViewEntryCollection.Count;
                                                            }
                                                        }
                                                        tempLog = new savingLogProgress();
                                                        tempLog.mailbox_name = DestinationStoreName;
                                                        tempLog.folder_path = oFolder;
                                                        tempLog.loaded_message_count = counter;
                                                        tempLog.saved_message_count = 0;

                                                        if (checkBoxMerge.Checked == false)
                                                        {
                                                            if (!Directory.Exists(lastfolder))
                                                            {
                                                                Directory.CreateDirectory(lastfolder);
                                                            }
                                                            // Per-folder mode writes
                                                            // <destination>\<store>\<folder path>\<last
                                                            // segment>.mbox. Example: folder Projects\Alpha
                                                            // gives ...\Projects\Alpha\Alpha.mbox.
                                                            string lastSegment = GetLastPathSegment(oFolder);
                                                            mboxPath = PathCombine(lastfolder, lastSegment + ".mbox");
                                                        }
                                                        try
                                                        {

                                                            if (checkBoxMerge.Checked == false)
                                                            {
                                                                // The per-folder writer is opened here and disposed
                                                                // after this folder's loop.
                                                                mboxWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(mboxPath, true);
                                                            }

                                                            if (progressBar1.InvokeRequired)
                                                            {
                                                                progressBar1.Invoke(new MethodInvoker(() =>
                                                                {
                                                                    progressBar1.Maximum = counter + 1;
                                                                    toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar1.Maximum = counter + 1;
                                                                toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            if (counter > 0)
                                                            {
                                                                int chksize = 0;
                                                                for (int i = 1; i <= counter; ++i)
                                                                {
                                                                    chksize = chksize + 1;
                                                                    if (cancel_process == true)
                                                                        break;
                                                                    // Outside full mode, at most 30 messages per folder
                                                                    // are appended, as in the per-item branch.
                                                                    if (SoftwareAs != "Full")
                                                                    {
                                                                        if (i > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    // The saved count is advanced before writing, so it
                                                                    // counts messages attempted.
                                                                    tempLog.saved_message_count = i;
                                                                    try
                                                                    {
                                                                        Domino.NotesViewEntry nvEntry = _notesViewEntryCollection.GetNthEntry(i);
                                                                        var message = curnt_Email.CreateMapiMessage(nvEntry);
                                                                        if (message != null)
                                                                        {
                                                                            try
                                                                            {
                                                                                // Each MapiMessage is converted to a MailMessage
                                                                                // with default conversion options and appended to
                                                                                // the open MBOX writer.
                                                                                mboxWriter.WriteMessage(message.ToMailMessage(new MailConversionOptions()));
                                                                                if (label1.InvokeRequired)
                                                                                {
                                                                                    //Call invoke from here
                                                                                    //Call anything like you usually do
                                                                                    label1.Invoke(new MethodInvoker(() =>
                                                                                    {
                                                                                        progressBar1.Value = i;
                                                                                        if (message.Subject != null)
                                                                                        {
                                                                                            toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                        }


                                                                                        if (tempLog != null)
                                                                                        {
                                                                                            fastObjectListView1.RefreshObject(tempLog);
                                                                                        }
                                                                                    }));
                                                                                }
                                                                                else
                                                                                {

                                                                                    if (message.Subject != null)
                                                                                    {
                                                                                        toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                    }


                                                                                    if (tempLog != null)
                                                                                    {
                                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                                    }
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }

                                                            }
                                                            if (checkBoxMerge.Checked == false)
                                                            {
                                                                // Closes this folder's file before the next folder
                                                                // opens a new writer.
                                                                mboxWriter.Dispose();
                                                            }
                                                        }
                                                        catch { }


                                                    }



                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    if (checkBoxMerge.Checked == true)
                                    {
                                        // Closes the merged file once all folders of the source
                                        // are written.
                                        mboxWriter.Dispose();
                                        System.IO.FileInfo file = new System.IO.FileInfo(mboxPath);
                                        file.Refresh();
                                    }
                                }
                                else if (export_mode == "dxl")
                                {
                                    // DXL output: one .dxl file per Notes document, exported
                                    // straight from the database instead of going through a
                                    // MapiMessage.
                                    string mboxPath = "";                                   
                                    foreach (clsFolderList fl in FolderList)
                                    {
                                        if (cancel_process == true)
                                            break;

                                        if (fl.TreeNode != null)
                                        {
                                            if (CheckFolderForSave(fl.TreeNode.FullPath) == true)
                                            {
                                                try
                                                {
                                                    var curnt_Email = new NotesMailItems();
                                                    curnt_Email.notesDatabase = CurrentSource.notesDatabase;
                                                    curnt_Email.exporter = CurrentSource.exporter;
                                                    curnt_Email.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                    curnt_Email.tempPath = tempPath;
                                                    curnt_Email.FolderName = fl.FullPath;
                                                    curnt_Email.translate_cn_smtp = translate_cn_smtp;
                                                    curnt_Email.nscnList = nscnList;
                                                    string oFolder = fl.FullPath;

                                                    // Besides '(', ')' and '$', this branch also strips
                                                    // quotes, apostrophes, colons, slashes, '*', '?',
                                                    // angle brackets and pipes from the folder path.
                                                    // Backslashes stay and become subfolders.
                                                    oFolder = oFolder.Replace(CurrentSource.FilePath, "");
                                                    oFolder = oFolder.Replace("(", "");
                                                    oFolder = oFolder.Replace(")", "");
                                                    oFolder = oFolder.Replace("$", "");
                                                    oFolder = oFolder.Replace("'", "");
                                                    oFolder = oFolder.Replace("$", "");
                                                    oFolder = oFolder.Replace(":", "");
                                                    oFolder = oFolder.Replace("/", "");
                                                    oFolder = oFolder.Replace("*", "");
                                                    oFolder = oFolder.Replace("?", "");
                                                    oFolder = oFolder.Replace("<", "");
                                                    oFolder = oFolder.Replace(">", "");
                                                    oFolder = oFolder.Replace("|", "");
                                                    oFolder = oFolder.Replace("\"", "");
                                                    if (!string.IsNullOrEmpty(oFolder))
                                                    {
                                                        var lastfolder = PathCombine(destinationPath, DestinationStoreName);
                                                        lastfolder = PathCombine(lastfolder, GetValidFileName(oFolder));
                                                        while (lastfolder.IndexOf("\\\\", 1) != -1)
                                                        {
                                                            lastfolder = lastfolder.Substring(0, 1) + lastfolder.Substring(1).Replace("\\\\", "");
                                                        }

                                                        // oFolder no longer holds forward slashes, so this
                                                        // can only change slashes in destinationPath or the
                                                        // store name.
                                                        lastfolder = lastfolder.Replace("/", System.IO.Path.DirectorySeparatorChar == '/' ? "/" : " ");
                                                        if (!System.IO.Directory.Exists(lastfolder))
                                                        {
                                                            System.IO.Directory.CreateDirectory(lastfolder);
                                                        }

                                                        int counter = 0;
                                                        Domino.NotesView n_View = CurrentSource.notesDatabase.GetView(fl.FullPath);
                                                        if (n_View != null)
                                                        {
                                                            List<AttachmentList> AttList = new List<AttachmentList>();
                                                            _notesViewEntryCollection = n_View.AllEntries;
                                                            if (_notesViewEntryCollection != null)
                                                            {
                                                                counter = _notesViewEntryCollection.Count;
                                                            }
                                                        }
                                                        tempLog = new savingLogProgress();
                                                        tempLog.mailbox_name = DestinationStoreName;
                                                        tempLog.folder_path = oFolder;
                                                        tempLog.loaded_message_count = counter;
                                                        tempLog.saved_message_count = 0;
                                                        try
                                                        {
                                                            if (progressBar1.InvokeRequired)
                                                            {
                                                                progressBar1.Invoke(new MethodInvoker(() =>
                                                                {
                                                                    progressBar1.Maximum = counter + 1;
                                                                    toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                    if (tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(tempLog);
                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar1.Maximum = counter + 1;
                                                                toolStripStatusL1.Text = "Loading Message : " + oFolder;
                                                                if (tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(tempLog);
                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            if (counter > 0)
                                                            {
                                                                int chksize = 0;
                                                                for (int i = 1; i <= counter; ++i)
                                                                {
                                                                    chksize = chksize + 1;
                                                                    if (cancel_process == true)
                                                                        break;
                                                                    if (SoftwareAs != "Full")
                                                                    {
                                                                        if (i > 30)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    tempLog.saved_message_count = i;
                                                                    try
                                                                    {
                                                                        Domino.NotesViewEntry nvEntry = _notesViewEntryCollection.GetNthEntry(i);
                                                                        // An entry or document that is null writes nothing,
                                                                        // though the saved count has already moved on.
                                                                        if (nvEntry != null)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (nvEntry.Document != null)
                                                                                {
                                                                                    Domino.NotesDocument dc = nvEntry.Document;
                                                                                    if (dc != null)
                                                                                    {
                                                                                        // The file name is the document's universal ID, a
                                                                                        // spaced dash and the position. Example: item 5
                                                                                        // gives <UNID> - 5.dxl.
                                                                                        string fpath = PathCombine(lastfolder, dc.UniversalID + " - " + i.ToString() + ".dxl");
                                                                                        // The source's shared exporter turns the document
                                                                                        // into DXL text. The default-namespace declaration
                                                                                        // written in single quotes is then removed, and an
                                                                                        // empty result writes no file.
                                                                                        string dcl = CurrentSource.exporter.Export(dc);
                                                                                        dcl = dcl.Replace("xmlns='http://www.lotus.com/dxl'", "");
                                                                                        if (!string.IsNullOrEmpty(dcl))
                                                                                        {
                                                                                            // WriteAllText writes UTF-8 without a byte-order
                                                                                            // mark and replaces any file of the same name.
                                                                                            System.IO.File.WriteAllText(fpath, dcl);
                                                                                            if (label1.InvokeRequired)
                                                                                            {
                                                                                                //Call invoke from here
                                                                                                //Call anything like you usually do
                                                                                                label1.Invoke(new MethodInvoker(() =>
                                                                                                {
                                                                                                    progressBar1.Value = i;
                                                                                                    // The DXL status shows only the position and the
                                                                                                    // total, with no subject.
                                                                                                    toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString();
                                                                                                    if (tempLog != null)
                                                                                                    {
                                                                                                        fastObjectListView1.RefreshObject(tempLog);
                                                                                                    }
                                                                                                }));
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString();
                                                                                                if (tempLog != null)
                                                                                                {
                                                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                                                }
                                                                                            }

                                                                                        }
                                                                                    }
                                                                                }

                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }

                                                            }

                                                        }
                                                        catch { }
                                                    }



                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    // DXL writes no merged file, so mboxPath stays empty and there is no
                                    // writer of its own to close.
                                    if (checkBoxMerge.Checked == true && !string.IsNullOrEmpty(mboxPath))
                                    {
                                        mboxWriter.Dispose();
                                        System.IO.FileInfo file = new System.IO.FileInfo(mboxPath);
                                        file.Refresh();
                                    }
                                }
                            }
                            // Each source's PST is released after its folders, also after a
                            // cancel, before the next source starts or the run ends.
                            if (export_mode == "pst")
                            {
                                ReleaseStore();
                            }


                        }
                    }
                    catch { }

                }
                // Completion runs after all sources, also when cancelled. The controls are
                // re-enabled, destinationPath is passed to Process.Start to show the output, and
                // the status reports completion.
                if (progressBar1.InvokeRequired)
                {

                    progressBar1.Invoke(new MethodInvoker(() =>
                    {
                        panel5.Enabled = true;
                        panel4.Enabled = true;
                        progressBar1.Value = 0;
                        // The button goes back to Exit, so a later click closes the form instead
                        // of setting cancel_process.
                        button3.Text = "Exit";
                        SaveMailboxBtn.Enabled = true;
                        objectListView1.Enabled = true;
                        linkLabel4.Enabled = true;
                        System.Diagnostics.Process.Start(destinationPath);
                        toolStripStatusL1.Text = "File Conversion process has been completed";
                    }));
                }
                else
                {
                    panel5.Enabled = true;
                    panel4.Enabled = true;
                    progressBar1.Value = 0;
                    button3.Text = "Exit";
                    SaveMailboxBtn.Enabled = true;
                    objectListView1.Enabled = true;
                    linkLabel4.Enabled = true;
                    System.Diagnostics.Process.Start(destinationPath);
                    toolStripStatusL1.Text = "File Conversion process has been completed";

                }
            }
            // Runs in every case, including when there were no sources, so the option list is
            // usable again.
            if (progressBar1.InvokeRequired)
            {
                //Call invoke from here
                //Call anything like you usually do
                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    objectListView1.Enabled = true;
                }));
            }
            else
            {
                objectListView1.Enabled = true;
            }
            // A cancelled run closes the form once the worker is done. Close has to run on the UI
            // thread, hence the Invoke.
            if (cancel_process)
            {
                if (progressBar1.InvokeRequired)
                {
                    progressBar1.Invoke(new MethodInvoker(() =>
                    {
                        this.Close();
                    }));
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Clears the folder's attributes, deletes its files, deletes each subfolder depth-first,
        /// and finally deletes the folder. Unlike EraseDirectory, it lets every exception reach the
        /// caller. Only the folder's attributes are reset, so a read-only file makes
        /// FileInfo.Delete throw.
        /// </summary>
        public static void RecursiveDelete(DirectoryInfo baseDir)
        {
            baseDir.Attributes = FileAttributes.Normal;
            foreach (var childFile in baseDir.GetFiles())
            {
                childFile.Delete();
            }
            foreach (var childDir in baseDir.GetDirectories())
            {
                RecursiveDelete(childDir);
            }
            // Delete(true) removes anything still left after the two loops.
            baseDir.Delete(true);
        }




        /// <summary>
        /// Writes one message to an XML file at xmlpath, as an &lt;emails&gt; element with
        /// elementCount 1 and a single &lt;email&gt; inside. Each attachment's data is written
        /// under AttachmentLocation in a file named after the current time (yyyyMMddHHmmss) and its
        /// position among the attachments (_0, _1, ...). Its
        /// URL is stored relative to tempsetinationPath, with "\Local" turned into "Local". A null
        /// message writes nothing.
        /// </summary>
        private void CreateOLMMessageXML(string xmlpath, Aspose.Email.Mapi.MapiMessage message, string AttachmentLocation, string tempsetinationPath)
        {
            if (message != null)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                settings.NewLineOnAttributes = true;
                using XmlTextWriter textWritter = new XmlTextWriter(xmlpath, null);
                // No encoding is given, so the writer produces UTF-8, and any existing file at
                // xmlpath is overwritten.
                textWritter.WriteStartElement("emails");
                // Passing the prefix "xml" writes xml:space="preserve", which tells readers to
                // keep the whitespace in this element's text. Every element below carries the same
                // attribute.
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteAttributeString("elementCount", "1");
                textWritter.WriteStartElement("email");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteStartElement("ExchangeServerLastModifiedTime");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // The round-trip "o" format writes the time in ISO 8601 form with fractional
                // seconds and its offset or kind.
                textWritter.WriteString(message.DeliveryTime.ToString("o"));
                textWritter.WriteEndElement();
                if (message.Attachments.Count > 0)
                {
                    textWritter.WriteStartElement("OPFMessageCopyAttachmentList");
                    textWritter.WriteAttributeString("xml", "space", null, "preserve");

                    foreach (Aspose.Email.Mapi.MapiAttachment item in message.Attachments)
                    {
                        // Each attachment file is named from the current time to the second plus
                        // the attachment's index. Example: index 1 gives <yyyyMMddHHmmss>_1.
                        string oPath = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + message.Attachments.IndexOf(item);

                        string savePath = AttachmentLocation + "\\" + oPath;

                        // The bytes are written to disk before the size is read back. If
                        // ByteArrayToFile fails and no file exists, FileInfo.Length throws, and
                        // the exception leaves this method.
                        ByteArrayToFile(savePath, item.BinaryData);
                        long fileSizeInBytes = new FileInfo(savePath).Length;
                        // The stored URL is the saved path with tempsetinationPath removed, then
                        // "\Local" turned into "Local", which makes it relative to that folder.
                        string svepathname = savePath.Replace(tempsetinationPath, "");
                        svepathname = svepathname.Replace("\\Local", "Local");
                        textWritter.WriteStartElement("messageAttachment");
                        textWritter.WriteAttributeString("xml", "space", null, "preserve");
                        textWritter.WriteAttributeString("OPFAttachmentContentExtension", item.Extension);
                        textWritter.WriteAttributeString("OPFAttachmentContentFileSize", fileSizeInBytes.ToString());
                        // getContentType needs an exact, case-sensitive match that includes the
                        // leading dot. With no match the attribute is written empty.
                        textWritter.WriteAttributeString("OPFAttachmentContentType", getContentType(item.Extension));
                        textWritter.WriteAttributeString("OPFAttachmentName", item.FileName);
                        textWritter.WriteAttributeString("OPFAttachmentURL", svepathname);
                        textWritter.WriteEndElement();
                    }
                    textWritter.WriteEndElement();
                }
                textWritter.WriteStartElement("OPFMessageCopyBody");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // The plain-text body goes here, and the HTML body separately under
                // OPFMessageCopyHTMLBody.
                textWritter.WriteString(message.Body);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyFromAddresses");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteStartElement("emailAddress");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // Only the sender is listed as the from address, with a fixed type of "0".
                textWritter.WriteAttributeString("OPFContactEmailAddressAddress", message.SenderEmailAddress);
                textWritter.WriteAttributeString("OPFContactEmailAddressName", message.SenderName);
                textWritter.WriteAttributeString("OPFContactEmailAddressType", "0");
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyGetFlagStatus");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // The flag status is 1 exactly when MfRead is set. OPFMessageGetIsRead below
                // applies the same test.
                if ((message.Flags & MapiMessageFlags.MfRead) == MapiMessageFlags.MfRead)
                {
                    textWritter.WriteString("1");
                }
                else
                {
                    textWritter.WriteString("0");
                }
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyHTMLBody");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(message.BodyHtml);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyMessageID");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(message.InternetMessageId);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyModDate");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(message.ClientSubmitTime.ToString("o"));
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyReceivedTime");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(message.DeliveryTime.ToString("o"));
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopySentTime");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(message.ClientSubmitTime.ToString("o"));
                textWritter.WriteEndElement();
                string subject = message.Subject;
                if (subject == null)
                {
                    subject = "";
                }
                textWritter.WriteStartElement("OPFMessageCopySubject");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(subject);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyThreadTopic");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString(subject);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageCopyToAddresses");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // Every recipient is listed as a To address, whatever its MAPI type (To, Cc or
                // Bcc). With no recipients, one empty emailAddress is written, and its type is
                // empty rather than "0".
                if (message.Recipients.Count > 0)
                {
                    foreach (var item in message.Recipients)
                    {
                        textWritter.WriteStartElement("emailAddress");
                        textWritter.WriteAttributeString("xml", "space", null, "preserve");
                        textWritter.WriteAttributeString("OPFContactEmailAddressAddress", item.EmailAddress);
                        textWritter.WriteAttributeString("OPFContactEmailAddressName", item.DisplayName);
                        textWritter.WriteAttributeString("OPFContactEmailAddressType", "0");
                        textWritter.WriteEndElement();
                    }
                }
                else
                {
                    textWritter.WriteStartElement("emailAddress");
                    textWritter.WriteAttributeString("xml", "space", null, "preserve");
                    textWritter.WriteAttributeString("OPFContactEmailAddressAddress", "");
                    textWritter.WriteAttributeString("OPFContactEmailAddressName", "");
                    textWritter.WriteAttributeString("OPFContactEmailAddressType", "");
                    textWritter.WriteEndElement();
                }
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetCalendarAcceptStatus");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetHasHTML");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // Reports HTML only when the body type is Html.
                if (message.BodyType == BodyContentType.Html)
                {
                    textWritter.WriteString("1");
                }
                else
                {
                    textWritter.WriteString("0");
                }
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetHasRichText");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                // Plain-text and RTF bodies both report rich text as 1; any other body type
                // reports 0.
                if (message.BodyType == BodyContentType.PlainText)
                {
                    textWritter.WriteString("1");
                }
                else if (message.BodyType == BodyContentType.Rtf)
                {
                    textWritter.WriteString("1");
                }
                else
                {
                    textWritter.WriteString("0");
                }
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetIsRead");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                if ((message.Flags & MapiMessageFlags.MfRead) == MapiMessageFlags.MfRead)
                {
                    textWritter.WriteString("1");
                }
                else
                {
                    textWritter.WriteString("0");
                }
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetOverrideEncoding");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                // Priority, sent, calendar, meeting and outgoing flags are written as fixed zeros,
                // whatever the message holds.
                textWritter.WriteStartElement("OPFMessageGetPriority");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageGetWasSent");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageIsCalendarMessage");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageIsMeeting");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageIsOutgoing");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("OPFMessageIsOutgoingMeetingResponse");
                textWritter.WriteAttributeString("xml", "space", null, "preserve");
                textWritter.WriteString("0");
                textWritter.WriteEndElement();
                // The two end calls close the email element and then emails.
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.Close();
            }
        }


        /// <summary>
        /// Scans the table linearly for a key equal to extension, case-sensitive and with the dot.
        /// It returns "" when nothing matches, including for a null extension.
        /// </summary>
        private string getContentType(string extension)
        {
            string contentTpye = "";

            try
            {
                foreach (DictionaryEntry de in ContentType_HashTable)
                {
                    if (de.Key.ToString() == extension)
                    {
                        contentTpye = de.Value.ToString();
                        break;
                    }
                }
            }
            catch { }


            return contentTpye;
        }


        /// <summary>
        /// Length of str, or 0 when str is null.
        /// </summary>
        private int CountLenght(string str)
        {
            int count = 0;
            try
            {
                count = str.Length;
            }
            catch { }

            return count;
        }


        /// <summary>
        /// Creates or overwrites _FileName and writes the bytes; a null array leaves an empty file.
        /// Doubled backslashes are removed from the name first, the same way as in initFolder, but
        /// a leading pair (a network share) stays. Any error returns false.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                // IndexOf starts at position 1, so a pair at the very start of the name is never
                // found. Each pass removes every other pair, and the loop ends once none is left.
                while (_FileName.IndexOf("\\\\", 1) != -1)
                {
                    _FileName = _FileName.Substring(0, 1) + _FileName.Substring(1).Replace("\\\\", "");
                }
                System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write);
                // Writes a block of bytes to this stream using data from
                // a byte array.
                if (_ByteArray != null)
                {
                    _FileStream.Write(_ByteArray, 0, _ByteArray.Length);
                }


                // close file stream
                _FileStream.Close();

                return true;
            }
            catch
            {

            }
            return false;

        }

        /// <summary>
        /// Removes colons and spaces only. Other characters Windows rejects in names, such as ?, *
        /// or |, pass through. Example: "Sent Items" becomes "SentItems".
        /// </summary>
        private string GetValidFileName(string fileName)
        {
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace(" ", string.Empty);
            return fileName;
        }

        /// <summary>
        /// CN-to-SMTP mapping handed to every NotesMailItems. It is set when the mapping dialog
        /// closes with a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }

        #endregion

        #region event
        /// <summary>
        /// Sets the mode string that bw_DoWorkSaveMailbox branches on. CheckedChanged fires on both
        /// check and uncheck, so these handlers set their mode even while their button is being
        /// unchecked.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "pst";
            // PST is the only mode that enables panel1 and its split controls.
            panel1.Enabled = true;
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "eml";
            // Every handler except the PST one disables panel1, because splitting applies only to
            // PST output.
            panel1.Enabled = false;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "mbox";
            panel1.Enabled = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "msg";
            panel1.Enabled = false;
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "ics";
            panel1.Enabled = false;
        }

        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "emlx";
            panel1.Enabled = false;
        }

        private void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "vcf";
            panel1.Enabled = false;
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "html";
            panel1.Enabled = false;
        }

        private void radioButton9_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "pdf";
            panel1.Enabled = false;
        }

        /// <summary>
        /// Enables the size label and combo only while Split PST is checked. Load calls it once to
        /// set the starting state.
        /// </summary>
        private void pMode_CheckedChanged(object sender, EventArgs e)
        {
            if (pMode.Checked == true)
            {
                label4.Enabled = true;
                textFileSize.Enabled = true;
                label5.Enabled = true;
            }
            else
            {
                label4.Enabled = false;
                textFileSize.Enabled = false;
                label5.Enabled = false;
            }
        }

        private void radioButton10_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "olm";
            panel1.Enabled = false;
        }

        private void radioButton11_CheckedChanged(object sender, EventArgs e)
        {
            export_mode = "tgz";
            panel1.Enabled = false;
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// When a row becomes checked, it is selected and every other row is unchecked, so the list
        /// behaves like a radio group. Unchecking a row does nothing here, which can leave no row
        /// checked while export_mode keeps its last value.
        /// </summary>
        private void objectListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            OLVListItem olvItem = e.Item as OLVListItem;
            if (olvItem != null && e.Item.Checked)
            {
                this.objectListView1.SelectedItem = olvItem;

                // EnumerableToArray with true copies the objects into a new ArrayList, so removing
                // the checked row changes only the copy that is then unchecked.
                ArrayList arr = ObjectListView.EnumerableToArray(this.objectListView1.Objects, true);
                arr.Remove(olvItem.RowObject);
                this.objectListView1.UncheckObjects(arr);
            }
        }
        /// <summary>
        /// Selecting a row checks it, unchecks the others, and sets export_mode to the row's option
        /// in lower case; for example "MBOX" gives "mbox". panel1 is enabled only for PST.
        /// </summary>
        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OLVListItem olvItem = objectListView1.SelectedItem;
            if (olvItem != null)
            {
                olvItem.Checked = true;

                ArrayList arr = ObjectListView.EnumerableToArray(this.objectListView1.Objects, true);
                arr.Remove(olvItem.RowObject);
                this.objectListView1.UncheckObjects(arr);
            }

            // SelectedObject is null when no row is selected, and export_mode then keeps its
            // previous value.
            var data = objectListView1.SelectedObject;
            if (data != null)
            {
                ExportDataOption exportdata = (ExportDataOption)data;
                export_mode = exportdata.ExportOption.ToLower();
                if (export_mode == "pst")
                {
                    panel1.Enabled = true;
                }
                else
                {
                    panel1.Enabled = false;
                }
            }
        }
        private void textFileSize_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the CN-to-SMTP mapping dialog modally with the sources and SQL data. FormClosed
        /// runs before ShowDialog returns. It keeps the dialog's list only when that list is
        /// non-null and non-empty, so an empty result leaves the previous mapping in place.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SMTPConfigration szFrm = new SMTPConfigration();
            szFrm.sourceFileListData = sourceFileListData;
            szFrm.sqldata = sqldata;
            szFrm.StartPosition = FormStartPosition.CenterParent;
            szFrm.FormClosed += (_, arg) =>
            {
                if (szFrm.nscnList != null)
                {
                    if (szFrm.nscnList.Count > 0)
                    {
                        nscnList = szFrm.nscnList;
                    }

                }
            };
            szFrm.ShowDialog();
        }

        /// <summary>
        /// The mapping link is usable only while translation is ticked. The worker disables the
        /// link during a run and enables it again afterwards, whatever the tick.
        /// </summary>
        private void checkBoxCNAddress_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCNAddress.Checked == true)
            {
                linkLabel4.Enabled = true;
            }
            else
            {
                linkLabel4.Enabled = false;
            }
        }
        #endregion
    }
}
