using System;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using PdfSharp.Fonts;
using TheArtOfDev.HtmlRenderer.PdfSharp;

namespace DorreRen
{
    /// <summary>
    /// Turns a message into a PDF file: the message is saved as an HTML page in the temporary folder, and the page
    /// is rendered to the PDF.
    /// </summary>
    public class PDFCreator
    {
        /// <summary>
        /// The folder for the intermediate HTML page.
        /// </summary>
        public string tempPath { get; set; }

        /// <summary>
        /// Writes the message as a PDF file at pdfPath.
        /// </summary>
        public void CreatePDFFromHTMLFile(MapiMessage message, string pdfPath)
        {
            if (GlobalFontSettings.FontResolver == null && Type.GetType("Mono.Runtime") != null)
            {
                GlobalFontSettings.FontResolver = new PdfFontResolver();
            }
            string folder = string.IsNullOrEmpty(tempPath) ? Path.GetTempPath() : tempPath;
            string htmlPath = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".html");
            try
            {
                message.Save(htmlPath, SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                using (var document = PdfGenerator.GeneratePdf(File.ReadAllText(htmlPath), PdfSharp.PageSize.A4))
                {
                    document.Save(pdfPath);
                }
            }
            finally
            {
                File.Delete(htmlPath);
            }
        }
    }
}
