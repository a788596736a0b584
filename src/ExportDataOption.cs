namespace DorreRen
{
    /// <summary>
    /// One export format offered in the export dialog.
    /// </summary>
    public class ExportDataOption
    {
        /// <summary>
        /// Whether the format is chosen.
        /// </summary>
        public bool exportcheck { get; set; }

        /// <summary>
        /// The format's short name, such as PST or MBOX.
        /// </summary>
        public string ExportOption { get; set; }

        /// <summary>
        /// The format's description.
        /// </summary>
        public string ExportDesc { get; set; }
    }
}
