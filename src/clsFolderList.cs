namespace DorreRen
{
    /// <summary>
    /// One Notes view or folder of a source database, with its node in the folder tree.
    /// </summary>
    public class clsFolderList
    {
        /// <summary>
        /// The view or folder name that NotesDatabase.GetView accepts.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// The folder's name.
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// The check box node of this folder in the tree.
        /// </summary>
        public System.Windows.Forms.TreeNode TreeNode { get; set; }
    }
}
