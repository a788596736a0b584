namespace DorreRen
{
    /// <summary>
    /// A source to destination folder name pair, applied when folders are created in the target.
    /// </summary>
    public class MappingFolderReplace
    {
        /// <summary>
        /// The source folder name.
        /// </summary>
        public string source_folder { get; set; }

        /// <summary>
        /// The folder name it becomes.
        /// </summary>
        public string destination_folder { get; set; }
    }
}
