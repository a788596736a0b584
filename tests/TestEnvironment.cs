using System;
using System.IO;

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
