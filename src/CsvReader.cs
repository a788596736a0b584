using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DorreRen
{
    /// <summary>
    /// Reads a comma-separated file record by record, as SMTPConfigration.ExportCsv writes it: every field in
    /// double quotes, the header first. A quote ends a quoted field only before a comma or the end of a line,
    /// so quotes and commas inside a field come back as they were written.
    /// </summary>
    public class CsvReader : IDisposable
    {
        readonly StreamReader reader;

        /// <summary>
        /// Opens the file for reading; throws while another program holds it for writing.
        /// </summary>
        public CsvReader(string path, Encoding encoding)
        {
            reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read), encoding);
        }

        /// <summary>
        /// The fields of the current record.
        /// </summary>
        public List<string> Fields { get; private set; } = new List<string>();

        /// <summary>
        /// Reads the next record into Fields; false at the end of the file. Blank lines are skipped.
        /// </summary>
        public bool ReadNextRecord()
        {
            string line;
            do
            {
                line = reader.ReadLine();
                if (line == null)
                {
                    return false;
                }
            }
            while (line.Length == 0);

            Fields = new List<string>();
            StringBuilder field = new StringBuilder();
            int i = 0;
            while (true)
            {
                if (i < line.Length && line[i] == '"')
                {
                    i++;
                    while (true)
                    {
                        if (i >= line.Length)
                        {
                            string next = reader.ReadLine();
                            if (next == null)
                            {
                                break;
                            }
                            field.Append('\n');
                            line = next;
                            i = 0;
                            continue;
                        }
                        if (line[i] == '"' && (i + 1 == line.Length || line[i + 1] == ','))
                        {
                            i++;
                            break;
                        }
                        field.Append(line[i++]);
                    }
                }
                while (i < line.Length && line[i] != ',')
                {
                    field.Append(line[i++]);
                }
                Fields.Add(field.ToString());
                field.Clear();
                if (i >= line.Length)
                {
                    return true;
                }
                i++;
            }
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
