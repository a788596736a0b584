// Stand-in for the Notes COM API: see NotesSession.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Domino
{
    /// <summary>
    /// An opened database file: its views and folders with their documents.
    /// </summary>
    public class NotesDatabase
    {
        readonly List<NotesView> views = new List<NotesView>();
        readonly List<NotesDocument> documents = new List<NotesDocument>();

        internal NotesDatabase(string path)
        {
            FilePath = path;
            string text = File.ReadAllText(path).Replace("xmlns='http://www.lotus.com/dxl'", "").Replace("xmlns=\"http://www.lotus.com/dxl\"", "");
            var xml = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            xml.LoadXml(text);
            if (xml.DocumentElement.Name != "database")
            {
                throw new InvalidDataException(path + " is not a Notes database");
            }
            Title = xml.DocumentElement.GetAttribute("title");
            foreach (XmlElement viewElement in xml.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "view" || e.Name == "folder"))
            {
                var entries = new List<NotesViewEntry>();
                foreach (XmlElement documentElement in viewElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "document"))
                {
                    var document = new NotesDocument(this, documentElement, path + "#" + documents.Count);
                    documents.Add(document);
                    entries.Add(new NotesViewEntry(document));
                }
                views.Add(new NotesView(viewElement.GetAttribute("name"), viewElement.Name == "folder", entries));
            }
        }

        /// <summary>
        /// The database file's full path.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// The database title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Every view and folder, in file order.
        /// </summary>
        public NotesView[] Views
        {
            get { return views.ToArray(); }
        }

        /// <summary>
        /// Every document of the database.
        /// </summary>
        public NotesDocumentCollection AllDocuments
        {
            get { return new NotesDocumentCollection(documents); }
        }

        /// <summary>
        /// The view or folder of this name, ignoring case, or null.
        /// </summary>
        public NotesView GetView(string name)
        {
            return views.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new empty document that no view shows.
        /// </summary>
        public NotesDocument CreateDocument()
        {
            var xml = new XmlDocument { PreserveWhitespace = true };
            return new NotesDocument(this, (XmlElement)xml.AppendChild(xml.CreateElement("document")), Guid.NewGuid().ToString());
        }
    }

    /// <summary>
    /// A view or folder.
    /// </summary>
    public class NotesView
    {
        readonly List<NotesViewEntry> entries;

        internal NotesView(string name, bool isFolder, List<NotesViewEntry> entries)
        {
            Name = name;
            IsFolder = isFolder;
            this.entries = entries;
        }

        /// <summary>
        /// The view's name; nested folders are named "A\B".
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// True for a folder, false for a view.
        /// </summary>
        public bool IsFolder { get; }

        /// <summary>
        /// The view's entries in view order.
        /// </summary>
        public NotesViewEntryCollection AllEntries
        {
            get { return new NotesViewEntryCollection(entries); }
        }
    }

    /// <summary>
    /// The entries of a view, 1-based.
    /// </summary>
    public class NotesViewEntryCollection
    {
        readonly List<NotesViewEntry> entries;

        internal NotesViewEntryCollection(List<NotesViewEntry> entries)
        {
            this.entries = entries;
        }

        /// <summary>
        /// How many entries there are.
        /// </summary>
        public int Count
        {
            get { return entries.Count; }
        }

        /// <summary>
        /// The n-th entry, counting from 1, or null outside 1..Count.
        /// </summary>
        public NotesViewEntry GetNthEntry(int n)
        {
            return n >= 1 && n <= entries.Count ? entries[n - 1] : null;
        }
    }

    /// <summary>
    /// One entry of a view: a document.
    /// </summary>
    public class NotesViewEntry
    {
        internal NotesViewEntry(NotesDocument document)
        {
            Document = document;
        }

        /// <summary>
        /// The document the entry shows.
        /// </summary>
        public NotesDocument Document { get; }
    }

    /// <summary>
    /// A set of documents, 1-based.
    /// </summary>
    public class NotesDocumentCollection
    {
        readonly List<NotesDocument> documents;

        internal NotesDocumentCollection(List<NotesDocument> documents)
        {
            this.documents = documents;
        }

        /// <summary>
        /// How many documents there are.
        /// </summary>
        public int Count
        {
            get { return documents.Count; }
        }

        /// <summary>
        /// The n-th document, counting from 1, or null outside 1..Count.
        /// </summary>
        public NotesDocument GetNthDocument(int n)
        {
            return n >= 1 && n <= documents.Count ? documents[n - 1] : null;
        }
    }
}
