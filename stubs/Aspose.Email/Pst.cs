// Stand-in for Aspose.Email's PST store (see MailMessage.cs). No served package writes PST files, and a PST writer
// would outgrow all its callers, so this is not a PST file: it is one file of this stand-in's own shape holding the
// folder tree and each added message as .msg bytes, appended as they come (so the file grows on disk while the
// store is open) and read back by FromFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Ansi,
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox,
        Outbox,
        SentItems,
        DeletedItems,
        Drafts,
        Calendar,
        Contacts,
        Journal,
        Notes,
        Tasks
    }

    /// <summary>
    /// The store itself.
    /// </summary>
    public class MessageStore
    {
        readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage)
        {
            this.storage = storage;
        }

        internal string DisplayName { get; set; }

        /// <summary>
        /// Renames the store.
        /// </summary>
        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
            storage.Append(3, w => w.Write(name ?? ""));
        }
    }

    /// <summary>
    /// A store file: its folders and their messages.
    /// </summary>
    public class PersonalStorage : IDisposable
    {
        const string Magic = "DORREREN-PST-STANDIN-1";
        readonly List<FolderInfo> folders = new List<FolderInfo>();
        FileStream file;

        PersonalStorage()
        {
            Store = new MessageStore(this);
        }

        public MessageStore Store { get; }

        /// <summary>
        /// The folder that holds the mail folders.
        /// </summary>
        public FolderInfo RootFolder
        {
            get { return folders[0]; }
        }

        /// <summary>
        /// Creates a new store file at path with its root folder.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var storage = new PersonalStorage { file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read) };
            byte[] magic = Encoding.ASCII.GetBytes(Magic);
            storage.file.Write(magic, 0, magic.Length);
            storage.NewFolder(-1, "Top of Personal Folders", "IPF.Note");
            return storage;
        }

        /// <summary>
        /// Opens a store file; with writable, what is added is appended to it.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            var storage = new PersonalStorage { file = new FileStream(path, FileMode.Open, writable ? FileAccess.ReadWrite : FileAccess.Read, FileShare.Read) };
            var reader = new BinaryReader(storage.file, Encoding.UTF8);
            if (Encoding.ASCII.GetString(reader.ReadBytes(Magic.Length)) != Magic)
            {
                storage.Dispose();
                throw new InvalidDataException(path + " is not a store file");
            }
            while (storage.file.Position < storage.file.Length)
            {
                byte kind = reader.ReadByte();
                if (kind == 1)
                {
                    int parent = reader.ReadInt32();
                    var folder = new FolderInfo(storage, storage.folders.Count, reader.ReadString(), reader.ReadString());
                    storage.folders.Add(folder);
                    if (parent >= 0)
                    {
                        storage.folders[parent].SubFolders.Add(folder);
                        folder.Parent = storage.folders[parent];
                    }
                }
                else if (kind == 2)
                {
                    int folder = reader.ReadInt32();
                    storage.folders[folder].Messages.Add(reader.ReadBytes(reader.ReadInt32()));
                }
                else
                {
                    storage.Store.DisplayName = reader.ReadString();
                }
            }
            return storage;
        }

        /// <summary>
        /// The special folder of this kind under the root, made with its container class when missing.
        /// </summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            string containerClass = kind == StandardIpmFolder.Calendar ? "IPF.Appointment" : kind == StandardIpmFolder.Contacts ? "IPF.Contact"
                : kind == StandardIpmFolder.Journal ? "IPF.Journal" : kind == StandardIpmFolder.Tasks ? "IPF.Task" : kind == StandardIpmFolder.Notes ? "IPF.StickyNote" : "IPF.Note";
            return RootFolder.EnumerateFolders().FirstOrDefault(f => f.DisplayName == name) ?? RootFolder.AddSubFolder(name, containerClass);
        }

        internal FolderInfo NewFolder(int parent, string name, string containerClass)
        {
            var folder = new FolderInfo(this, folders.Count, name, containerClass);
            folders.Add(folder);
            if (parent >= 0)
            {
                folders[parent].SubFolders.Add(folder);
            }
            Append(1, w =>
            {
                w.Write(parent);
                w.Write(name);
                w.Write(containerClass);
            });
            return folder;
        }

        internal void Append(byte kind, Action<BinaryWriter> write)
        {
            file.Seek(0, SeekOrigin.End);
            var writer = new BinaryWriter(file, Encoding.UTF8, true);
            writer.Write(kind);
            write(writer);
            writer.Flush();
            file.Flush(true);
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            if (file != null)
            {
                file.Dispose();
                file = null;
            }
        }
    }

    /// <summary>
    /// A folder of a store.
    /// </summary>
    public class FolderInfo
    {
        readonly PersonalStorage storage;
        readonly int id;

        internal FolderInfo(PersonalStorage storage, int id, string name, string containerClass)
        {
            this.storage = storage;
            this.id = id;
            DisplayName = name;
            ContainerClass = containerClass;
        }

        internal List<FolderInfo> SubFolders { get; } = new List<FolderInfo>();
        internal List<byte[]> Messages { get; } = new List<byte[]>();
        internal FolderInfo Parent { get; set; }

        public string DisplayName { get; }
        public string ContainerClass { get; }

        /// <summary>
        /// The direct subfolders.
        /// </summary>
        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return SubFolders.ToArray();
        }

        /// <summary>
        /// The messages of this folder.
        /// </summary>
        public IEnumerable<MapiMessage> EnumerateMapiMessages()
        {
            return Messages.Select(m => MsgFile.Read(new MemoryStream(m))).ToArray();
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            var folder = storage.NewFolder(id, name, containerClass);
            folder.Parent = this;
            return folder;
        }

        /// <summary>
        /// The folder's path from the root, joined with '\'.
        /// </summary>
        public string RetrieveFullPath()
        {
            return Parent == null ? "" : (Parent.RetrieveFullPath() + "\\" + DisplayName).TrimStart('\\');
        }

        /// <summary>
        /// Writes the message, as .msg bytes with everything it carries, into this folder.
        /// </summary>
        public void AddMessage(MapiMessage message)
        {
            using (var data = new MemoryStream())
            {
                MsgFile.Write(message, message.ToMapiMessageItem(), data);
                byte[] bytes = data.ToArray();
                Messages.Add(bytes);
                storage.Append(2, w =>
                {
                    w.Write(id);
                    w.Write(bytes.Length);
                    w.Write(bytes);
                });
            }
        }
    }
}
