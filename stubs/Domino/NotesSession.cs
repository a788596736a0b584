// Stand-in for the Lotus Notes (Domino) COM API, which is part of the Notes host program and can't be had here.
// It is not Notes: a "database" is a DXL text file of this stand-in's own shape,
//   <database title='…'>
//     <view name='($Inbox)'> <document form='Memo'> <item name='Subject'><text>…</text></item> … </document> … </view>
//     <folder name='Projects\Alpha'> … </folder>
//   </database>
// where each view or folder holds, in order, the documents it shows. Items use DXL item syntax: <text>, <textlist>,
// <datetime>, <datetimelist>, <number>, <numberlist>, <richtext>, and $FILE items holding
// <object><file name='…'><filedata>base64</filedata></file></object>. A Body kept as MIME is an item holding
// <mime>the whole MIME entity as text</mime>. Only the members the program calls exist.
using System.IO;

namespace Domino
{
    /// <summary>
    /// The Notes session: opens databases and makes DXL exporters.
    /// </summary>
    public class NotesSession
    {
        /// <summary>
        /// Opens the database file at path; the server is ignored (local databases only).
        /// Throws when the file is missing or is not a database.
        /// </summary>
        public NotesDatabase GetDatabase(string server, string path)
        {
            return new NotesDatabase(Path.GetFullPath(path));
        }

        /// <summary>
        /// A new DXL exporter.
        /// </summary>
        public NotesDXLExporter CreateDXLExporter()
        {
            return new NotesDXLExporter();
        }
    }
}
