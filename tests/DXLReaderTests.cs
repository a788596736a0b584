using System;
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// DXLReader: the DXL document reader and the rich text to HTML converter.
    /// </summary>
    public class DXLReaderTests
    {
        const string Document =
            "<?xml version='1.0' encoding='utf-8'?>\n" +
            "<!DOCTYPE document SYSTEM 'xmlschemas/domino_9_0_1.dtd'>\n" +
            "<document version='9.0' form='Memo'>\n" +
            "<noteinfo noteid='8fa'><created><datetime>20240131T142530,12+01</datetime></created></noteinfo>\n" +
            "<item name='Subject'><text>Hello &amp; welcome</text></item>\n" +
            "<item name='Body'><richtext>\n" +
            "<pardef id='1'/>\n" +
            "<par def='1'>First line</par>\n" +
            "<par def='1'><urllink href='http://example.test/a' targetframe='_blank'>link</urllink></par>\n" +
            "<table><tablerow><tablecell><par>c1</par></tablecell></tablerow></table>\n" +
            "<par><picture height='10px' width='20px'><gif>R0lGODlhAQABAAAAACw=</gif></picture></par>\n" +
            "</richtext></item>\n" +
            "<item name='$FILE'><object><file hosttype='msdos' name='a.txt'><filedata>FILEDATA</filedata></file></object></item>\n" +
            "</document>";

        static dxlfiledataobject Read(string dxl)
        {
            return new DXLReader().dxlfilereader(dxl.Split('\n'));
        }

        [Fact]
        public void ReadsItemsRichTextAndAttachments()
        {
            var result = Read(Document.Replace("FILEDATA", System.Convert.ToBase64String(Encoding.UTF8.GetBytes("hello file"))));

            Assert.Equal("Memo", result.doctype);
            Assert.Equal("Hello & welcome", result.dxldata.Single(d => d.Key == "Subject").Value);
            Assert.Equal("datetime", result.dxldata.Single(d => d.Key == "created").type);
            string body = result.dxldata.Single(d => d.Key == "Body" && d.type == "richtext").Value.Replace(Environment.NewLine, "");
            Assert.Contains("<p>First line</p>", body);
            Assert.Contains("<a href=\"http://example.test/a\" target=\"_blank\" >link", body);
            Assert.Contains("<table><tr><td><p>c1", body);
            Assert.Contains("<img height=\"10px\" width=\"20px\" src=\"data:image/gif;base64,R0lGODlhAQABAAAAACw=\">", body);
            var file = Assert.Single(result.Attachments);
            Assert.Equal("a.txt", file.filename);
            Assert.Equal("hello file", Encoding.UTF8.GetString(file.filedata));
        }

        [Fact]
        public void InvalidAttachmentDataOrBadXmlGivesNull()
        {
            Assert.Null(Read(Document.Replace("FILEDATA", "not*base64")));
            Assert.Null(Read("\n" + Document));
        }

        static string ToHtml(string richtext)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<richtext>" + richtext + "</richtext>");
            return new DXLReader().RichTextToHtmlConverter(doc.DocumentElement).Replace(Environment.NewLine, "");
        }

        [Fact]
        public void RichTextBranches()
        {
            // font, code and formula keep none of their content
            Assert.Equal("", ToHtml("<font size='9pt'>x</font><code>y</code><formula>z</formula>"));
            // text is HTML encoded; an empty paragraph is dropped
            Assert.Equal("<p>a &lt; b</p>", ToHtml("<par>a &lt; b</par><par/>"));
            Assert.Equal("<p>bold</p>", ToHtml("<par><run><font style='bold'/>bold</run></par>"));
            // an empty table keeps its raw markup
            Assert.Equal("<table></table>", ToHtml("<table/>"));
            Assert.Equal("<a href=\"h\" >t</a>", ToHtml("<urllink href='h'>t</urllink>"));
            Assert.Equal("<img src=\"data:image/jpeg;base64,AB\">", ToHtml("<picture><jpeg>A\nB</jpeg></picture>"));
            Assert.Equal("<img src=\"data:image/bmp;base64,CD\">", ToHtml("<picture><notesbitmap>CD</notesbitmap></picture>"));
            Assert.Equal("<img src=\"logo.gif\">", ToHtml("<picture><imageref name='logo.gif'/></picture>"));
            Assert.Equal("<img src=\"data:image/png;base64,EF\">", ToHtml("<picture><other>EF</other></picture>"));
            Assert.Equal("<tr>r</tr><td>c</td>", ToHtml("<tablerow>r</tablerow><tablecell>c</tablecell>"));
        }

        [Fact]
        public void DatesKeepTheirTimeAndPercentagesStay()
        {
            Assert.Equal(new DateTime(2024, 1, 31, 14, 25, 30), DateTime.Parse(new DXLReader().ParseDateTime("20240131T142530,12+01")));
            Assert.Equal("20% off!", new DXLReader().EntityToUnicode("20% off%21"));
        }
    }
}
