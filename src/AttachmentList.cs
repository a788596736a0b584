namespace DorreRen
{
    /// <summary>
    /// An attachment extracted from a Notes document into the temporary folder.
    /// </summary>
    public class AttachmentList
    {
        /// <summary>
        /// The attachment's file name.
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// The path of the extracted file.
        /// </summary>
        public string filepath { get; set; }
    }
}
