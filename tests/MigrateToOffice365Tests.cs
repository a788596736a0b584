using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The Office 365 migration dialog's worker against the Office 365 stand-in.
    /// </summary>
    public class MigrateToOffice365Tests : IClassFixture<Office365Server>
    {
        readonly Office365Server server;

        public MigrateToOffice365Tests(Office365Server server)
        {
            this.server = server;
        }

        static MethodInfo Method(string name)
        {
            return typeof(MigrateToOffice365).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Opens the dialog as the main window does with the folders checked, lets setup change it, and runs the
        /// worker; the dialog signs in itself.
        /// </summary>
        void Migrate(string[] folders, Action<MainForm, MigrateToOffice365> setup = null)
        {
            using (var main = TestEnvironment.OpenSample())
            {
                TestEnvironment.CheckFolders(main, folders);
                using (var dialog = new MigrateToOffice365
                {
                    _access_paramiter = new AccessParameters { ClientId = Office365Server.ClientId, TenantId = "common" },
                    MailBoxList = new System.Collections.Generic.List<string> { "ann.lee@contoso.test" },
                    defaultusername = "ann.lee@contoso.test",
                    sourceFileListData = main.sourceFileListData,
                    treeView = main.treeView1,
                    tempPath = main.tempPath,
                    sqldata = main.sqldata,
                    SoftwareAs = "Demo"
                })
                {
                    TestEnvironment.Load(dialog);
                    setup?.Invoke(main, dialog);
                    Method("LoadData").Invoke(dialog, new object[] { null, null });
                }
            }
        }

        string[] Files(string mailbox, string folder)
        {
            string path = Path.Combine(server.Data, mailbox, folder);
            return Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).OrderBy(f => f).ToArray() : new string[0];
        }

        [Fact]
        public void MailContactsAppointmentsAndTasksLandInTheirFolders()
        {
            Migrate(new[] { "($Inbox)", "Projects\\Alpha", "($Contacts)", "($Calendar)", "($Tasks)" });
            const string mailbox = "ann.lee@contoso.test";
            Assert.Equal(3, Files(mailbox, "Inbox").Length);
            Assert.Contains("Subject: Quarterly report", File.ReadAllText(Path.Combine(server.Data, mailbox, "Inbox", "000001.eml")));
            Assert.Equal(new[] { "000001.eml" }, Files(mailbox, Path.Combine("Projects", "Alpha")));
            Assert.Equal(new[] { "000001.xml", "000002.xml" }, Files(mailbox, "Contacts"));
            Assert.Contains("<t:Surname>Smith</t:Surname>", File.ReadAllText(Path.Combine(server.Data, mailbox, "Contacts", "000001.xml")));
            // the first appointment has iCalendar text, the second is saved from its fields
            Assert.Equal(new[] { "000001.ics", "000002.xml" }, Files(mailbox, "Calendar"));
            Assert.Contains("<t:Location>Dental clinic</t:Location>", File.ReadAllText(Path.Combine(server.Data, mailbox, "Calendar", "000002.xml")));
            Assert.Contains("<t:Subject>Prepare slides</t:Subject>", File.ReadAllText(Path.Combine(server.Data, mailbox, "Tasks", "000001.xml")));
        }

        [Fact]
        public void AMappedSourceAndRenamedFoldersLandInTheOtherMailbox()
        {
            string settings = TestEnvironment.NewFolder();
            Environment.SetEnvironmentVariable("LOCALAPPDATA", settings);
            File.WriteAllText(Path.Combine(settings, "FolderMapping.ini"), "($Sent)=Sent Mail\n");
            Migrate(new[] { "($Sent)" }, (main, dialog) =>
            {
                main.sourceFileListData[0].Mailbox = "other@contoso.test";
                // the folder mapping dialog opens when the box is ticked; OK keeps the pairs it shows
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var mapping = Application.OpenForms.OfType<FolderMappingReplace>().FirstOrDefault();
                    if (mapping != null)
                    {
                        timer.Stop();
                        typeof(FolderMappingReplace).GetMethod("buttonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mapping, new object[] { null, EventArgs.Empty });
                    }
                };
                timer.Start();
                dialog.Controls.Find("checkBoxMappingFolder", true).OfType<CheckBox>().Single().Checked = true;
                timer.Dispose();
            });
            Assert.Equal(new[] { "000001.eml" }, Files("other@contoso.test", "Sent Mail"));
            Assert.Empty(Files("ann.lee@contoso.test", "Sent Mail"));
        }

        [Fact]
        public void ASecondRunIgnoringUploadedItemsUploadsNothingAndKeepsTheLog()
        {
            string settings = TestEnvironment.NewFolder();
            Environment.SetEnvironmentVariable("LOCALAPPDATA", settings);
            const string mailbox = "carl.doe@contoso.test";
            Migrate(new[] { "($Inbox)" }, (main, dialog) => main.sourceFileListData[0].Mailbox = mailbox);
            string[] uploaded = Files(mailbox, "Inbox");
            Assert.Equal(3, uploaded.Length);
            Migrate(new[] { "($Inbox)" }, (main, dialog) =>
            {
                main.sourceFileListData[0].Mailbox = mailbox;
                dialog.Controls.Find("checkBoxIgnoreItems", true).OfType<CheckBox>().Single().Checked = true;
            });
            Assert.Equal(uploaded, Files(mailbox, "Inbox"));
            var log = LogWriter.ReadLogCsvFile(Path.Combine(settings, "_nsfLogs", "o365+sample+" + mailbox, "Inbox.csv"));
            Assert.Equal(new[] { "1", "2", "3" }, log.Select(i => i.ItemsId));
            Assert.Equal("Quarterly report--IPM.Note", log[0].ItemsSubject);
            Assert.Equal("Upload From (sample.nsf ==To=> " + mailbox + ")", log[0].comments);
        }

        [Fact]
        public void AFailedSignInEndsTheRun()
        {
            bool waitedOn = false;
            var deadline = DateTime.Now.AddSeconds(20);
            using (var closer = new Timer { Interval = 200 })
            {
                Migrate(new[] { "($Sent)" }, (main, dialog) =>
                {
                    dialog._access_paramiter = new AccessParameters { ClientId = "not-registered", TenantId = "common" };
                    closer.Tick += (s, e) =>
                    {
                        // the user closes each error message
                        foreach (var box in Application.OpenForms.OfType<Form>().Where(f => !(f is MainForm) && !(f is MigrateToOffice365)).ToList())
                        {
                            box.Close();
                        }
                        // a run still waiting for the sign-in is let go, and the test fails
                        if (DateTime.Now > deadline)
                        {
                            waitedOn = true;
                            typeof(MigrateToOffice365).GetField("ews_refresh", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, false);
                        }
                    };
                    closer.Start();
                });
            }
            Assert.False(waitedOn);
            Assert.Empty(Files("ann.lee@contoso.test", "Sent"));
        }
    }
}
