namespace DorreRen
{
    /// <summary>
    /// An attachment decoded from a DXL $FILE item.
    /// </summary>
    public class AttachmentFile
    {
        /// <summary>
        /// The attachment's file name.
        /// </summary>
        public string filename { get; set; }

        /// <summary>
        /// The decoded file content.
        /// </summary>
        public byte[] filedata { get; set; }
    }
}
