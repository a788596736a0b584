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

        void Migrate(string[] folders)
        {
            using (var main = TestEnvironment.OpenSample())
            using (var client = new AsposeImapClient("127.0.0.1", server.Port, ImapServer.User, ImapServer.Password, Aspose.Email.Clients.SecurityOptions.None))
            {
                TestEnvironment.CheckFolders(main, folders);
                using (var dialog = new MigrateToGmail { imapclientservices = client, sourceFileListData = main.sourceFileListData, treeView = main.treeView1, tempPath = main.tempPath,
                    MailBoxList = new System.Collections.Generic.List<string> { ImapServer.User }, defaultusername = ImapServer.User, sqldata = main.sqldata, SoftwareAs = "Demo" })
                {
                    TestEnvironment.Load(dialog);
                    typeof(MigrateToGmail).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null });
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
        public void ANestedFolderBecomesANestedMailbox()
        {
            Migrate(new[] { "Projects\\Alpha" });
            Assert.Equal(new[] { "Alpha kick-off" }, Subjects("sample/Projects/Alpha"));
        }
    }
}
