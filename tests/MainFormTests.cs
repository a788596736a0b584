using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The main window: opening databases and the folder tree.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void AddingTheSampleBuildsTheFolderTree()
        {
            using (var form = TestEnvironment.OpenSample())
            {
                form.AddFiles(new[] { TestEnvironment.SamplePath });
                var source = Assert.Single(form.sourceFileListData);
                Assert.Equal("sample", source.FileName);
                Assert.NotNull(source.exporter);
                Assert.Equal(new[] { "($Inbox)", "($Sent)", "Projects", "Projects\\Alpha", "($Contacts)", "($Calendar)", "($Tasks)" },
                    source.FolderList.Select(f => f.FullPath));
                foreach (var folder in source.FolderList)
                {
                    Assert.Equal(source.FilePath + "\\" + folder.FullPath, folder.TreeNode.FullPath);
                    Assert.NotNull(source.notesDatabase.GetView(folder.FullPath));
                }
                TreeNode root = Assert.Single(form.treeView1.Nodes.Cast<TreeNode>());
                Assert.Equal(source.FilePath, root.Text);
                Assert.Equal(6, root.Nodes.Count);

                var projects = source.FolderList.Single(f => f.FullPath == "Projects").TreeNode;
                projects.Checked = true;
                Assert.True(source.FolderList.Single(f => f.FullPath == "Projects\\Alpha").TreeNode.Checked);
                Assert.False(source.FolderList.Single(f => f.FullPath == "($Inbox)").TreeNode.Checked);
            }
        }

        [Fact]
        public void ExportedDocumentsGiveTheBodyAndCalendarText()
        {
            using (var form = TestEnvironment.OpenSample())
            {
                var source = form.sourceFileListData[0];
                var mail = source.notesDatabase.GetView("($Inbox)").AllEntries.GetNthEntry(1).Document;
                var meeting = source.notesDatabase.GetView("($calendar)").AllEntries.GetNthEntry(1).Document;

                var read = new DXLReader().dxlfilereader(source.exporter.Export(mail).Replace("xmlns='http://www.lotus.com/dxl'", "").Split('\n'));
                string body = read.dxldata.Single(d => d.Key == "Body").Value;
                Assert.Contains("<a href=\"http://intranet.acme.test/q1\" >the intranet", body);
                Assert.Contains("<td><p>Sales", body);
                Assert.Equal("Quarterly report", read.dxldata.Single(d => d.Key == "Subject").Value);

                read = new DXLReader().dxlfilereader(source.exporter.Export(meeting).Replace("xmlns='http://www.lotus.com/dxl'", "").Split('\n'));
                string ics = read.dxldata.Single(d => d.Key == "$ICAL_ORIG_STREAM_STALE").Value;
                Assert.StartsWith("BEGIN:VCALENDAR", ics);
                Assert.Contains("SUMMARY:Budget review", ics);
                Assert.Null(source.notesDatabase.GetView("($Inbox)").AllEntries.GetNthEntry(0));
            }
        }
    }
}
