using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email;
using Aspose.Email.Mapi;
using MimeKit;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// NotesMailItems.CreateMapiMessage on the sample documents, and the files the messages are saved as.
    /// </summary>
    public class NotesMailItemsTests
    {
        internal static MapiMessage Build(MainForm main, string folder, int position, List<NSSMTPCN> map = null)
        {
            var source = main.sourceFileListData[0];
            var items = new NotesMailItems
            {
                notesDatabase = source.notesDatabase,
                exporter = source.exporter,
                tempPath = main.tempPath,
                FolderName = folder,
                translate_cn_smtp = map != null,
                nscnList = map
            };
            return items.CreateMapiMessage(source.notesDatabase.GetView(folder).AllEntries.GetNthEntry(position));
        }

        static MimeMessage SaveAsEml(MapiMessage message)
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "m.eml");
            message.Save(path, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
            return MimeMessage.Load(path);
        }

        [Fact]
        public void MailBecomesEmlWithHeadersBodyAndAttachment()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                var mail = SaveAsEml(Build(main, "($Inbox)", 1));
                Assert.Equal("Quarterly report", mail.Subject);
                Assert.Equal("Bob Smith", mail.From.Single().Name);
                Assert.Equal(new[] { "Ann Lee", "carol@example.test" }, mail.To.Select(m => m is MailboxAddress box ? box.Address : m.Name));
                Assert.Equal("dave@example.test", mail.Cc.Mailboxes.Single().Address);
                Assert.Equal(new System.DateTimeOffset(2024, 1, 31, 13, 25, 30, System.TimeSpan.Zero), mail.Date.ToUniversalTime());
                Assert.StartsWith("from mail.acme.test by mx.acme.test", mail.Headers[HeaderId.Received]);
                Assert.Contains("<a href=\"http://intranet.acme.test/q1\"", mail.HtmlBody);
                Assert.Contains("<td><p>Sales", mail.HtmlBody);

                var withFile = SaveAsEml(Build(main, "($Inbox)", 2));
                var attachment = (MimePart)withFile.Attachments.Single();
                Assert.Equal("minutes.txt", attachment.FileName);
                using (var data = new MemoryStream())
                {
                    attachment.Content.DecodeTo(data);
                    Assert.StartsWith("Minutes of the meeting", Encoding.UTF8.GetString(data.ToArray()));
                }

                // a body kept as MIME comes from its parts
                Assert.Contains("<h1>News of the month</h1>", SaveAsEml(Build(main, "($Inbox)", 3)).HtmlBody);
            }
        }

        [Fact]
        public void CNNamesAreMappedToSmtpAddressesWhenAsked()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                var map = new List<NSSMTPCN>
                {
                    new NSSMTPCN { cn_address = "CN=Bob Smith/O=Acme", smtp_address = "bob.smith@acme.test" },
                    new NSSMTPCN { cn_address = "CN=Ann Lee/O=Acme", smtp_address = "ann.lee@acme.test" }
                };
                var mapped = SaveAsEml(Build(main, "($Inbox)", 1, map));
                Assert.Equal("bob.smith@acme.test", mapped.From.Mailboxes.Single().Address);
                Assert.Equal("ann.lee@acme.test", mapped.To.Mailboxes.First().Address);
                Assert.IsType<GroupAddress>(SaveAsEml(Build(main, "($Inbox)", 1)).From.Single());
            }
        }

        [Fact]
        public void EmlxAndHtmlFiles()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                var message = Build(main, "($Inbox)", 1);
                string dir = TestEnvironment.NewFolder();
                string emlx = Path.Combine(dir, "m.emlx");
                message.Save(emlx, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                byte[] bytes = File.ReadAllBytes(emlx);
                int newline = System.Array.IndexOf(bytes, (byte)'\n');
                int count = int.Parse(Encoding.ASCII.GetString(bytes, 0, newline));
                var inner = MimeMessage.Load(new MemoryStream(bytes, newline + 1, count));
                Assert.Equal("Quarterly report", inner.Subject);
                string trailer = Encoding.UTF8.GetString(bytes, newline + 1 + count, bytes.Length - newline - 1 - count);
                Assert.StartsWith("<?xml", trailer);
                Assert.EndsWith("</plist>\n", trailer);

                string html = Path.Combine(dir, "m.html");
                message.Save(html, SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                string page = File.ReadAllText(html);
                Assert.Contains("<b>Subject:</b></td><td>Quarterly report", page);
                Assert.Contains("<b>Cc:</b></td><td>dave@example.test", page);
                Assert.Contains("<td><p>Sales", page);
            }
        }

        [Fact]
        public void MboxrdHoldsEachMessageAndQuotesFromLines()
        {
            using (var main = TestEnvironment.OpenSample())
            {
                string path = Path.Combine(TestEnvironment.NewFolder(), "m.mbox");
                var quoted = Build(main, "($Inbox)", 2);
                quoted.Body = "Hello\nFrom the office\n";
                using (var writer = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(path, true))
                {
                    writer.WriteMessage(Build(main, "($Inbox)", 1).ToMailMessage(new MailConversionOptions()));
                    writer.WriteMessage(quoted.ToMailMessage(new MailConversionOptions()));
                    writer.Dispose();
                }
                var parser = new MimeParser(File.OpenRead(path), MimeFormat.Mbox);
                var read = new List<MimeMessage>();
                while (!parser.IsEndOfStream)
                {
                    read.Add(parser.ParseMessage());
                }
                Assert.Equal(new[] { "Quarterly report", "Minutes attached" }, read.Select(m => m.Subject));
                Assert.Contains(">From the office", read[1].TextBody);
            }
        }
    
        [Fact]
        public void AMeetingByCategoryKeepsItsHeadersAndFields()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "meetings.nsf");
            File.WriteAllText(path, "<database title='m'><view name='Meetings by Category'><document form='Appointment'>"
                + "<item name='From'><text>carol@example.test</text></item><item name='Subject'><text>Planning</text></item>"
                + "<item name='Location'><text>Room 2</text></item></document></view></database>");
            using (var main = TestEnvironment.OpenSample())
            {
                main.sourceFileListData.Clear();
                main.AddFiles(new[] { path });
                var message = Build(main, "Meetings by Category", 1);
                Assert.Equal("Planning", message.Subject);
                Assert.Equal("carol@example.test", message.SenderEmailAddress);
                Assert.Contains("<b>Location:</b>Room 2", message.BodyHtml);
            }
        }

        [Fact]
        public void BodiesAreDecodedAndContactAddressesKept()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "decode.nsf");
            File.WriteAllText(path, "<database title='d'><view name='($Inbox)'>"
                                + "<document form='Memo'><item name='Subject'><text>Coded</text></item><item name='Body'><mime>\n"
                + "Content-Type: text/html; charset=utf-8\nContent-Transfer-Encoding: quoted-printable\n\n"
                + "&lt;p&gt;x=3D20y caf=C3=A9 long=&#13;\nword&lt;/p&gt;</mime></item></document></view>"
                + "<view name='($Contacts)'><document form='Person'><item name='LastName'><text>Fox</text></item>"
                + "<item name='HomeAddress'><text>7 Elm Road</text></item><item name='MailAddress'><text>fox@example.test</text></item>"
                + "</document></view></database>");
            using (var main = TestEnvironment.OpenSample())
            {
                main.sourceFileListData.Clear();
                main.AddFiles(new[] { path });
                string html = Build(main, "($Inbox)", 1).BodyHtml;
                Assert.Contains("x=20y", html);
                Assert.Contains("caf\u00e9", html);
                Assert.Contains("longword", html);
                var contact = (MapiContact)Build(main, "($Contacts)", 1).ToMapiMessageItem();
                Assert.Equal("7 Elm Road", contact.PhysicalAddresses.HomeAddress.Address);
            }
        }
    }
}
