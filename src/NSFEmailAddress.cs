namespace DorreRen
{
    /// <summary>
    /// A recipient or sender parsed from a Notes address item.
    /// </summary>
    public class NSFEmailAddress
    {
        /// <summary>
        /// The display name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The e-mail address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// The address as the item shows it.
        /// </summary>
        public string DisplayString { get; set; }
    }
}
