// Stand-in for the Notes COM API: see NotesSession.cs.
using System.Linq;
using System.Text;
using System.Xml;

namespace Domino
{
    /// <summary>
    /// Exports documents as DXL text.
    /// </summary>
    public class NotesDXLExporter
    {
        /// <summary>
        /// The document as a DXL document: declaration first, DOCTYPE on its own line, LF line ends.
        /// </summary>
        public string Export(object document)
        {
            var element = ((NotesDocument)document).Element;
            string form = element.HasAttribute("form") ? element.GetAttribute("form") : "Memo";
            var dxl = new StringBuilder();
            dxl.Append("<?xml version='1.0' encoding='utf-8'?>\n");
            dxl.Append("<!DOCTYPE document SYSTEM 'xmlschemas/domino_9_0_1.dtd'>\n");
            dxl.Append("<document xmlns='http://www.lotus.com/dxl' version='9.0' form='" + System.Security.SecurityElement.Escape(form) + "'>\n");
            foreach (var child in element.ChildNodes.OfType<XmlElement>())
            {
                dxl.Append(child.OuterXml.Replace("\r\n", "\n")).Append('\n');
            }
            dxl.Append("</document>\n");
            return dxl.ToString();
        }
    }
}
