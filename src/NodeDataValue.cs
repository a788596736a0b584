namespace DorreRen
{
    /// <summary>
    /// One value read from a DXL document: the item or note field name, its text and the DXL element it came from.
    /// </summary>
    public class NodeDataValue
    {
        /// <summary>
        /// The item name, or the noteinfo field name.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The value as text, or HTML for rich text.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The DXL element the value came from: text, datetime, richtext, rawitemdata or name.
        /// </summary>
        public string type { get; set; }
    }
}
