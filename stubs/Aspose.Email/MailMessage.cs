// Replacement for the Aspose.Email library (it needs a paid licence), written from the program's calls only.
// MIME work is handed on to MimeKit, .msg files to MsgKit (writing) and MsgReader (reading).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>
    /// A MIME message: its headers, text and HTML bodies, alternate views and attachments.
    /// </summary>
    public class MailMessage
    {
        MimeMessage headers = NewHeaders();

        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public bool IsBodyHtml { get; set; }
        public List<AlternateView> AlternateViews { get; } = new List<AlternateView>();
        public List<Attachment> Attachments { get; } = new List<Attachment>();

        /// <summary>
        /// The Date header in local time; DateTime.MinValue when there is none.
        /// </summary>
        public DateTime Date
        {
            get { return headers.Headers.Contains(HeaderId.Date) ? headers.Date.LocalDateTime : DateTime.MinValue; }
            set { headers.Date = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Local)); }
        }

        /// <summary>
        /// Reads an RFC 822 file.
        /// </summary>
        public static MailMessage Load(string path)
        {
            return FromMime(MimeMessage.Load(path));
        }

        internal static MimeMessage NewHeaders()
        {
            var message = new MimeMessage();
            message.Headers.Remove(HeaderId.Date);
            return message;
        }

        internal static MailMessage FromMime(MimeMessage message)
        {
            var mail = new MailMessage { headers = message, Body = message.TextBody, HtmlBody = message.HtmlBody };
            foreach (var entity in message.Attachments)
            {
                mail.Attachments.Add(new Attachment(entity));
            }
            return mail;
        }

        /// <summary>
        /// The whole message: the headers, the bodies as text and/or HTML, inline resources, attachments.
        /// </summary>
        internal MimeMessage ToMime()
        {
            var builder = new BodyBuilder { TextBody = string.IsNullOrEmpty(Body) ? null : Body, HtmlBody = string.IsNullOrEmpty(HtmlBody) ? null : HtmlBody };
            foreach (var view in AlternateViews)
            {
                builder.HtmlBody = builder.HtmlBody ?? view.Content;
                foreach (var resource in view.LinkedResources)
                {
                    var part = builder.LinkedResources.Add(resource.ContentId ?? MimeKit.Utils.MimeUtils.GenerateMessageId(), resource.Data, ContentType.Parse(resource.MediaType.MediaType));
                    part.ContentId = resource.ContentId;
                }
            }
            foreach (var attachment in Attachments)
            {
                builder.Attachments.Add(attachment.Entity);
            }
            var message = new MimeMessage();
            message.Headers.Clear();
            foreach (var header in headers.Headers.Where(h => !h.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)))
            {
                message.Headers.Add(header.Clone());
            }
            message.Body = builder.ToMessageBody();
            return message;
        }
    }

    /// <summary>
    /// An attachment of a MailMessage.
    /// </summary>
    public class Attachment
    {
        internal Attachment(MimeEntity entity)
        {
            Entity = entity;
        }

        internal MimeEntity Entity { get; }

        /// <summary>
        /// The file name.
        /// </summary>
        public string Name
        {
            get { return Entity is MessagePart ? (Entity.ContentDisposition?.FileName ?? "message.eml") : ((MimePart)Entity).FileName; }
        }

        /// <summary>
        /// Writes the decoded content; an attached message as its RFC 822 text.
        /// </summary>
        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                WriteContent(Entity, stream);
            }
        }

        /// <summary>
        /// Writes an entity's decoded content; an attached message as its RFC 822 text.
        /// </summary>
        internal static void WriteContent(MimeEntity entity, Stream stream)
        {
            if (entity is MessagePart message)
            {
                message.Message.WriteTo(stream);
            }
            else
            {
                ((MimePart)entity).Content.DecodeTo(stream);
            }
        }
    }

    /// <summary>
    /// An alternative body with its linked resources.
    /// </summary>
    public class AlternateView
    {
        internal string Content { get; private set; }

        public List<LinkedResource> LinkedResources { get; } = new List<LinkedResource>();

        /// <summary>
        /// A view holding the text, of the given media type.
        /// </summary>
        public static AlternateView CreateAlternateViewFromString(string content, Encoding encoding, string mediaType)
        {
            return new AlternateView { Content = content };
        }
    }

    /// <summary>
    /// An inline resource that an HTML view refers to by content id.
    /// </summary>
    public class LinkedResource
    {
        public LinkedResource(Stream stream, Mime.ContentType contentType)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                Data = copy.ToArray();
            }
            MediaType = contentType;
        }

        internal byte[] Data { get; }
        internal Mime.ContentType MediaType { get; }

        public string ContentId { get; set; }
    }

    /// <summary>
    /// The formats a message can be saved in.
    /// </summary>
    public enum MailMessageSaveType
    {
        EmlFormat,
        EmlxFormat,
        HtmlFormat,
        MHtmlFormat,
        OutlookMessageFormat
    }

    /// <summary>
    /// Carries the save format.
    /// </summary>
    public class SaveOptions
    {
        internal MailMessageSaveType Format { get; private set; }

        public static SaveOptions CreateSaveOptions(MailMessageSaveType format)
        {
            return new SaveOptions { Format = format };
        }

        public static SaveOptions DefaultEml
        {
            get { return CreateSaveOptions(MailMessageSaveType.EmlFormat); }
        }
    }
}

namespace Aspose.Email.Mime
{
    /// <summary>
    /// A media type such as image/png.
    /// </summary>
    public class ContentType
    {
        public ContentType(string mediaType)
        {
            MediaType = mediaType;
        }

        public string MediaType { get; }
    }
}

namespace Aspose.Email.Clients
{
    /// <summary>
    /// How a mail client secures its connection.
    /// </summary>
    public enum SecurityOptions
    {
        None,
        Auto,
        SSLExplicit,
        SSLImplicit
    }
}
