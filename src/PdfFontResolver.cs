using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace DorreRen
{
    /// <summary>
    /// Gives PDFsharp the machine's fonts where it can't find them itself (under Mono): every family is drawn with
    /// DejaVu Sans in the asked style.
    /// </summary>
    public class PdfFontResolver : IFontResolver
    {
        static readonly string[] Folders = { "/usr/share/fonts/truetype/dejavu", "/usr/share/fonts/TTF", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };

        /// <summary>
        /// The face for a family and style.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo("DejaVuSans" + (isBold ? "-Bold" : "") + (isItalic ? (isBold ? "Oblique" : "-Oblique") : ""));
        }

        /// <summary>
        /// The font file of a face.
        /// </summary>
        public byte[] GetFont(string faceName)
        {
            string path = Folders.Where(f => !string.IsNullOrEmpty(f)).Select(f => Path.Combine(f, faceName + ".ttf")).FirstOrDefault(File.Exists)
                ?? Folders.Where(f => !string.IsNullOrEmpty(f)).Select(f => Path.Combine(f, "DejaVuSans.ttf")).First(File.Exists);
            return File.ReadAllBytes(path);
        }
    }
}
