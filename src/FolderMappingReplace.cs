using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DorreRen
{
    /// <summary>
    /// Edits the source to target folder name pairs. The pairs saved in the file at MappingPath (one
    /// "source=target" a line) take the place of the given ones of the same source; OK saves the pairs there.
    /// </summary>
    public partial class FolderMappingReplace : Form
    {
        /// <summary>
        /// The pairs: given before the dialog opens, the edited ones after OK.
        /// </summary>
        public List<MappingFolderReplace> _mappingFolders { get; set; }

        /// <summary>
        /// The file the pairs are kept in.
        /// </summary>
        public string MappingPath { get; set; }

        public FolderMappingReplace()
        {
            InitializeComponent();
        }

        private void FolderMappingReplace_Load(object sender, EventArgs e)
        {
            var pairs = (_mappingFolders ?? new List<MappingFolderReplace>()).Select(p => new MappingFolderReplace { source_folder = p.source_folder, destination_folder = p.destination_folder }).ToList();
            if (!string.IsNullOrEmpty(MappingPath) && File.Exists(MappingPath))
            {
                foreach (string line in File.ReadAllLines(MappingPath).Where(l => l.Contains("=")))
                {
                    string source = line.Substring(0, line.IndexOf('='));
                    string target = line.Substring(line.IndexOf('=') + 1);
                    var known = pairs.Where(p => p.source_folder == source).ToList();
                    known.ForEach(p => p.destination_folder = target);
                    if (known.Count == 0)
                    {
                        pairs.Add(new MappingFolderReplace { source_folder = source, destination_folder = target });
                    }
                }
            }
            foreach (var pair in pairs.GroupBy(p => p.source_folder).Select(g => g.First()))
            {
                dataGridViewPairs.Rows.Add(pair.source_folder, pair.destination_folder);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            _mappingFolders = dataGridViewPairs.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && !string.IsNullOrEmpty(r.Cells[0].Value as string))
                .Select(r => new MappingFolderReplace { source_folder = (string)r.Cells[0].Value, destination_folder = (r.Cells[1].Value as string) ?? "" }).ToList();
            if (!string.IsNullOrEmpty(MappingPath))
            {
                File.WriteAllLines(MappingPath, _mappingFolders.Select(p => p.source_folder + "=" + p.destination_folder));
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
