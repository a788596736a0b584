namespace DorreRen
{
    /// <summary>
    /// What DXLReader.dxlfilereader reads from one DXL document.
    /// </summary>
    public class dxlfiledataobject
    {
        /// <summary>
        /// The document's form name.
        /// </summary>
        public string doctype { get; set; }

        /// <summary>
        /// Every value read, in document order.
        /// </summary>
        public System.Collections.Generic.List<NodeDataValue> dxldata { get; set; }

        /// <summary>
        /// The decoded $FILE attachments.
        /// </summary>
        public System.Collections.Generic.List<AttachmentFile> Attachments { get; set; }
    }
}
