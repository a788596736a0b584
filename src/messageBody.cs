namespace DorreRen
{
    /// <summary>
    /// One body part found by DXLReader.getBodyData.
    /// </summary>
    public class messageBody
    {
        /// <summary>
        /// The content type: html, text, richtext and the like.
        /// </summary>
        public string messagetype { get; set; }

        /// <summary>
        /// The content transfer encoding, or empty.
        /// </summary>
        public string encoding { get; set; }

        /// <summary>
        /// The body text.
        /// </summary>
        public string MessageBody { get; set; }
    }
}
