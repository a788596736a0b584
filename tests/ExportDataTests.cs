using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using MimeKit;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The export dialog's worker, run on the sample database in each mode.
    /// </summary>
    public class ExportDataTests
    {
        /// <summary>
        /// Opens the dialog as the main window does, checks the folders, picks the mode and runs the worker;
        /// returns the output folder of the sample store.
        /// </summary>
        internal static string Export(MainForm main, string mode, string[] folders, bool merge = false)
        {
            TestEnvironment.CheckFolders(main, folders);
            string destination = TestEnvironment.NewFolder();
            using (var dialog = new ExportData { treeView = main.treeView1, sourceFileListData = main.sourceFileListData, SoftwareAs = "Demo", tempPath = main.tempPath, sqldata = main.sqldata })
            {
                TestEnvironment.Load(dialog);
                Set(dialog, "destinationPath", destination);
                Set(dialog, "export_mode", mode);
                ((CheckBox)Get(dialog, "checkBoxMerge")).Checked = merge;
                try
                {
                    typeof(ExportData).GetMethod("bw_DoWorkSaveMailbox", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null });
                }
                catch (TargetInvocationException e) when (e.InnerException is System.ComponentModel.Win32Exception)
                {
                    // the last step opens the output folder; Mono can't open a folder through the shell
                }
            }
            return Path.Combine(destination, "sample");
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        static string[] Files(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void EmlWritesAFilePerItem()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "eml", new[] { "($Inbox)", "($Contacts)", "Projects\\Alpha" });
                Assert.Equal(new[] { "Contacts/000001.eml", "Contacts/000002.eml", "Inbox/000001.eml", "Inbox/000002.eml", "Inbox/000003.eml", "Projects/Alpha/000001.eml" }, Files(output));
                Assert.Equal("Quarterly report", MimeMessage.Load(Path.Combine(output, "Inbox", "000001.eml")).Subject);
            }
        }
    
        [Fact]
        public void EmlxAndHtmlSkipTypedItemsInHtml()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "emlx", new[] { "($Sent)" });
                string emlx = File.ReadAllText(Path.Combine(output, "Sent", "000001.emlx"));
                Assert.Contains("Subject: Re: Quarterly report", emlx);
                Assert.EndsWith("</plist>\n", emlx);

                output = Export(main, "html", new[] { "($Sent)", "($Contacts)", "($Calendar)", "($Tasks)" });
                Assert.Equal(new[] { "Sent/000001.html" }, Files(output).Where(f => f.EndsWith(".html")));
                Assert.Contains("Thanks Bob, looks good.", File.ReadAllText(Path.Combine(output, "Sent", "000001.html")));
            }
        }

        [Fact]
        public void MboxPerFolderAndMerged()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "mbox", new[] { "($Inbox)", "($Sent)" });
                Assert.Equal(3, Count(Path.Combine(output, "Inbox", "Inbox.mbox")));
                Assert.Equal(1, Count(Path.Combine(output, "Sent", "Sent.mbox")));

                output = Export(main, "mbox", new[] { "($Inbox)", "($Sent)" }, merge: true);
                Assert.Equal(4, Count(output + ".mbox"));
            }
        }

        static int Count(string mbox)
        {
            using (var stream = File.OpenRead(mbox))
            {
                var parser = new MimeParser(stream, MimeFormat.Mbox);
                int count = 0;
                while (!parser.IsEndOfStream)
                {
                    parser.ParseMessage();
                    count++;
                }
                return count;
            }
        }

        [Fact]
        public void DxlWritesADocumentPerFile()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "dxl", new[] { "($Inbox)" });
                var files = Files(output);
                Assert.Equal(3, files.Length);
                Assert.Contains("Inbox/0A1B2C3D4E5F60718293A4B5C6D7E8F1 - 1.dxl", files);
                Assert.Contains("<item name=\"Subject\"><text>Quarterly report</text></item>", File.ReadAllText(Path.Combine(output, files.First(f => f.Contains("0A1B")))));
            }
        }

        [Fact]
        public void PdfRendersTheMessage()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "pdf", new[] { "Projects\\Alpha" });
                byte[] pdf = File.ReadAllBytes(Path.Combine(output, "Projects", "Alpha", "000001.pdf"));
                Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
                Assert.True(pdf.Length > 1000);
            }
        }

        [Fact]
        public void TheTrialExportsThirtyItemsAFolder()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "big.nsf");
            File.WriteAllText(path, "<database title='big'><view name='($Inbox)'>" + string.Concat(Enumerable.Range(1, 35).Select(i =>
                "<document form='Memo'><item name='From'><text>a@example.test</text></item><item name='Subject'><text>Mail " + i + "</text></item></document>")) + "</view></database>");
            using (var main = TestEnvironment.OpenSample())
            {
                main.sourceFileListData.Clear();
                main.treeView1.Nodes.Clear();
                main.AddFiles(new[] { path });
                string output = Path.Combine(Path.GetDirectoryName(Export(main, "eml", new[] { "($Inbox)" })), "big");
                Assert.Equal(30, Files(output).Length);
            }
        }
    
        [Fact]
        public void MsgKeepsTheMessageAndTheTaskFields()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "msg", new[] { "($Inbox)", "($Tasks)" });
                var mail = MapiMessage.FromFile(Path.Combine(output, "Inbox", "000002.msg"));
                Assert.Equal("IPM.Note", mail.MessageClass);
                Assert.Equal("Minutes attached", mail.Subject);
                Assert.Equal("carol@example.test", mail.SenderEmailAddress);
                Assert.Equal("Ann Lee", mail.Recipients.Single().DisplayName);
                Assert.Equal(MapiRecipientType.MAPI_TO, mail.Recipients.Single().RecipientType);
                Assert.Contains("Please find the minutes attached.", mail.BodyHtml);
                Assert.Equal(new System.DateTime(2024, 2, 2, 8, 15, 0, System.DateTimeKind.Utc), mail.DeliveryTime.ToUniversalTime());
                Assert.Equal("minutes.txt", mail.Attachments.Single().FileName);
                Assert.StartsWith("Minutes of the meeting", Encoding.UTF8.GetString(mail.Attachments.Single().BinaryData));
                var cc = MapiMessage.FromFile(Path.Combine(output, "Inbox", "000001.msg")).Recipients.Single(r => r.RecipientType == MapiRecipientType.MAPI_CC);
                Assert.Equal("dave@example.test", cc.EmailAddress);

                var task = (MapiTask)MapiMessage.FromFile(Path.Combine(output, "Tasks", "000001.msg")).ToMapiMessageItem();
                Assert.Equal("Prepare slides", task.Subject);
                Assert.Equal(new System.DateTime(2024, 2, 5), task.StartDate.Date);
                Assert.Equal(new System.DateTime(2024, 2, 9), task.DueDate.Date);
            }
        }

        [Fact]
        public void VcfAndIcsHoldTheNotesValues()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "vcf", new[] { "($Contacts)", "($Inbox)" });
                Assert.Equal(new[] { "Contacts/000001.vcf", "Contacts/000002.vcf" }, Files(output));
                string card = File.ReadAllText(Path.Combine(output, "Contacts", "000001.vcf"));
                Assert.Contains("N:Smith;Bob;;;", card);
                Assert.Contains("ORG:Acme Ltd;", card);
                Assert.Contains("TITLE:Controller", card);
                Assert.Single(card.Split('\n'), l => l.StartsWith("TEL;TYPE=WORK,VOICE:+44 20 7946 0001"));
                Assert.Contains("EMAIL;TYPE=INTERNET,PREF:bob.smith@acme.test", card);
                Assert.Contains("ADR;TYPE=WORK:;;1 High Street;London;;EC1A 1AA;United Kingdom", card);
                Assert.Contains("ADR;TYPE=HOME:;;5 Park Lane;London;;W1K 1AA;United Kingdom", card);

                output = Export(main, "ics", new[] { "($Calendar)" });
                string ics = File.ReadAllText(Path.Combine(output, "Calendar", "000001.ics")).Replace("\r\n ", "");
                Assert.Contains("DTSTART:20240212T090000Z", ics);
                Assert.Contains("DTEND:20240212T103000Z", ics);
                Assert.Contains("SUMMARY:Budget review", ics);
                Assert.Contains("LOCATION:Room 4", ics);
                Assert.Contains("mailto:carol@example.test", ics);
            }
        }
    
        [Fact]
        public void PstHoldsEachFolderWithItsMessages()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string output = Export(main, "pst", new[] { "($Inbox)", "Projects", "Projects\\Alpha", "($Contacts)" });
                using (var store = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(output + ".pst", false))
                {
                    var root = store.RootFolder;
                    var inbox = root.EnumerateFolders().Single(f => f.DisplayName == "Inbox");
                    Assert.Equal(new[] { "Quarterly report", "Minutes attached", "Newsletter February" }, inbox.EnumerateMapiMessages().Select(m => m.Subject));
                    Assert.All(inbox.EnumerateMapiMessages(), m => Assert.Equal("IPM.Note", m.MessageClass));
                    var alpha = root.EnumerateFolders().Single(f => f.DisplayName == "Projects").EnumerateFolders().Single(f => f.DisplayName == "Alpha");
                    Assert.Equal("Alpha kick-off", alpha.EnumerateMapiMessages().Single().Subject);
                    var contacts = root.EnumerateFolders().Single(f => f.DisplayName == "Contacts").EnumerateMapiMessages().ToList();
                    Assert.Equal(2, contacts.Count);
                    var bob = (MapiContact)contacts[0].ToMapiMessageItem();
                    Assert.Equal("Smith", bob.NameInfo.Surname);
                    Assert.Equal("Acme Ltd", bob.ProfessionalInfo.CompanyName);
                    Assert.Equal("London", bob.PhysicalAddresses.WorkAddress.City);
                }
            }
        }

        [Fact]
        public void EachAttachmentOfAMessageXmlKeepsItsOwnFile()
        {
            using (var main = TestEnvironment.OpenSample())
            using (var dialog = new ExportData())
            {
                var message = NotesMailItemsTests.Build(main, "($Inbox)", 2);
                message.Attachments.Add("second.txt", Encoding.UTF8.GetBytes("second file"));
                string folder = TestEnvironment.NewFolder();
                typeof(ExportData).GetMethod("CreateOLMMessageXML", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { Path.Combine(folder, "m.xml"), message, folder, folder });
                var saved = Directory.GetFiles(folder).Where(f => !f.EndsWith(".xml")).Select(File.ReadAllText).ToList();
                Assert.Equal(2, saved.Count);
                Assert.Contains(saved, t => t.StartsWith("Minutes of the meeting"));
                Assert.Contains("second file", saved);
            }
        }
    }
}
