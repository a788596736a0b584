using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DorreRen.Tests
{
    /// <summary>
    /// Folders and stores for the tests, each under its own temporary folder.
    /// </summary>
    public static class TestEnvironment
    {
        /// <summary>
        /// A new empty folder under the system's temporary folder.
        /// </summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dorreren-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The sample database shipped with the program.
        /// </summary>
        public static string SamplePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.nsf"); }
        }

        /// <summary>
        /// The main window with the sample database added, its store in a new APPDATA folder.
        /// </summary>
        public static MainForm OpenSample()
        {
            Environment.SetEnvironmentVariable("APPDATA", NewFolder());
            var form = new MainForm();
            form.AddFiles(new[] { SamplePath });
            return form;
        }

        /// <summary>
        /// An initialised SQLData whose database file sits in a new APPDATA folder.
        /// </summary>
        public static SQLData FreshSqlData()
        {
            Environment.SetEnvironmentVariable("APPDATA", NewFolder());
            var sql = new SQLData();
            sql.Init();
            return sql;
        }
    
        /// <summary>
        /// Runs a stand-in's script, stubs/STUB/SCRIPT, and waits for it.
        /// </summary>
        public static void RunScript(string stub, string script, string arguments)
        {
            string path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", stub, script));
            using (var process = Process.Start(new ProcessStartInfo("bash", path + " " + arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Checks exactly these folders of the first opened database.
        /// </summary>
        public static void CheckFolders(MainForm main, string[] folders)
        {
            foreach (var folder in main.sourceFileListData[0].FolderList)
            {
                folder.TreeNode.Checked = folders.Contains(folder.FullPath);
            }
        }

        /// <summary>
        /// Creates the dialog's controls and runs its Load, as showing it would.
        /// </summary>
        public static void Load(Form dialog)
        {
            dialog.CreateControl();
            typeof(Form).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty });
        }
    }
}
