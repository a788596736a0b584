namespace DorreRen
{
    /// <summary>
    /// One record of the per-item upload log.
    /// </summary>
    public class LogItem
    {
        /// <summary>
        /// The item's position in its view.
        /// </summary>
        public string ItemsId { get; set; }

        /// <summary>
        /// The item's subject.
        /// </summary>
        public string ItemsSubject { get; set; }

        /// <summary>
        /// The upload status.
        /// </summary>
        public string ItemsStatus { get; set; }

        /// <summary>
        /// The folder of the item.
        /// </summary>
        public string ItemsFolder { get; set; }

        /// <summary>
        /// Any message about the upload.
        /// </summary>
        public string comments { get; set; }
    }
}
