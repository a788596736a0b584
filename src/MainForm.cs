using System.Windows.Forms;

namespace DorreRen
{
    /// <summary>
    /// The main window.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Creates the window.
        /// </summary>
        public MainForm()
        {
            Text = "NSF Converter";
        }
    }
}
