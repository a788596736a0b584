using System.Collections.Generic;
using Domino;

namespace DorreRen
{
    /// <summary>
    /// One opened Notes database: its file, its folders and the Notes objects that read it.
    /// </summary>
    public class sourceFileList
    {
        /// <summary>
        /// The file's name without its extension; matched with the target mailboxes' local parts.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The database file's full path.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The target mailbox of a migration.
        /// </summary>
        public string Mailbox { get; set; }

        /// <summary>
        /// Pending, Running, Completed or Cancel.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The database's views and folders.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        /// <summary>
        /// The opened database.
        /// </summary>
        public NotesDatabase notesDatabase { get; set; }

        /// <summary>
        /// The DXL exporter used for bodies and calendar text.
        /// </summary>
        public NotesDXLExporter exporter { get; set; }

        /// <summary>
        /// Whether bodies are taken from the DXL export.
        /// </summary>
        public bool extactBodyByDXL { get; set; }
    }
}
