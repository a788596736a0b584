// Replacement for the old LumiSoft.Net MIME API (not served here), written from the program's calls only. Messages
// are read and written with MimeKit; the classes hold what the program sets and hand it on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Kit = MimeKit;

namespace LumiSoft.Net.Mime
{
    /// <summary>
    /// A MIME message: its main entity and the entities below it.
    /// </summary>
    public class Mime
    {
        /// <summary>
        /// The top entity, holding the message headers.
        /// </summary>
        public MimeEntity MainEntity { get; private set; } = new MimeEntity();

        /// <summary>
        /// Every entity of the message, the main one first.
        /// </summary>
        public MimeEntity[] MimeEntities
        {
            get { return MainEntity.Flatten().ToArray(); }
        }

        /// <summary>
        /// The entities that are attachments.
        /// </summary>
        public MimeEntity[] Attachments
        {
            get { return MimeEntities.Where(e => e.ContentDisposition == ContentDisposition_enum.Attachment || !string.IsNullOrEmpty(e.ContentDisposition_FileName)).ToArray(); }
        }

        /// <summary>
        /// The first HTML text, or null.
        /// </summary>
        public string BodyHtml
        {
            get { return MimeEntities.FirstOrDefault(e => e.ContentType == MediaType_enum.Text_html && e.ContentDisposition != ContentDisposition_enum.Attachment)?.DataText; }
        }

        /// <summary>
        /// The first plain text, or null.
        /// </summary>
        public string BodyText
        {
            get { return MimeEntities.FirstOrDefault(e => e.ContentType == MediaType_enum.Text_plain && e.ContentDisposition != ContentDisposition_enum.Attachment)?.DataText; }
        }

        /// <summary>
        /// Reads a MIME file.
        /// </summary>
        public static Mime Parse(string path)
        {
            var message = Kit.MimeMessage.Load(path);
            var mime = new Mime { MainEntity = MimeEntity.FromKit(message.Body) };
            mime.MainEntity.From = AddressList.FromKit(message.From);
            mime.MainEntity.To = AddressList.FromKit(message.To);
            mime.MainEntity.Cc = AddressList.FromKit(message.Cc);
            mime.MainEntity.Bcc = AddressList.FromKit(message.Bcc);
            mime.MainEntity.Subject = message.Subject;
            mime.MainEntity.Date = message.Date.LocalDateTime;
            return mime;
        }

        /// <summary>
        /// Writes the message: From, To, Cc, Bcc, Subject, Date (with the local offset) and the extra headers in
        /// the order they were added, then the content.
        /// </summary>
        public void ToFile(string path)
        {
            var message = new Kit.MimeMessage();
            message.Headers.Remove(Kit.HeaderId.Date);
            for (int i = 0; i < MainEntity.Header.Fields.Count; i++)
            {
                message.Headers.Insert(i, new Kit.Header(MainEntity.Header.Fields[i].Key, MainEntity.Header.Fields[i].Value));
            }
            MainEntity.From?.CopyTo(message.From);
            MainEntity.To?.CopyTo(message.To);
            MainEntity.Cc?.CopyTo(message.Cc);
            MainEntity.Bcc?.CopyTo(message.Bcc);
            if (MainEntity.Subject != null)
            {
                message.Subject = MainEntity.Subject;
            }
            if (MainEntity.Date != DateTime.MinValue)
            {
                message.Date = new DateTimeOffset(DateTime.SpecifyKind(MainEntity.Date, DateTimeKind.Local));
            }
            message.Body = MainEntity.ToKit();
            message.WriteTo(path);
        }
    }

    /// <summary>
    /// One MIME entity: headers, content type and data, or child entities.
    /// </summary>
    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; } = DateTime.MinValue;
        public string Subject { get; set; }

        /// <summary>
        /// Extra header fields, in the order they were added.
        /// </summary>
        public HeaderFieldCollection Header { get; } = new HeaderFieldCollection();

        public MediaType_enum ContentType { get; set; } = MediaType_enum.Text_plain;
        public ContentDisposition_enum ContentDisposition { get; set; } = ContentDisposition_enum.NotSpecified;
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; } = ContentTransferEncoding_enum.QuotedPrintable;
        public string ContentDisposition_FileName { get; set; }
        public string ContentType_Name { get; set; }

        /// <summary>
        /// The child entities of a multipart entity.
        /// </summary>
        public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();

        /// <summary>
        /// The decoded content.
        /// </summary>
        public byte[] Data { get; set; } = new byte[0];

        /// <summary>
        /// The content in its transfer encoding.
        /// </summary>
        public byte[] DataEncoded
        {
            get
            {
                return System.Text.Encoding.ASCII.GetBytes(ContentTransferEncoding == ContentTransferEncoding_enum.Base64
                    ? Convert.ToBase64String(Data, Base64FormattingOptions.InsertLineBreaks) : System.Text.Encoding.UTF8.GetString(Data));
            }
        }

        /// <summary>
        /// The content as UTF-8 text.
        /// </summary>
        public string DataText
        {
            get { return System.Text.Encoding.UTF8.GetString(Data); }
            set { Data = System.Text.Encoding.UTF8.GetBytes(value ?? ""); }
        }

        /// <summary>
        /// Takes the content from a file.
        /// </summary>
        public void DataFromFile(string path)
        {
            Data = File.ReadAllBytes(path);
            if (string.IsNullOrEmpty(ContentDisposition_FileName))
            {
                ContentDisposition_FileName = Path.GetFileName(path);
            }
        }

        internal IEnumerable<MimeEntity> Flatten()
        {
            yield return this;
            foreach (var child in ChildEntities.SelectMany(c => c.Flatten()))
            {
                yield return child;
            }
        }

        static readonly Dictionary<MediaType_enum, string> MediaTypes = new Dictionary<MediaType_enum, string>
        {
            { MediaType_enum.Text_plain, "text/plain" },
            { MediaType_enum.Text_html, "text/html" },
            { MediaType_enum.Application_octet_stream, "application/octet-stream" },
            { MediaType_enum.Multipart_mixed, "multipart/mixed" },
            { MediaType_enum.Multipart_alternative, "multipart/alternative" },
            { MediaType_enum.Multipart_related, "multipart/related" }
        };

        internal Kit.MimeEntity ToKit()
        {
            if (ChildEntities.Count > 0 || ContentType.ToString().StartsWith("Multipart"))
            {
                var multipart = new Kit.Multipart(MediaTypes[ContentType].Substring("multipart/".Length));
                foreach (var child in ChildEntities)
                {
                    multipart.Add(child.ToKit());
                }
                return multipart;
            }
            var part = new Kit.MimePart(MediaTypes[ContentType])
            {
                Content = new Kit.MimeContent(new MemoryStream(Data)),
                ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? Kit.ContentEncoding.Base64 : Kit.ContentEncoding.QuotedPrintable
            };
            if (ContentType != MediaType_enum.Application_octet_stream)
            {
                part.ContentType.Charset = "utf-8";
            }
            if (ContentDisposition != ContentDisposition_enum.NotSpecified)
            {
                part.ContentDisposition = new Kit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
            }
            if (!string.IsNullOrEmpty(ContentDisposition_FileName))
            {
                part.FileName = ContentDisposition_FileName;
            }
            return part;
        }

        internal static MimeEntity FromKit(Kit.MimeEntity kit)
        {
            var entity = new MimeEntity { ContentType_Name = kit.ContentType.Name };
            var type = MediaTypes.FirstOrDefault(t => t.Value == kit.ContentType.MimeType.ToLowerInvariant());
            entity.ContentType = type.Value != null ? type.Key : kit is Kit.Multipart ? MediaType_enum.Multipart_mixed : MediaType_enum.Application_octet_stream;
            if (kit.ContentDisposition != null)
            {
                entity.ContentDisposition = kit.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
                entity.ContentDisposition_FileName = kit.ContentDisposition.FileName;
            }
            if (kit is Kit.Multipart multipart)
            {
                foreach (var child in multipart)
                {
                    entity.ChildEntities.Add(FromKit(child));
                }
            }
            else if (kit is Kit.MimePart part && part.Content != null)
            {
                using (var data = new MemoryStream())
                {
                    part.Content.DecodeTo(data);
                    entity.Data = data.ToArray();
                }
            }
            else if (kit is Kit.MessagePart message)
            {
                using (var data = new MemoryStream())
                {
                    message.Message.WriteTo(data);
                    entity.Data = data.ToArray();
                }
            }
            return entity;
        }
    }

    /// <summary>
    /// The child entities of an entity.
    /// </summary>
    public class MimeEntityCollection : List<MimeEntity>
    {
        /// <summary>
        /// Adds a new empty child entity and returns it.
        /// </summary>
        public MimeEntity Add()
        {
            var entity = new MimeEntity();
            Add(entity);
            return entity;
        }
    }

    /// <summary>
    /// Extra header fields of an entity.
    /// </summary>
    public class HeaderFieldCollection
    {
        internal List<KeyValuePair<string, string>> Fields { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Adds a field; the name may end with its colon.
        /// </summary>
        public void Add(string name, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(name.TrimEnd(':', ' '), value ?? ""));
        }
    }

    /// <summary>
    /// An address of an address list.
    /// </summary>
    public abstract class Address
    {
    }

    /// <summary>
    /// A mailbox: a display name and an e-mail address.
    /// </summary>
    public class MailboxAddress : Address
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress)
        {
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName ?? "";
            EmailAddress = emailAddress ?? "";
        }

        public string DisplayName { get; }
        public string EmailAddress { get; }
    }

    /// <summary>
    /// A list of addresses.
    /// </summary>
    public class AddressList
    {
        readonly List<Address> addresses = new List<Address>();

        public void Add(Address address)
        {
            addresses.Add(address);
        }

        public int Count
        {
            get { return addresses.Count; }
        }

        public Address this[int index]
        {
            get { return addresses[index]; }
        }

        /// <summary>
        /// Adds the mailboxes to a MimeKit list; a text that is no e-mail address is kept as the name only.
        /// </summary>
        internal void CopyTo(Kit.InternetAddressList list)
        {
            foreach (MailboxAddress mailbox in addresses.OfType<MailboxAddress>())
            {
                Kit.MailboxAddress address;
                if (Kit.MailboxAddress.TryParse(mailbox.EmailAddress, out address) && address.Address.Length > 0)
                {
                    list.Add(new Kit.MailboxAddress(mailbox.DisplayName, address.Address));
                }
                else
                {
                    // a name with no e-mail address is written as an empty group, "Name:;"
                    list.Add(new Kit.GroupAddress(string.IsNullOrEmpty(mailbox.DisplayName) ? mailbox.EmailAddress : mailbox.DisplayName));
                }
            }
        }

        internal static AddressList FromKit(Kit.InternetAddressList list)
        {
            var result = new AddressList();
            foreach (var mailbox in list.Mailboxes)
            {
                result.Add(new MailboxAddress(mailbox.Name, mailbox.Address));
            }
            return result;
        }
    }

    public enum MediaType_enum
    {
        Text_plain,
        Text_html,
        Application_octet_stream,
        Multipart_mixed,
        Multipart_alternative,
        Multipart_related
    }

    public enum ContentDisposition_enum
    {
        NotSpecified,
        Attachment,
        Inline
    }

    public enum ContentTransferEncoding_enum
    {
        QuotedPrintable,
        Base64
    }
}
