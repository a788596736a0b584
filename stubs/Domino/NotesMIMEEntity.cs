// Stand-in for the Notes COM API: see NotesSession.cs. MIME content is parsed with MimeKit.
using System.IO;
using System.Text;
using MimeKit;

namespace Domino
{
    /// <summary>
    /// Content transfer encodings of a MIME entity.
    /// </summary>
    public enum MIME_ENCODING
    {
        ENC_NONE = 1725,
        ENC_QUOTED_PRINTABLE = 1726,
        ENC_BASE64 = 1727,
        ENC_IDENTITY_7BIT = 1728,
        ENC_IDENTITY_8BIT = 1729,
        ENC_IDENTITY_BINARY = 1730,
        ENC_EXTENSION = 1731
    }

    /// <summary>
    /// One entity of an item held as MIME, with its place in the tree.
    /// </summary>
    public class NotesMIMEEntity
    {
        readonly MimeEntity entity;
        readonly NotesMIMEEntity parent;
        readonly int index;

        internal NotesMIMEEntity(MimeEntity entity, NotesMIMEEntity parent, int index)
        {
            this.entity = entity;
            this.parent = parent;
            this.index = index;
        }

        /// <summary>
        /// The main type only, such as "multipart" or "text".
        /// </summary>
        public string ContentType
        {
            get { return entity.ContentType.MediaType ?? ""; }
        }

        /// <summary>
        /// The subtype, such as "alternative" or "html"; "" when there is none.
        /// </summary>
        public string ContentSubType
        {
            get { return entity.ContentType.MediaSubtype ?? ""; }
        }

        /// <summary>
        /// The content as it is stored, still in its transfer encoding; null for a multipart.
        /// </summary>
        public string ContentAsText
        {
            get
            {
                var part = entity as MimePart;
                if (part == null || part.Content == null)
                {
                    return null;
                }
                using (var stream = new MemoryStream())
                {
                    part.Content.Stream.Position = 0;
                    part.Content.Stream.CopyTo(stream);
                    return System.Text.Encoding.UTF8.GetString(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// The content transfer encoding.
        /// </summary>
        public MIME_ENCODING Encoding
        {
            get
            {
                switch ((entity as MimePart)?.ContentTransferEncoding)
                {
                    case ContentEncoding.Base64: return MIME_ENCODING.ENC_BASE64;
                    case ContentEncoding.QuotedPrintable: return MIME_ENCODING.ENC_QUOTED_PRINTABLE;
                    case ContentEncoding.SevenBit: return MIME_ENCODING.ENC_IDENTITY_7BIT;
                    case ContentEncoding.EightBit: return MIME_ENCODING.ENC_IDENTITY_8BIT;
                    case ContentEncoding.Binary: return MIME_ENCODING.ENC_IDENTITY_BINARY;
                    default: return MIME_ENCODING.ENC_NONE;
                }
            }
        }

        /// <summary>
        /// The first child of a multipart, or null.
        /// </summary>
        public NotesMIMEEntity GetFirstChildEntity()
        {
            var multipart = entity as Multipart;
            return multipart != null && multipart.Count > 0 ? new NotesMIMEEntity(multipart[0], this, 0) : null;
        }

        /// <summary>
        /// The next child of the same parent, or null.
        /// </summary>
        public NotesMIMEEntity GetNextSibling()
        {
            var multipart = parent == null ? null : parent.entity as Multipart;
            return multipart != null && index + 1 < multipart.Count ? new NotesMIMEEntity(multipart[index + 1], parent, index + 1) : null;
        }

        /// <summary>
        /// The parent entity, or null for the root.
        /// </summary>
        public NotesMIMEEntity GetParentEntity()
        {
            return parent;
        }
    }
}
