using System;
using System.IO;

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
    }
}
