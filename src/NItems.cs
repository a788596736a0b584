namespace DorreRen
{
    /// <summary>
    /// One Notes item: its name and its value as display text.
    /// </summary>
    public class NItems
    {
        /// <summary>
        /// The item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The item's value as display text.
        /// </summary>
        public string Value { get; set; }
    }
}
