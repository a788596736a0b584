using Domino;

namespace DorreRen
{
    /// <summary>
    /// The listing data of one view entry: its type, attachment state and recipients.
    /// </summary>
    public class clsMessageHeader
    {
        /// <summary>
        /// The entry the header was read from.
        /// </summary>
        public NotesViewEntry viewEntry { get; set; }

        /// <summary>
        /// The message class, such as IPM.Note.
        /// </summary>
        public string szTYPE { get; set; }

        /// <summary>
        /// "True" when the document has attachments, else "False".
        /// </summary>
        public string szATTSTAT { get; set; }

        /// <summary>
        /// The To recipients, joined with ';'.
        /// </summary>
        public string szTO { get; set; }

        /// <summary>
        /// The Cc recipients, joined with ';'.
        /// </summary>
        public string szCC { get; set; }

        /// <summary>
        /// The Bcc recipients, joined with ';'.
        /// </summary>
        public string szBCC { get; set; }
    }
}
