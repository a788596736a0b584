using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DorreRen
{
    /// <summary>
    /// The per-folder upload log: a CSV file of LogItem rows (header first, every field quoted), read back on the
    /// next run to skip items already uploaded.
    /// </summary>
    public class LogWriter
    {
        static readonly string[] Columns = { "ItemsId", "ItemsSubject", "ItemsStatus", "ItemsFolder", "comments" };
        StreamWriter writer;

        /// <summary>
        /// The old log's row of the item last verified, or null.
        /// </summary>
        public LogItem currentItems { get; private set; }

        /// <summary>
        /// The rows of a log file; an empty list when there is none.
        /// </summary>
        public static List<LogItem> ReadLogCsvFile(string path)
        {
            var items = new List<LogItem>();
            if (!File.Exists(path))
            {
                return items;
            }
            using (CsvReader reader = new CsvReader(path, Encoding.UTF8))
            {
                bool header = true;
                while (reader.ReadNextRecord())
                {
                    if (header)
                    {
                        header = false;
                        continue;
                    }
                    var fields = reader.Fields.Concat(Enumerable.Repeat("", Columns.Length)).ToList();
                    items.Add(new LogItem { ItemsId = fields[0], ItemsSubject = fields[1], ItemsStatus = fields[2], ItemsFolder = fields[3], comments = fields[4] });
                }
            }
            return items;
        }

        /// <summary>
        /// Starts a new log file at path, with its header.
        /// </summary>
        public void LogWriterOpen(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            writer = new StreamWriter(path, false, Encoding.UTF8);
            writer.WriteLine(string.Join(",", Columns.Select(Quote)));
            writer.Flush();
        }

        /// <summary>
        /// Appends a row.
        /// </summary>
        public void Write(LogItem item)
        {
            writer.WriteLine(string.Join(",", new[] { item.ItemsId, item.ItemsSubject, item.ItemsStatus, item.ItemsFolder, item.comments }.Select(Quote)));
            writer.Flush();
        }

        /// <summary>
        /// Closes the log file.
        /// </summary>
        public void LogWriterClose()
        {
            if (writer != null)
            {
                writer.Dispose();
                writer = null;
            }
        }

        /// <summary>
        /// True when the old log holds this item id; currentItems is then that row.
        /// </summary>
        public bool verifyUploadedItems(string itemsId, List<LogItem> oldItems)
        {
            currentItems = oldItems.FirstOrDefault(i => i.ItemsId == itemsId);
            return currentItems != null;
        }

        static string Quote(string value)
        {
            return "\"" + (value ?? "").Replace("\r", " ").Replace("\n", " ") + "\"";
        }
    }
}
