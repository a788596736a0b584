using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using MailKit;
using Xunit;
using AsposeImapClient = Aspose.Email.Clients.Imap.ImapClient;

namespace DorreRen.Tests
{
    /// <summary>
    /// The IMAP stand-in (dovecot) started for the tests of this class, and stopped after them.
    /// </summary>
    public sealed class ImapServer : IDisposable
    {
        public const string User = "ann.lee@example.test";
        public const string Password = "secret";
        readonly string folder = Path.Combine(Path.GetTempPath(), "dorreren-imap-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public ImapServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            TestEnvironment.RunScript("imap", "start.sh", folder + " " + Port + " " + User + " " + Password);
        }

        public int Port { get; }

        /// <summary>
        /// The folder that holds the server's mailboxes.
        /// </summary>
        public string Folder
        {
            get { return folder; }
        }

        public void Dispose()
        {
            TestEnvironment.RunScript("imap", "stop.sh", folder);
        }
    }

    /// <summary>
    /// The Gmail / IMAP migration dialog's worker against the IMAP stand-in.
    /// </summary>
    public class MigrateToGmailTests : IClassFixture<ImapServer>
    {
        readonly ImapServer server;

        public MigrateToGmailTests(ImapServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Runs the dialog's worker on the checked folders of the database, once each run, and
        /// returns the log rows of the last run.
        /// </summary>
        savingLogProgress[] Migrate(string[] folders, string database = null, int runs = 1)
        {
            using (var main = TestEnvironment.OpenSample())
            using (var client = new AsposeImapClient("127.0.0.1", server.Port, ImapServer.User, ImapServer.Password, Aspose.Email.Clients.SecurityOptions.None))
            {
                if (database != null)
                {
                    main.sourceFileListData.Clear();
                    main.AddFiles(new[] { database });
                }
                TestEnvironment.CheckFolders(main, folders);
                using (var dialog = new MigrateToGmail { imapclientservices = client, sourceFileListData = main.sourceFileListData, treeView = main.treeView1, tempPath = main.tempPath,
                    MailBoxList = new System.Collections.Generic.List<string> { ImapServer.User }, defaultusername = ImapServer.User, sqldata = main.sqldata, SoftwareAs = "Demo" })
                {
                    TestEnvironment.Load(dialog);
                    var log = (BrightIdeasSoftware.FastObjectListView)typeof(MigrateToGmail).GetField("fastObjectListView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    var status = (Label)typeof(MigrateToGmail).GetField("toolStripStatusL1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    var cancel = (Button)typeof(MigrateToGmail).GetField("buttonCancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    EventHandler clickCancel = (sender, e) => typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cancel, new object[] { EventArgs.Empty });
                    for (int run = 0; run < runs; run++)
                    {
                        // every run but the last is cancelled by the user as soon as it shows its first folder
                        if (run == runs - 1)
                        {
                            status.TextChanged -= clickCancel;
                        }
                        else if (run == 0)
                        {
                            status.TextChanged += clickCancel;
                        }
                        log.ClearObjects();
                        typeof(MigrateToGmail).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null });
                    }
                    return log.Objects.Cast<savingLogProgress>().ToArray();
                }
            }
        }

        string[] Subjects(string mailbox)
        {
            using (var client = new MailKit.Net.Imap.ImapClient())
            {
                client.Connect("127.0.0.1", server.Port, MailKit.Security.SecureSocketOptions.None);
                client.Authenticate(ImapServer.User, ImapServer.Password);
                var folder = client.GetFolder(mailbox);
                folder.Open(FolderAccess.ReadOnly);
                return folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).ToArray();
            }
        }

        [Fact]
        public void CheckedFoldersBecomeMailboxesWithTheirMessages()
        {
            Migrate(new[] { "($Inbox)", "($Sent)" });
            Assert.Equal(new[] { "Quarterly report", "Minutes attached", "Newsletter February" }, Subjects("sample/Inbox"));
            Assert.Equal(new[] { "Re: Quarterly report" }, Subjects("sample/Sent"));
        }

        [Fact]
        public void ARunAfterACancelMigratesAndARejectedUploadIsNotCounted()
        {
            string database = Path.Combine(TestEnvironment.NewFolder(), "again.nsf");
            File.Copy(TestEnvironment.SamplePath, database);
            Migrate(new[] { "($Sent)" }, database, 2);
            Assert.Equal(new[] { "Re: Quarterly report" }, Subjects("again/Sent"));

            // the mailbox can no longer be written to: the server refuses the upload
            foreach (var dir in Directory.GetDirectories(Path.Combine(server.Folder, "mail", ImapServer.User, "again", "Sent")))
            {
                System.Diagnostics.Process.Start("chmod", "a-w " + dir).WaitForExit();
            }
            var row = Migrate(new[] { "($Sent)" }, database).Single();
            Assert.Equal(1, row.loaded_message_count);
            Assert.Equal(0, row.saved_message_count);
        }

        [Fact]
        public void ANestedFolderBecomesANestedMailbox()
        {
            Migrate(new[] { "Projects\\Alpha" });
            Assert.Equal(new[] { "Alpha kick-off" }, Subjects("sample/Projects/Alpha"));
        }
    }
}
