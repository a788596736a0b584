namespace DorreRen
{
    /// <summary>
    /// A progress row of a conversion or migration, shown in the log lists.
    /// </summary>
    public class savingLogProgress
    {
        /// <summary>
        /// The source store name.
        /// </summary>
        public string mailbox_name { get; set; }

        /// <summary>
        /// The folder being saved.
        /// </summary>
        public string folder_path { get; set; }

        /// <summary>
        /// How many items the folder holds.
        /// </summary>
        public int loaded_message_count { get; set; }

        /// <summary>
        /// How many items were saved so far.
        /// </summary>
        public int saved_message_count { get; set; }

        /// <summary>
        /// The target mailbox.
        /// </summary>
        public string currentmailbox { get; set; }
    }
}
