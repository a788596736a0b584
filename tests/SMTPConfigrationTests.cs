using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The CN/SMTP map dialog: the scan of the databases, the CSV download and upload.
    /// </summary>
    public class SMTPConfigrationTests
    {
        static SMTPConfigration OpenDialog(MainForm main)
        {
            var dialog = new SMTPConfigration { sourceFileListData = main.sourceFileListData, sqldata = main.sqldata };
            dialog.nscnList = main.sqldata.GetSMTPCNList();
            return dialog;
        }

        static void Upload(SMTPConfigration dialog, string csv)
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "map.csv");
            File.WriteAllText(path, csv);
            typeof(SMTPConfigration).GetField("csvPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
            dialog.LoadDataUploading(null, null);
        }

        [Fact]
        public void ScanStoresEachCNOnceAndUploadMapsThem()
        {
            using (var main = TestEnvironment.OpenSample())
            using (var dialog = OpenDialog(main))
            {
                dialog.LoadData(null, null);
                dialog.LoadData(null, null);
                Assert.Equal(new[] { "CN=Ann Lee/O=Acme", "CN=Bob Smith/O=Acme" }, main.sqldata.GetSMTPCNList().Select(r => r.cn_address).OrderBy(c => c));
                Assert.Equal(2, dialog.nscnList.Count);

                Upload(dialog, "\"cn_address\",\"smtp_address\"\n\"CN=Bob Smith/O=Acme\",\"bob@acme.test\"\n\"CN=Nobody/O=Acme\",\"x@acme.test\"\n");
                var rows = main.sqldata.GetSMTPCNList();
                Assert.Equal(2, rows.Count);
                Assert.Equal("bob@acme.test", rows.Single(r => r.cn_address == "CN=Bob Smith/O=Acme").smtp_address);
                Assert.Equal("", rows.Single(r => r.cn_address == "CN=Ann Lee/O=Acme").smtp_address);

                // the columns are found by their header names, in any order
                Upload(dialog, "\"smtp_address\",\"cn_address\"\n\"ann@acme.test\",\"CN=Ann Lee/O=Acme\"\n");
                Assert.Equal("ann@acme.test", main.sqldata.GetSMTPCNList().Single(r => r.cn_address == "CN=Ann Lee/O=Acme").smtp_address);
                Assert.Equal(2, dialog.Controls.OfType<BrightIdeasSoftware.ObjectListView>().Single().GetItemCount());
            }
        }

        [Fact]
        public void DownloadedCsvReadsBackTheSameRows()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "cn_smtp_list.csv");
            var rows = new List<NSSMTPCN>
            {
                new NSSMTPCN { cn_address = "CN=Lee, Ann/O=Acme", smtp_address = "ann@acme.test" },
                new NSSMTPCN { cn_address = "CN=Bob \"B\" Smith/O=Acme", smtp_address = "" }
            };
            SMTPConfigration.ExportCsv(rows, path);

            var read = new List<string[]>();
            using (var reader = new CsvReader(path, Encoding.Default))
            {
                while (reader.ReadNextRecord())
                {
                    read.Add(reader.Fields.ToArray());
                }
            }
            Assert.Equal(new[] { "cn_address", "smtp_address" }, read[0]);
            Assert.Equal(new[] { "CN=Lee, Ann/O=Acme", "ann@acme.test" }, read[1]);
            Assert.Equal(new[] { "CN=Bob \"B\" Smith/O=Acme", "" }, read[2]);
            Assert.Equal(3, read.Count);
        }

        [Fact]
        public void AnEditDuringTheScanLosesNoRow()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "many.nsf");
            File.WriteAllText(path, "<database title='m'><view name='($Inbox)'>"
                + string.Concat(Enumerable.Range(1, 300).Select(n => "<document form='Memo'><item name='From'><text>CN=User " + n + "/O=Acme</text></item></document>"))
                + "</view></database>");
            using (var main = TestEnvironment.OpenSample())
            {
                main.sourceFileListData.Clear();
                main.AddFiles(new[] { path });
                using (var dialog = OpenDialog(main))
                {
                    var scan = new System.Threading.Thread(() => dialog.LoadData(null, null));
                    scan.Start();
                    while (scan.IsAlive)
                    {
                        dialog.ChangeMappingField("CN=User 1/O=Acme", "user1@acme.test");
                    }
                    Assert.Equal(300, dialog.nscnList.Count);
                    Assert.Equal(300, main.sqldata.GetSMTPCNList().Count);
                }
            }
        }
    }
}
