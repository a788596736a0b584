// Stand-in for the Notes COM API: see NotesSession.cs.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Domino
{
    /// <summary>
    /// A Notes document: its items, read from the database file's document element.
    /// </summary>
    public class NotesDocument
    {
        readonly NotesDatabase database;
        readonly XmlElement element;
        readonly string key;

        internal NotesDocument(NotesDatabase database, XmlElement element, string key)
        {
            this.database = database;
            this.element = element;
            this.key = key;
        }

        internal XmlElement Element
        {
            get { return element; }
        }

        NotesItem[] AllItems
        {
            get { return element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "item").Select(e => new NotesItem(e)).ToArray(); }
        }

        /// <summary>
        /// Every item of the document, as an object[] of NotesItem.
        /// </summary>
        public object Items
        {
            get { return AllItems.Cast<object>().ToArray(); }
        }

        /// <summary>
        /// True when the document holds a $FILE attachment.
        /// </summary>
        public bool HasEmbedded
        {
            get { return AllItems.Any(i => i.Name == "$FILE"); }
        }

        /// <summary>
        /// The note's universal id: the noteinfo unid, else 32 hex digits made from the document's place in its file.
        /// </summary>
        public string UniversalID
        {
            get
            {
                var noteinfo = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "noteinfo");
                if (noteinfo != null && noteinfo.HasAttribute("unid"))
                {
                    return noteinfo.GetAttribute("unid");
                }
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(key)).Select(b => b.ToString("X2")));
                }
            }
        }

        /// <summary>
        /// The first item of this name, ignoring case, or null.
        /// </summary>
        public NotesItem GetFirstItem(string name)
        {
            return AllItems.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The item's values as object[]: strings, DateTime or double; { "" } when the item is missing.
        /// </summary>
        public object GetItemValue(string name)
        {
            var item = GetFirstItem(name);
            return item == null ? new object[] { "" } : item.ValueArray();
        }

        /// <summary>
        /// The texts of the Received items, one element each; { "" } when there are none.
        /// </summary>
        public object GetReceivedItemText()
        {
            var received = AllItems.Where(i => string.Equals(i.Name, "Received", StringComparison.OrdinalIgnoreCase)).SelectMany(i => i.ValueArray()).ToArray();
            return received.Length == 0 ? new object[] { "" } : received;
        }

        /// <summary>
        /// The MIME content of the named item, or null when it is not held as MIME.
        /// </summary>
        public NotesMIMEEntity GetMIMEEntity(string name)
        {
            var item = GetFirstItem(name);
            return item == null ? null : item.GetMIMEEntity();
        }

        /// <summary>
        /// The attachment of this file name, or null.
        /// </summary>
        public NotesEmbeddedObject GetAttachment(string fileName)
        {
            var file = element.SelectNodes("item[@name='$FILE']/object/file").OfType<XmlElement>()
                .FirstOrDefault(f => string.Equals(f.GetAttribute("name"), fileName, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : new NotesEmbeddedObject(file);
        }

        /// <summary>
        /// Copies every item, and the form, into the target document; replace drops the target's items of the same names first.
        /// </summary>
        public bool CopyAllItems(NotesDocument target, bool replace)
        {
            if (element.HasAttribute("form"))
            {
                target.element.SetAttribute("form", element.GetAttribute("form"));
            }
            foreach (var item in AllItems)
            {
                if (replace)
                {
                    foreach (var old in target.AllItems.Where(i => i.Name == item.Name))
                    {
                        target.element.RemoveChild(old.Element);
                    }
                }
                target.element.AppendChild(target.element.OwnerDocument.ImportNode(item.Element, true));
            }
            return true;
        }

        /// <summary>
        /// Deletes the document; the stand-in never writes the database file, so nothing is kept.
        /// </summary>
        public bool Remove(bool force)
        {
            element.RemoveAll();
            return true;
        }
    }

    /// <summary>
    /// A file attached to a document.
    /// </summary>
    public class NotesEmbeddedObject
    {
        readonly XmlElement file;

        internal NotesEmbeddedObject(XmlElement file)
        {
            this.file = file;
        }

        /// <summary>
        /// Writes the file's content to path.
        /// </summary>
        public void ExtractFile(string path)
        {
            var data = file.SelectSingleNode("filedata");
            System.IO.File.WriteAllBytes(path, Convert.FromBase64String(data == null ? "" : data.InnerText.Trim()));
        }
    }
}
