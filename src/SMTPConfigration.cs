/*
 * Maps Lotus Notes CN addresses to SMTP addresses in a form backed by SQLite. On load it shows the
 * stored rows and starts a background scan of every document in each source Notes database. The
 * scan gathers "from", "Sendto", "CopyTo" and "BlindCopyTo" entries that contain "CN=", and each
 * CN it has not seen before is added to the list, the table and the view. The user edits one
 * mapping in a dialog opened by a click or Enter, exports the list as quoted CSV, or uploads a CSV
 * whose rows overwrite the SMTP address of matching CN entries on a worker thread. nscnList is
 * shared by the UI thread and the workers, so it is guarded by nscnLock, and sqldata must hold an
 * open connection before Load runs.
 */
using BrightIdeasSoftware;
using Domino;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DorreRen
{
    public partial class SMTPConfigration : Form
    {
        /// <summary>
        /// The mapping dialog while it is open; a null value means none is open, and ColumnMapping
        /// opens a new dialog only then.
        /// </summary>
        SMTPCNMapping szFrmMapping;
        public List<sourceFileList> sourceFileListData { get; set; }
        public NotesSession session { get; set; }
        public NotesDatabase database { get; set; }
        public SQLData sqldata { get; set; }
        public List<NSSMTPCN> nscnList { get; set; }
        /// <summary>
        /// Set by button2_Click on the UI thread and read by LoadDataUploading on its worker thread
        /// after the worker starts.
        /// </summary>
        string csvPath = "";
        /// <summary>
        /// Held while nscnList is read or changed, and while the database is written, by the scan
        /// worker, the upload worker and the edits.
        /// </summary>
        readonly object nscnLock = new object();
        public SMTPConfigration()
        {

            InitializeComponent();
        }

        private void button4_Click(object sender, EventArgs e)
        {

        }

        private void SMTPConfigration_Load(object sender, EventArgs e)
        {
            try
            {
                // Without an open connection nothing is loaded and no scan starts, so the view
                // stays empty.
                if (sqldata != null && sqldata.sqlite_conn != null)
                {
                    nscnList = sqldata.GetSMTPCNList();
                    objectListView1.AddObjects(nscnList);
                    // Starts the Notes scan right away. Any exception it throws here, such as a
                    // null sourceFileListData, is swallowed by the catch below.
                    buttonLoadCNList_Click(null, null);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Adds a CN address to the in-memory list, the database and the view, unless an entry with
        /// the same cn_address already exists. The match is exact and case-sensitive. This runs on
        /// the scan worker thread, so the view update is posted through button2, which belongs
        /// to the UI thread; it is not waited for, as the UI thread may be waiting for nscnLock.
        /// </summary>
        private void checkCNDB(NSSMTPCN data)
        {
            lock (nscnLock)
            {
                bool isExit = false;
                foreach (NSSMTPCN row in nscnList)
                {
                    // Exact string compare, so "CN=A/O=B" and "cn=a/o=b" are kept as two entries.
                    if (row.cn_address == data.cn_address)
                    {
                        isExit = true;
                        break;
                    }
                }
                if (!isExit)
                {
                    nscnList.Add(data);
                    // The new row is stored with an empty smtp_address, because AddCNSMTP turns
                    // null into "".
                    sqldata.AddCNSMTP(data);
                    if (button2.InvokeRequired)
                    {
                        button2.BeginInvoke((MethodInvoker)delegate ()
                        {
                            objectListView1.AddObject(data);
                        });
                    }
                    else
                    {
                        objectListView1.AddObject(data);
                    }
                }
            }
        }
        private void ExtractCNList(object o)
        {
            if (o != null)
            {
                try
                {
                    // GetItemValue results are expected to be object arrays. Anything else fails
                    // the cast and is dropped by the outer catch.
                    object[] arrilList = (object[])o;
                    if (arrilList.Count() > 0)
                    {
                        foreach (var row in arrilList)
                        {
                            if (row != null)
                            {
                                String from = row.ToString();
                                if (!string.IsNullOrEmpty(from))
                                {
                                    try
                                    {
                                        if (from.Contains(@"CN="))
                                        {
                                            NSSMTPCN sz = new NSSMTPCN();
                                            sz.cn_address = from;
                                            checkCNDB(sz);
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

                catch
                {

                }
            }

        }
        /// <summary>
        /// Runs on a BackgroundWorker thread. The first record is the header and every later record
        /// is one mapping. Each mapping only updates an existing CN entry through
        /// ChangeMappingField, so a CN that is not already in nscnList is ignored. At the end the
        /// list and the view are reloaded from the database.
        /// </summary>
        public void LoadDataUploading(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            try
            {
                using (CsvReader reader = new CsvReader(csvPath, Encoding.Default))
                {
                    int i = 0;
                    int cnindex = 0, smtpindex = 0;

                    while (reader.ReadNextRecord())
                    {
                        // Record 0 is the header. The column positions it finds are used for every
                        // later record.
                        if (i == 0)
                        {
                            int d = 0;
                            // A header with fewer than two fields, or without a "cn_address" or
                            // "smtp_address" column, leaves that index at 0. Both values are then
                            // read from the first column.
                            if (reader.Fields.Count >= 2)
                            {
                                foreach (string f1 in reader.Fields)
                                {
                                    // Exact, case-sensitive match on the header text. For example,
                                    // the header "smtp_address","cn_address" gives smtpindex 0 and
                                    // cnindex 1.
                                    if (f1 == "cn_address")
                                    {
                                        cnindex = d;

                                    }
                                    if (f1 == "smtp_address")
                                    {
                                        smtpindex = d;

                                    }
                                    d++;
                                }
                            }
                        }
                        else
                        {

                            try
                            {
                                // A record shorter than the header throws here. The catch below
                                // skips that record only.
                                string cn = reader.Fields[cnindex];
                                string smtp = reader.Fields[smtpindex];
                                ChangeMappingField(cn, smtp);
                                if (button2.InvokeRequired)
                                {
                                    button2.Invoke((MethodInvoker)delegate ()
                                    {
                                        // i counts records including the header, so the first data
                                        // record shows as 1.
                                        label1.Text = "uploading process : " + i.ToString() + "";
                                    });
                                }
                                else
                                {
                                    label1.Text = "uploading process : " + i.ToString() + "";
                                }

                            }
                            catch
                            {

                            }
                        }
                        i++;
                    }
                }
                lock (nscnLock)
                {
                    // The list is rebuilt from the database, so the view matches what was stored,
                    // not the in-memory edits.
                    nscnList = sqldata.GetSMTPCNList();
                }
                if (button2.InvokeRequired)
                {
                    button2.Invoke((MethodInvoker)delegate ()
                    {
                        objectListView1.ClearObjects();
                        objectListView1.AddObjects(nscnList);
                        label1.Text = "uploading process completed";
                    });
                }
                else
                {
                    objectListView1.ClearObjects();
                    objectListView1.AddObjects(nscnList);
                    label1.Text = "uploading process completed";
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-record try ends the upload with this message and
                // leaves the view unchanged.
                MessageBox.Show("Error : " + ex.Message + " (Please close CSV File)");
            }

        }
        /// <summary>
        /// Runs on a BackgroundWorker thread. It walks every document of each source database in
        /// order and feeds four address items to ExtractCNList. After each document it updates the
        /// progress bar and label through the UI thread. Any exception stops the whole scan
        /// silently.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            {
                if (sourceFileListData != null)
                {
                    try
                    {
                        foreach (sourceFileList row in sourceFileListData)
                        {
                            if (row != null)
                            {
                                NotesDatabase mails = row.notesDatabase;
                                if (mails != null)
                                {
                                    var documents = mails.AllDocuments;
                                    if (documents != null)
                                    {
                                        // The count sets progressBar1.Maximum, so Value can reach
                                        // it exactly on the last document.
                                        int counter = documents.Count;

                                        if (button2.InvokeRequired)
                                        {
                                            button2.Invoke((MethodInvoker)delegate ()
                                            {
                                                progressBar1.Maximum = counter;
                                                label1.Text = "Please wait loading cn list";
                                            });
                                        }
                                        else
                                        {
                                            progressBar1.Maximum = counter;
                                            label1.Text = "Please wait loading cn list";
                                        }
                                        // GetNthDocument is 1-based here: documents 1 to counter
                                        // are read, so 3 documents give calls 1, 2 and 3.
                                        for (int rowCount = 1; rowCount <= counter; rowCount++)
                                        {
                                            var document1 = documents.GetNthDocument(rowCount);
                                            ExtractCNList(document1.GetItemValue("from"));
                                            ExtractCNList(document1.GetItemValue("Sendto"));
                                            ExtractCNList(document1.GetItemValue("CopyTo"));
                                            ExtractCNList(document1.GetItemValue("BlindCopyTo"));

                                            if (button2.InvokeRequired)
                                            {
                                                button2.Invoke((MethodInvoker)delegate ()
                                                {
                                                    progressBar1.Value = rowCount;
                                                    label1.Text = "Please wait loading list from files (" + rowCount.ToString() + "/" + counter.ToString() + ")";
                                                });
                                            }
                                            else
                                            {
                                                progressBar1.Value = rowCount;
                                                label1.Text = "Please wait loading list from files (" + rowCount.ToString() + "/" + counter.ToString() + ")";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (button2.InvokeRequired)
                        {
                            button2.Invoke((MethodInvoker)delegate ()
                            {
                                // The bar is reset to 0 after each scan, and the last label tells
                                // the user the scan is done.
                                progressBar1.Value = 0;
                                label1.Text = "CN Scanning process completed";
                            });
                        }
                        else
                        {
                            progressBar1.Value = 0;
                            label1.Text = "CN Scanning process completed";
                        }

                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// A new worker is started on each call, so clicking again while a scan runs starts a
        /// second scan. Duplicates are still filtered in checkCNDB under the lock.
        /// </summary>
        private void buttonLoadCNList_Click(object sender, EventArgs e)
        {
            if (sourceFileListData.Count > 0)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += LoadData;
                worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Sets destination as the SMTP address of every entry whose cn_address equals source
        /// exactly, and stores each change with EditCNSMTP. When nscnList is empty, nothing
        /// happens.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            if (nscnList.Count > 0)
            {
                // The rows are walked in a copy and stored under nscnLock; the redraw waits for
                // the UI thread, so it runs outside the lock.
                NSSMTPCN[] rows;
                lock (nscnLock)
                {
                    rows = nscnList.ToArray();
                }
                foreach (NSSMTPCN row in rows)
                {
                    if (row.cn_address == source)
                    {
                        row.smtp_address = destination;
                        lock (nscnLock)
                        {
                            sqldata.EditCNSMTP(row);
                        }
                        objectListView1.RefreshObject(row);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the selected row: the first column is the SMTP address and SubItems[1] is the CN,
        /// following the column order set in the designer. With no selection, the first row is
        /// selected.
        /// </summary>
        public void ColumnMapping()
        {
            string cn_address;
            string smtp_address;
            if (objectListView1.Items.Count > 0)
            {
                if (objectListView1.SelectedItem == null)
                {
                    objectListView1.Items[0].Selected = true;
                    objectListView1.Select();
                }

                if (objectListView1.SelectedItem != null)
                {
                    smtp_address = objectListView1.SelectedItem.Text;
                    cn_address = objectListView1.SelectedItem.SubItems[1].Text;


                    // Rows with an empty CN cannot be edited. The szFrmMapping check stops a
                    // second dialog while one is open.
                    if (cn_address != "" && nscnList.Count > 0)
                    {
                        if (szFrmMapping == null)
                        {
                            szFrmMapping = new SMTPCNMapping();
                            szFrmMapping.cn_address = cn_address;
                            szFrmMapping.smtp_address = smtp_address;
                            szFrmMapping.StartPosition = FormStartPosition.CenterParent;
                            // The handler applies the values from the dialog only when it reports
                            // changeAction. It always clears szFrmMapping, so the next click can
                            // open a new dialog.
                            szFrmMapping.FormClosed += (_, arg) =>
                            {
                                if (szFrmMapping != null && szFrmMapping.changeAction == true)
                                {
                                    cn_address = szFrmMapping.cn_address;
                                    smtp_address = szFrmMapping.smtp_address;
                                    ChangeMappingField(cn_address, smtp_address);
                                }
                                szFrmMapping = null;
                            };
                            // ShowDialog is modal, so the handler above has run by the time this
                            // returns.
                            szFrmMapping.ShowDialog();
                        }
                    }
                }
            }
        }

        private void objectListView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Return is 13, the carriage return that Enter produces in KeyPress.
            if(e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
            }
        }

        private void objectListView1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// Writes each public property of T, found by reflection, as a double-quoted field joined
        /// by commas. For example, two properties with values a and b give the line "a","b". The
        /// header line of property names is written only when the file is new. If the file already
        /// exists, rows are appended below the existing content.
        /// </summary>
        public static void ExportCsv<T>(List<T> genericList, string csvPath)
        {
            var sb = new StringBuilder();
            var separator = '"';
            var headers = "";
            PropertyInfo[] properties = typeof(T).GetProperties();
            if (!File.Exists(csvPath))
            {
                
                File.Create(csvPath).Close();
                foreach (PropertyInfo prop in typeof(T).GetProperties())
                {
                    headers = headers + separator + prop.Name.Trim() + separator + ",";
                }

                // Drops the trailing comma that the loop leaves after the last field.
                headers = headers.Substring(0, headers.Length - 1);
                sb.AppendLine(headers);
                StreamWriter sr = new StreamWriter(csvPath, true);
                sr.Write(sb.ToString());
                sr.Close();
            }
            foreach (var value in genericList)
            {
                sb = new StringBuilder();
                var line = "";
                foreach (PropertyInfo prop in properties)
                {
                    line = line + separator + prop.GetValue(value, null).ToString().Trim() + separator + ",";
                }
                line = line.Substring(0, line.Length - 1);
                sb.AppendLine(line);

                // The file is opened in append mode and closed again for each row.
                StreamWriter sw = new StreamWriter(csvPath, true);
                sw.Write(sb.ToString());
                sw.Close();
            }

        }


        private void button1_Click(object sender, EventArgs e)
        {

            string folderName = "";
            FolderBrowserDialog f = new FolderBrowserDialog();
            if (f.ShowDialog() == DialogResult.OK)
            {

                folderName = f.SelectedPath;
                // The file name is fixed, so exporting twice to the same folder appends a second
                // copy of the rows to the same file.
                folderName = Path.Combine(folderName, "cn_smtp_list.csv");
                lock (nscnLock)
                {
                    // Held so that the scan worker cannot add rows while the list is being
                    // written.
                    ExportCsv(nscnList, folderName);
                }
                if (File.Exists(folderName))
                {
                    // Opens the exported file with the program associated with .csv files.
                    Process.Start(folderName);
                    MessageBox.Show("Download CSV File FOrmat Successfully");
                }
            }


        }

        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog o = new OpenFileDialog();
            o.Filter = "CSV File |*.csv;";
            o.Title = "Please select an csv File";
            if (o.ShowDialog() == DialogResult.OK)
            {
                csvPath = o.FileName;
                label1.Text = "Please wait uploading csv file data";
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += LoadDataUploading;
                worker.RunWorkerAsync();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}
