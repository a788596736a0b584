// Replacement for Aspose.Email (see MailMessage.cs): mbox files.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    /// <summary>
    /// Writes messages to an mbox file.
    /// </summary>
    public abstract class MboxStorageWriter : IDisposable
    {
        Stream stream;

        protected MboxStorageWriter(string path)
        {
            stream = File.Create(path);
        }

        /// <summary>
        /// Appends one record: the From_ line, the message with its From_-like lines quoted, a blank line.
        /// </summary>
        public string WriteMessage(MailMessage message)
        {
            MimeMessage mime = message.ToMime();
            byte[] data;
            using (var buffer = new MemoryStream())
            {
                mime.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, buffer);
                data = buffer.ToArray();
            }
            string sender = mime.From.Mailboxes.Select(m => m.Address).FirstOrDefault(a => !string.IsNullOrEmpty(a)) ?? "MAILER-DAEMON";
            DateTime date = mime.Headers.Contains(HeaderId.Date) ? mime.Date.UtcDateTime : DateTime.UtcNow;
            var record = new StringBuilder();
            record.Append("From ").Append(sender).Append(' ')
                .Append(date.ToString("ddd MMM ", CultureInfo.InvariantCulture)).Append(date.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2))
                .Append(date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture)).Append('\n');
            record.Append(Quote(Encoding.UTF8.GetString(data)));
            if (record[record.Length - 1] != '\n')
            {
                record.Append('\n');
            }
            record.Append('\n');
            byte[] bytes = Encoding.UTF8.GetBytes(record.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            return mime.MessageId;
        }

        /// <summary>
        /// How lines that would read as a From_ line are quoted.
        /// </summary>
        protected abstract string Quote(string text);

        /// <summary>
        /// Closes the file; safe to call more than once.
        /// </summary>
        public void Dispose()
        {
            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }
    }

    /// <summary>
    /// The mboxrd flavour: every line matching "^>*From " gets one more '>'.
    /// </summary>
    public class MboxrdStorageWriter : MboxStorageWriter
    {
        public MboxrdStorageWriter(string path, bool leaveOpen) : base(path)
        {
        }

        protected override string Quote(string text)
        {
            return Regex.Replace(text, "^(>*From )", ">$1", RegexOptions.Multiline);
        }
    }
}
