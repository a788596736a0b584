namespace DorreRen
{
    /// <summary>
    /// The HTML and plain text bodies read from a Notes document.
    /// </summary>
    public class NSFMessageBody
    {
        /// <summary>
        /// The HTML body.
        /// </summary>
        public string HTMLBody { get; set; }

        /// <summary>
        /// The plain text body.
        /// </summary>
        public string TextBody { get; set; }
    }
}
