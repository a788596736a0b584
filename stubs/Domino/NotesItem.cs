// Stand-in for the Notes COM API: see NotesSession.cs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using MimeKit;

namespace Domino
{
    /// <summary>
    /// One item of a document.
    /// </summary>
    public class NotesItem
    {
        internal NotesItem(XmlElement element)
        {
            Element = element;
        }

        internal XmlElement Element { get; }

        /// <summary>
        /// The item's name.
        /// </summary>
        public string Name
        {
            get { return Element.GetAttribute("name"); }
        }

        /// <summary>
        /// The values: the plain text for rich text and MIME items, object[] otherwise.
        /// </summary>
        public object Values
        {
            get
            {
                var value = Element.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                if (value != null && (value.Name == "richtext" || value.Name == "mime"))
                {
                    return ValueArray()[0];
                }
                return ValueArray();
            }
        }

        /// <summary>
        /// The values as object[]: strings, DateTime for dates, double for numbers.
        /// </summary>
        internal object[] ValueArray()
        {
            var values = Element.ChildNodes.OfType<XmlElement>().SelectMany(Read).ToArray();
            return values.Length == 0 ? new object[] { "" } : values;
        }

        static object[] Read(XmlElement value)
        {
            switch (value.Name)
            {
                case "text":
                    return new object[] { value.InnerText };
                case "datetime":
                    return new object[] { ParseDateTime(value.InnerText) };
                case "number":
                    return new object[] { double.Parse(value.InnerText, CultureInfo.InvariantCulture) };
                case "textlist":
                case "datetimelist":
                case "numberlist":
                    return value.ChildNodes.OfType<XmlElement>().SelectMany(Read).ToArray();
                case "richtext":
                    var paragraphs = value.SelectNodes(".//par").OfType<XmlElement>().Select(p => p.InnerText).ToArray();
                    return new object[] { paragraphs.Length == 0 ? value.InnerText.Trim() : string.Join("\r\n", paragraphs) };
                case "mime":
                    return new object[] { new MimeMessage { Body = MimeEntity.Load(MimeStream(value)) }.TextBody ?? "" };
                case "object":
                    return value.SelectNodes("file/@name").OfType<XmlAttribute>().Select(a => (object)a.Value).ToArray();
                default:
                    return new object[0];
            }
        }

        static Stream MimeStream(XmlElement mime)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(mime.InnerText.TrimStart()));
        }

        /// <summary>
        /// Reads a DXL date: yyyyMMdd, then optionally THHmmss, ",hundredths" and a zone such as +01 or -0530.
        /// </summary>
        static DateTime ParseDateTime(string text)
        {
            var m = Regex.Match(text.Trim(), @"^(\d{8})(?:T(\d{6})(?:,(\d{1,2}))?)?(?:([+-])(\d{2})(\d{2})?)?$");
            if (!m.Success)
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            var local = DateTime.ParseExact(m.Groups[1].Value + (m.Groups[2].Success ? m.Groups[2].Value : "000000"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            if (!m.Groups[2].Success || !m.Groups[4].Success)
            {
                return local;
            }
            var offset = new TimeSpan(int.Parse(m.Groups[5].Value), m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0, 0);
            return new DateTimeOffset(local, m.Groups[4].Value == "-" ? -offset : offset).LocalDateTime;
        }

        /// <summary>
        /// The root MIME entity of an item held as MIME, or null.
        /// </summary>
        public NotesMIMEEntity GetMIMEEntity()
        {
            var mime = Element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "mime");
            return mime == null ? null : new NotesMIMEEntity(MimeEntity.Load(MimeStream(mime)), null, 0);
        }
    }
}
