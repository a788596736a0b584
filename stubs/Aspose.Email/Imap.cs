// Replacement for Aspose.Email (see MailMessage.cs): the IMAP client, handed on to MailKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    /// <summary>
    /// A mailbox (folder) of the account; Name is its full name.
    /// </summary>
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder)
        {
            Folder = folder;
        }

        internal IMailFolder Folder { get; }

        public string Name
        {
            get { return Folder.FullName; }
        }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    /// <summary>
    /// A connected, signed-in IMAP client.
    /// </summary>
    public class ImapClient : IDisposable
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>
        /// Connects to host:port as the security option says and signs in; throws when either fails.
        /// </summary>
        public ImapClient(string host, int port, string username, string password, SecurityOptions securityOptions)
        {
            var options = securityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect
                : securityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
                : securityOptions == SecurityOptions.None ? SecureSocketOptions.None : SecureSocketOptions.Auto;
            client.Connect(host, port, options);
            client.Authenticate(username, password);
        }

        /// <summary>
        /// The selected folder, or null.
        /// </summary>
        public ImapFolderInfo CurrentFolder { get; private set; }

        IMailFolder Find(string name)
        {
            try
            {
                return client.GetFolder(name);
            }
            catch (FolderNotFoundException)
            {
                return null;
            }
        }

        public bool ExistFolder(string name)
        {
            return Find(name) != null;
        }

        /// <summary>
        /// Creates the folder, and each missing parent of a path such as a/b/c.
        /// </summary>
        public void CreateFolder(string name)
        {
            var parent = client.GetFolder(client.PersonalNamespaces[0]);
            char separator = parent.DirectorySeparator == '\0' ? '/' : parent.DirectorySeparator;
            string path = "";
            foreach (string part in name.Split(separator).Where(p => p.Length > 0))
            {
                path = path.Length == 0 ? part : path + separator + part;
                parent = Find(path) ?? parent.Create(part, true);
            }
        }

        public ImapFolderInfo GetFolderInfo(string name)
        {
            return new ImapFolderInfo(client.GetFolder(name));
        }

        public void SelectFolder(string name)
        {
            var folder = client.GetFolder(name);
            folder.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo(folder);
        }

        public void SubscribeFolder(string name)
        {
            client.GetFolder(name).Subscribe();
        }

        /// <summary>
        /// Appends the message file's content to the folder and returns its uid, or "".
        /// </summary>
        public string AppendMessage(string folderName, string emlPath)
        {
            using (var stream = File.OpenRead(emlPath))
            {
                var uid = client.GetFolder(folderName).Append(MimeMessage.Load(stream), MessageFlags.Seen);
                return uid.HasValue ? uid.Value.Id.ToString() : "";
            }
        }

        public void Dispose()
        {
            if (client.IsConnected)
            {
                client.Disconnect(true);
            }
            client.Dispose();
        }
    }
}
