using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;



namespace DorreRen
{
    class DXLReader
    {
        private string StringBuilderReplaceOne(StringBuilder data, string strOld, string strNew)
        {
            data.Replace(strOld, strNew);
            return data.ToString();
        }
        private readonly string[] SpecialChar = new[] { "&#xff0c;", "&#xff1d;", "   \u0003 \u000c \u0002 \u0005 1.", "&#xf04a;", "&#xf026;", "&#xf156;", "&#xf006;", "   \u007f \u000c \u0002 ? ", "&#xf078;", "&#xf04b;", "   ? \b \u0002 ? ", "   & \n \u0002 ( ", "&#xf099;", "\u0002 \u0002   \u0001 I   I       ", "&#xf15f;", "\u0002 \u000f   \u0002 ? ! ?       \r\n", "\u0002 \u0001   \u0003 # !         \r\n" };

        List<string> LstSpecialCharaters = new List<string>();

        public string removeSpecialChar(string tempStr)
        {
            try
            {
                if (!string.IsNullOrEmpty(tempStr))
                {
                    tempStr = tempStr.Split(SpecialChar, StringSplitOptions.RemoveEmptyEntries)[0];
                }
            }
            catch
            {
            }
            return tempStr;
        }
        public String EntityToUnicode(String html)
        {

            html = html.Replace("=3D", "=");
            html = html.Replace("&quot;", "\"");
            html = html.Replace("&apos;", "'");
            html = html.Replace("&lt;", "<");
            html = html.Replace("&gt;", ">");
            html = html.Replace("&nbsp;", " ");
            html = html.Replace("&iexcl;", "¡");
            html = html.Replace("&cent;", "¢");
            html = html.Replace("&pound;", "£");
            html = html.Replace("&curren;", "¤");
            html = html.Replace("&yen;", "¥");
            html = html.Replace("&brvbar;", "¦");
            html = html.Replace("&sect;", "§");
            html = html.Replace("&uml;", "¨");
            html = html.Replace("&copy;", "©");
            html = html.Replace("&ordf;", "ª");
            html = html.Replace("&laquo;", "«");
            html = html.Replace("&not;", "¬");
            html = html.Replace("&shy;", "\u00AD");
            html = html.Replace("&reg;", "®");
            html = html.Replace("&macr;", "¯");
            html = html.Replace("&deg;", "°");
            html = html.Replace("&plusmn;", "±");
            html = html.Replace("&sup2;", "²");
            html = html.Replace("&sup3;", "³");
            html = html.Replace("&acute;", "´");
            html = html.Replace("&micro;", "µ");
            html = html.Replace("&para;", "¶");
            html = html.Replace("&middot;", "·");
            html = html.Replace("&cedil;", "¸");
            html = html.Replace("&sup1;", "¹");
            html = html.Replace("&ordm;", "º");
            html = html.Replace("&raquo;", "»");
            html = html.Replace("&frac14;", "¼");
            html = html.Replace("&frac12;", "½");
            html = html.Replace("&frac34;", "¾");
            html = html.Replace("&iquest;", "¿");
            html = html.Replace("&times;", "×");
            html = html.Replace("&divide;", "÷");
            html = html.Replace("&Agrave;", "À");
            html = html.Replace("&Aacute;", "Á");
            html = html.Replace("&Acirc;", "Â");
            html = html.Replace("&Atilde;", "Ã");
            html = html.Replace("&Auml;", "Ä");
            html = html.Replace("&Aring;", "Å");
            html = html.Replace("&AElig;", "Æ");
            html = html.Replace("&Ccedil;", "Ç");
            html = html.Replace("&Egrave;", "È");
            html = html.Replace("&Eacute;", "É");
            html = html.Replace("&Ecirc;", "Ê");
            html = html.Replace("&Euml;", "Ë");
            html = html.Replace("&Igrave;", "Ì");
            html = html.Replace("&Iacute;", "Í");
            html = html.Replace("&Icirc;", "Î");
            html = html.Replace("&Iuml;", "Ï");
            html = html.Replace("&ETH;", "Ð");
            html = html.Replace("&Ntilde;", "Ñ");
            html = html.Replace("&Ograve;", "Ò");
            html = html.Replace("&Oacute;", "Ó");
            html = html.Replace("&Ocirc;", "Ô");
            html = html.Replace("&Otilde;", "Õ");
            html = html.Replace("&Ouml;", "Ö");
            html = html.Replace("&Oslash;", "Ø");
            html = html.Replace("&Ugrave;", "Ù");
            html = html.Replace("&Uacute;", "Ú");
            html = html.Replace("&Ucirc;", "Û");
            html = html.Replace("&Uuml;", "Ü");
            html = html.Replace("&Yacute;", "Ý");
            html = html.Replace("&THORN;", "Þ");
            html = html.Replace("&szlig;", "ß");
            html = html.Replace("&agrave;", "à");
            html = html.Replace("&aacute;", "á");
            html = html.Replace("&acirc;", "â");
            html = html.Replace("&atilde;", "ã");
            html = html.Replace("&auml;", "ä");
            html = html.Replace("&aring;", "å");
            html = html.Replace("&aelig;", "æ");
            html = html.Replace("&ccedil;", "ç");
            html = html.Replace("&egrave;", "è");
            html = html.Replace("&eacute;", "é");
            html = html.Replace("&ecirc;", "ê");
            html = html.Replace("&euml;", "ë");
            html = html.Replace("&igrave;", "ì");
            html = html.Replace("&iacute;", "í");
            html = html.Replace("&icirc;", "î");
            html = html.Replace("&iuml;", "ï");
            html = html.Replace("&eth;", "ð");
            html = html.Replace("&ntilde;", "ñ");
            html = html.Replace("&ograve;", "ò");
            html = html.Replace("&oacute;", "ó");
            html = html.Replace("&ocirc;", "ô");
            html = html.Replace("&otilde;", "õ");
            html = html.Replace("&ouml;", "ö");
            html = html.Replace("&oslash;", "ø");
            html = html.Replace("&ugrave;", "ù");
            html = html.Replace("&uacute;", "ú");
            html = html.Replace("&ucirc;", "û");
            html = html.Replace("&uuml;", "ü");
            html = html.Replace("&yacute;", "ý");
            html = html.Replace("&thorn;", "þ");
            html = html.Replace("&yuml;", "ÿ");
            html = html.Replace("&amp;", "&");



            html = html.Replace("%20", " ");
            html = html.Replace("%21", "!");
            html = html.Replace("%22", "\"");
            html = html.Replace("%23", "#");
            html = html.Replace("%24", "$");
            html = html.Replace("%25", "%");
            html = html.Replace("%26", "&");
            html = html.Replace("%27", "'");
            html = html.Replace("%28", "(");
            html = html.Replace("%29", ")");
            html = html.Replace("%2A", "*");
            html = html.Replace("%2B", "+");
            html = html.Replace("%2C", ",");
            html = html.Replace("%2D", "-");
            html = html.Replace("%2E", ".");
            html = html.Replace("%2F", "/");

            // HTML codes 30-39
            html = html.Replace("%30", "0");
            html = html.Replace("%31", "1");
            html = html.Replace("%32", "2");
            html = html.Replace("%33", "3");
            html = html.Replace("%34", "4");
            html = html.Replace("%35", "5");
            html = html.Replace("%36", "6");
            html = html.Replace("%37", "7");
            html = html.Replace("%38", "8");
            html = html.Replace("%39", "9");

            html = html.Replace("%3A", ":");
            html = html.Replace("%3B", ";");
            html = html.Replace("%3C", "<");
            html = html.Replace("%3D", "=");
            html = html.Replace("%3E", ">");
            html = html.Replace("%3F", "?");

            // HTML codes 40-49
            html = html.Replace("%40", "@");
            html = html.Replace("%41", "A");
            html = html.Replace("%42", "B");
            html = html.Replace("%43", "C");
            html = html.Replace("%44", "D");
            html = html.Replace("%45", "E");
            html = html.Replace("%46", "F");
            html = html.Replace("%47", "G");
            html = html.Replace("%48", "H");
            html = html.Replace("%49", "I");

            html = html.Replace("%4A", "J");
            html = html.Replace("%4B", "K");
            html = html.Replace("%4C", "L");
            html = html.Replace("%4D", "M");
            html = html.Replace("%4E", "N");
            html = html.Replace("%4F", "O");

            // HTML codes 50-59
            html = html.Replace("%50", "P");
            html = html.Replace("%51", "Q");
            html = html.Replace("%52", "R");
            html = html.Replace("%53", "S");
            html = html.Replace("%54", "T");
            html = html.Replace("%55", "U");
            html = html.Replace("%56", "V");
            html = html.Replace("%57", "W");
            html = html.Replace("%58", "X");
            html = html.Replace("%59", "Y");

            html = html.Replace("%5A", "Z");
            html = html.Replace("%5B", "[");
            html = html.Replace("%5C", " "); // (blackslash)
            html = html.Replace("%5D", "]");
            html = html.Replace("%5E", "^");
            html = html.Replace("%5F", "_");

            // HTML codes 60-69
            html = html.Replace("%60", "`");
            html = html.Replace("%61", "a");
            html = html.Replace("%62", "b");
            html = html.Replace("%63", "c");
            html = html.Replace("%64", "d");
            html = html.Replace("%65", "e");
            html = html.Replace("%66", "f");
            html = html.Replace("%67", "g");
            html = html.Replace("%68", "h");
            html = html.Replace("%69", "i");

            html = html.Replace("%6A", "j");
            html = html.Replace("%6B", "k");
            html = html.Replace("%6C", "l");
            html = html.Replace("%6D", "m");
            html = html.Replace("%6E", "n");
            html = html.Replace("%6F", "o");

            // HTML codes 70-79
            html = html.Replace("%70", "p");
            html = html.Replace("%71", "q");
            html = html.Replace("%72", "r");
            html = html.Replace("%73", "s");
            html = html.Replace("%74", "t");
            html = html.Replace("%75", "u");
            html = html.Replace("%76", "v");
            html = html.Replace("%77", "w");
            html = html.Replace("%78", "x");
            html = html.Replace("%79", "y");

            html = html.Replace("%7A", "z");
            html = html.Replace("%7B", "{");
            html = html.Replace("%7C", "|");
            html = html.Replace("%7D", "}");
            html = html.Replace("%7E", "~");
            html = html.Replace("%7F", "");

            // HTML codes 80-89
            html = html.Replace("%80", "`");
            html = html.Replace("%81", "\u0081");
            html = html.Replace("%82", "‚");
            html = html.Replace("%83", "ƒ");
            html = html.Replace("%84", "„");
            html = html.Replace("%85", "…");
            html = html.Replace("%86", "†");
            html = html.Replace("%87", "‡");
            html = html.Replace("%88", "ˆ");
            html = html.Replace("%89", "‰");

            html = html.Replace("%8A", "Š");
            html = html.Replace("%8B", "‹");
            html = html.Replace("%8C", "Œ");
            html = html.Replace("%8D", "\u008D");
            html = html.Replace("%8E", "Ž");
            html = html.Replace("%8F", "\u008F");

            // HTML codes 90-99
            html = html.Replace("%90", "\u0090");
            html = html.Replace("%91", "‘");
            html = html.Replace("%92", "’");
            html = html.Replace("%93", "“");
            html = html.Replace("%94", "”");
            html = html.Replace("%95", "•");
            html = html.Replace("%96", "–");
            html = html.Replace("%97", "—");
            html = html.Replace("%98", "˜");
            html = html.Replace("%99", "™");

            html = html.Replace("%9A", "š");
            html = html.Replace("%9B", "›");
            html = html.Replace("%9C", "œ");
            html = html.Replace("%9D", "\u009D");
            html = html.Replace("%9E", "ž");
            html = html.Replace("%9F", "Ÿ");

            // HTML codes A1-AF
            html = html.Replace("%A0", "");
            html = html.Replace("%A1", "¡");
            html = html.Replace("%A2", "¢");
            html = html.Replace("%A3", "£");
            html = html.Replace("%A4", "¤");
            html = html.Replace("%A5", "¥");
            html = html.Replace("%A6", "¦");
            html = html.Replace("%A7", "§");
            html = html.Replace("%A8", "¨");
            html = html.Replace("%A9", "©");

            html = html.Replace("%AA", "ª");
            html = html.Replace("%AB", "«");
            html = html.Replace("%AC", "¬");
            html = html.Replace("%AD", "\u00AD");
            html = html.Replace("%AE", "®");
            html = html.Replace("%AF", "¯");

            // HTML codes B0-BF
            html = html.Replace("%B0", "°");
            html = html.Replace("%B1", "±");
            html = html.Replace("%B2", "²");
            html = html.Replace("%B3", "³");
            html = html.Replace("%B4", "´");
            html = html.Replace("%B5", "µ");
            html = html.Replace("%B6", "¶");
            html = html.Replace("%B7", "·");
            html = html.Replace("%B8", "¸");
            html = html.Replace("%B9", "¹");

            html = html.Replace("%BA", "º");
            html = html.Replace("%BB", "»");
            html = html.Replace("%BC", "¼");
            html = html.Replace("%BD", "½");
            html = html.Replace("%BE", "¾");
            html = html.Replace("%BF", "¿");

            // HTML codes C0-CF
            html = html.Replace("%C0", "À");
            html = html.Replace("%C1", "Á");
            html = html.Replace("%C2", "Â");
            html = html.Replace("%C3", "Ã");
            html = html.Replace("%C4", "Ä");
            html = html.Replace("%C5", "Å");
            html = html.Replace("%C6", "Æ");
            html = html.Replace("%C7", "Ç");
            html = html.Replace("%C8", "È");
            html = html.Replace("%C9", "É");

            html = html.Replace("%CA", "Ê");
            html = html.Replace("%CB", "Ë");
            html = html.Replace("%CC", "Ì");
            html = html.Replace("%CD", "Í");
            html = html.Replace("%CE", "Î");
            html = html.Replace("%CF", "Ï");

            // HTML codes D0-DF
            html = html.Replace("%D0", "Ð");
            html = html.Replace("%D1", "Ñ");
            html = html.Replace("%D2", "Ò");
            html = html.Replace("%D3", "Ó");
            html = html.Replace("%D4", "Ô");
            html = html.Replace("%D5", "Õ");
            html = html.Replace("%D6", "Ö");
            html = html.Replace("%D7", "×");
            html = html.Replace("%D8", "Ø");
            html = html.Replace("%D9", "Ù");

            html = html.Replace("%DA", "Ú");
            html = html.Replace("%DB", "Û");
            html = html.Replace("%DC", "Ü");
            html = html.Replace("%DD", "Ý");
            html = html.Replace("%DE", "Þ");
            html = html.Replace("%DF", "ß");

            // HTML codes E0-EF
            html = html.Replace("%E0", "à");
            html = html.Replace("%E1", "á");
            html = html.Replace("%E2", "â");
            html = html.Replace("%E3", "ã");
            html = html.Replace("%E4", "ä");
            html = html.Replace("%E5", "å");
            html = html.Replace("%E6", "æ");
            html = html.Replace("%E7", "ç");
            html = html.Replace("%E8", "è");
            html = html.Replace("%E9", "é");

            html = html.Replace("%EA", "ê");
            html = html.Replace("%EB", "ë");
            html = html.Replace("%EC", "ì");
            html = html.Replace("%ED", "í");
            html = html.Replace("%EE", "î");
            html = html.Replace("%EF", "ï");

            // HTML codes F0-FF
            html = html.Replace("%F0", "ð");
            html = html.Replace("%F1", "ñ");
            html = html.Replace("%F2", "ò");
            html = html.Replace("%F3", "ó");
            html = html.Replace("%F4", "ô");
            html = html.Replace("%F5", "õ");
            html = html.Replace("%F6", "ö");
            html = html.Replace("%F7", "÷");
            html = html.Replace("%F8", "ø");
            html = html.Replace("%F9", "ù");

            html = html.Replace("%FA", "ú");
            html = html.Replace("%FB", "û");
            html = html.Replace("%FC", "ü");
            html = html.Replace("%FD", "ý");
            html = html.Replace("%FE", "þ");
            html = html.Replace("%FF", "ÿ");



            html = html.Replace("=20", " ");
            html = html.Replace("=21", "!");
            html = html.Replace("=22", "\"");
            html = html.Replace("=23", "#");
            html = html.Replace("=24", "$");
            html = html.Replace("=25", "%");
            html = html.Replace("=26", "&");
            html = html.Replace("=27", "'");
            html = html.Replace("=28", "(");
            html = html.Replace("=29", ")");
            html = html.Replace("=2A", "*");
            html = html.Replace("=2B", "+");
            html = html.Replace("=2C", ",");
            html = html.Replace("=2D", "-");
            html = html.Replace("=2E", ".");
            html = html.Replace("=2F", "/");

            // HTML codes 30-39
            html = html.Replace("=30", "0");
            html = html.Replace("=31", "1");
            html = html.Replace("=32", "2");
            html = html.Replace("=33", "3");
            html = html.Replace("=34", "4");
            html = html.Replace("=35", "5");
            html = html.Replace("=36", "6");
            html = html.Replace("=37", "7");
            html = html.Replace("=38", "8");
            html = html.Replace("=39", "9");

            html = html.Replace("=3A", ":");
            html = html.Replace("=3B", ";");
            html = html.Replace("=3C", "<");
            html = html.Replace("=3D", "=");
            html = html.Replace("=3E", ">");
            html = html.Replace("=3F", "?");

            // HTML codes 40-49
            html = html.Replace("=40", "@");
            html = html.Replace("=41", "A");
            html = html.Replace("=42", "B");
            html = html.Replace("=43", "C");
            html = html.Replace("=44", "D");
            html = html.Replace("=45", "E");
            html = html.Replace("=46", "F");
            html = html.Replace("=47", "G");
            html = html.Replace("=48", "H");
            html = html.Replace("=49", "I");

            html = html.Replace("=4A", "J");
            html = html.Replace("=4B", "K");
            html = html.Replace("=4C", "L");
            html = html.Replace("=4D", "M");
            html = html.Replace("=4E", "N");
            html = html.Replace("=4F", "O");

            // HTML codes 50-59
            html = html.Replace("=50", "P");
            html = html.Replace("=51", "Q");
            html = html.Replace("=52", "R");
            html = html.Replace("=53", "S");
            html = html.Replace("=54", "T");
            html = html.Replace("=55", "U");
            html = html.Replace("=56", "V");
            html = html.Replace("=57", "W");
            html = html.Replace("=58", "X");
            html = html.Replace("=59", "Y");

            html = html.Replace("=5A", "Z");
            html = html.Replace("=5B", "[");
            html = html.Replace("=5C", " "); // (blackslash)
            html = html.Replace("=5D", "]");
            html = html.Replace("=5E", "^");
            html = html.Replace("=5F", "_");

            // HTML codes 60-69
            html = html.Replace("=60", "`");
            html = html.Replace("=61", "a");
            html = html.Replace("=62", "b");
            html = html.Replace("=63", "c");
            html = html.Replace("=64", "d");
            html = html.Replace("=65", "e");
            html = html.Replace("=66", "f");
            html = html.Replace("=67", "g");
            html = html.Replace("=68", "h");
            html = html.Replace("=69", "i");

            html = html.Replace("=6A", "j");
            html = html.Replace("=6B", "k");
            html = html.Replace("=6C", "l");
            html = html.Replace("=6D", "m");
            html = html.Replace("=6E", "n");
            html = html.Replace("=6F", "o");

            // HTML codes 70-79
            html = html.Replace("=70", "p");
            html = html.Replace("=71", "q");
            html = html.Replace("=72", "r");
            html = html.Replace("=73", "s");
            html = html.Replace("=74", "t");
            html = html.Replace("=75", "u");
            html = html.Replace("=76", "v");
            html = html.Replace("=77", "w");
            html = html.Replace("=78", "x");
            html = html.Replace("=79", "y");

            html = html.Replace("=7A", "z");
            html = html.Replace("=7B", "{");
            html = html.Replace("=7C", "|");
            html = html.Replace("=7D", "}");
            html = html.Replace("=7E", "~");
            html = html.Replace("=7F", "");

            // HTML codes 80-89
            html = html.Replace("=80", "`");
            html = html.Replace("=81", "\u0081");
            html = html.Replace("=82", "‚");
            html = html.Replace("=83", "ƒ");
            html = html.Replace("=84", "„");
            html = html.Replace("=85", "…");
            html = html.Replace("=86", "†");
            html = html.Replace("=87", "‡");
            html = html.Replace("=88", "ˆ");
            html = html.Replace("=89", "‰");

            html = html.Replace("=8A", "Š");
            html = html.Replace("=8B", "‹");
            html = html.Replace("=8C", "Œ");
            html = html.Replace("=8D", "\u008D");
            html = html.Replace("=8E", "Ž");
            html = html.Replace("=8F", "\u008F");

            // HTML codes 90-99
            html = html.Replace("=90", "\u0090");
            html = html.Replace("=91", "‘");
            html = html.Replace("=92", "’");
            html = html.Replace("=93", "“");
            html = html.Replace("=94", "”");
            html = html.Replace("=95", "•");
            html = html.Replace("=96", "–");
            html = html.Replace("=97", "—");
            html = html.Replace("=98", "˜");
            html = html.Replace("=99", "™");

            html = html.Replace("=9A", "š");
            html = html.Replace("=9B", "›");
            html = html.Replace("=9C", "œ");
            html = html.Replace("=9D", "\u009D");
            html = html.Replace("=9E", "ž");
            html = html.Replace("=9F", "Ÿ");

            // HTML codes A1-AF
            html = html.Replace("=A0", "");
            html = html.Replace("=A1", "¡");
            html = html.Replace("=A2", "¢");
            html = html.Replace("=A3", "£");
            html = html.Replace("=A4", "¤");
            html = html.Replace("=A5", "¥");
            html = html.Replace("=A6", "¦");
            html = html.Replace("=A7", "§");
            html = html.Replace("=A8", "¨");
            html = html.Replace("=A9", "©");

            html = html.Replace("=AA", "ª");
            html = html.Replace("=AB", "«");
            html = html.Replace("=AC", "¬");
            html = html.Replace("=AD", "\u00AD");
            html = html.Replace("=AE", "®");
            html = html.Replace("=AF", "¯");

            // HTML codes B0-BF
            html = html.Replace("=B0", "°");
            html = html.Replace("=B1", "±");
            html = html.Replace("=B2", "²");
            html = html.Replace("=B3", "³");
            html = html.Replace("=B4", "´");
            html = html.Replace("=B5", "µ");
            html = html.Replace("=B6", "¶");
            html = html.Replace("=B7", "·");
            html = html.Replace("=B8", "¸");
            html = html.Replace("=B9", "¹");

            html = html.Replace("=BA", "º");
            html = html.Replace("=BB", "»");
            html = html.Replace("=BC", "¼");
            html = html.Replace("=BD", "½");
            html = html.Replace("=BE", "¾");
            html = html.Replace("=BF", "¿");

            // HTML codes C0-CF
            html = html.Replace("=C0", "À");
            html = html.Replace("=C1", "Á");
            html = html.Replace("=C2", "Â");
            html = html.Replace("=C3", "Ã");
            html = html.Replace("=C4", "Ä");
            html = html.Replace("=C5", "Å");
            html = html.Replace("=C6", "Æ");
            html = html.Replace("=C7", "Ç");
            html = html.Replace("=C8", "È");
            html = html.Replace("=C9", "É");

            html = html.Replace("=CA", "Ê");
            html = html.Replace("=CB", "Ë");
            html = html.Replace("=CC", "Ì");
            html = html.Replace("=CD", "Í");
            html = html.Replace("=CE", "Î");
            html = html.Replace("=CF", "Ï");

            // HTML codes D0-DF
            html = html.Replace("=D0", "Ð");
            html = html.Replace("=D1", "Ñ");
            html = html.Replace("=D2", "Ò");
            html = html.Replace("=D3", "Ó");
            html = html.Replace("=D4", "Ô");
            html = html.Replace("=D5", "Õ");
            html = html.Replace("=D6", "Ö");
            html = html.Replace("=D7", "×");
            html = html.Replace("=D8", "Ø");
            html = html.Replace("=D9", "Ù");

            html = html.Replace("=DA", "Ú");
            html = html.Replace("=DB", "Û");
            html = html.Replace("=DC", "Ü");
            html = html.Replace("=DD", "Ý");
            html = html.Replace("=DE", "Þ");
            html = html.Replace("=DF", "ß");

            // HTML codes E0-EF
            html = html.Replace("=E0", "à");
            html = html.Replace("=E1", "á");
            html = html.Replace("=E2", "â");
            html = html.Replace("=E3", "ã");
            html = html.Replace("=E4", "ä");
            html = html.Replace("=E5", "å");
            html = html.Replace("=E6", "æ");
            html = html.Replace("=E7", "ç");
            html = html.Replace("=E8", "è");
            html = html.Replace("=E9", "é");

            html = html.Replace("=EA", "ê");
            html = html.Replace("=EB", "ë");
            html = html.Replace("=EC", "ì");
            html = html.Replace("=ED", "í");
            html = html.Replace("=EE", "î");
            html = html.Replace("=EF", "ï");

            // HTML codes F0-FF
            html = html.Replace("=F0", "ð");
            html = html.Replace("=F1", "ñ");
            html = html.Replace("=F2", "ò");
            html = html.Replace("=F3", "ó");
            html = html.Replace("=F4", "ô");
            html = html.Replace("=F5", "õ");
            html = html.Replace("=F6", "ö");
            html = html.Replace("=F7", "÷");
            html = html.Replace("=F8", "ø");
            html = html.Replace("=F9", "ù");

            html = html.Replace("=FA", "ú");
            html = html.Replace("=FB", "û");
            html = html.Replace("=FC", "ü");
            html = html.Replace("=FD", "ý");
            html = html.Replace("=FE", "þ");
            html = html.Replace("=FF", "ÿ");
            html = html.Replace("Â", "");
            html = html.Replace("=\r\n", "");
            html = html.Replace("=\n", "");
            // To convert MailInlineImage String which equals contentId("Attachment" + index) in HTML from MIME message ("Attachment" + index + "@" + hostName);

            html = Regex.Replace(html, ".jpg(@.+?\")", ".jpg\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, ".gif(@.+?\")", ".gif\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, ".png(@.+?\")", ".png\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);


            return html;
        }
        private static void ReplaceString(ref string data, List<string> LstSpecialChar, string ReplaceChar, string sAvoidChar)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    data = data.Replace('\b', ' ')
                        .Replace('\0', ' ')
                        .Replace('\t', ' ')
                        .Replace('\r', ' ')
                        .Replace('\a', ' ')
                        .Replace('\v', ' ')
                        .Replace('\u0002', ' ')
                        .Replace('/', ' ')
                        .Replace('\u0003', ' ')
                        .Replace('(', ' ')
                        .Replace(')', ' ')
                        .Replace('\u0014', ' ')
                        .Replace('\u001b', ' ')
                        .Replace('\u0010', ' ')
                        .Replace('\u0012', ' ')
                        .Replace('\u0015', ' ')
                        .Replace('\u0019', ' ')
                        .Replace('\u0004', ' ')
                        .Replace('\u0011', ' ')
                        .Replace('\u0016', ' ')
                        .Replace('\u000f', ' ')
                        .Replace('\u0019', ' ')
                        .Replace('\u000e', ' ')
                        .Replace('\u0012', ' ')
                        .Replace('\u0013', ' ');
                    if (LstSpecialChar.Count > 0)
                    {
                        for (int i = 0; i < LstSpecialChar.Count - 1; i++)
                        {
                            try
                            {


                                if (LstSpecialChar[i] != sAvoidChar && LstSpecialChar[i] != "@")
                                {
                                    data = data.Replace(LstSpecialChar[i], ReplaceChar);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                    data = data.Trim();
                }
            }
            catch
            {
            }
        }
        public string Base64Decode(string base64EncodedData)
        {
            base64EncodedData = base64EncodedData.Replace('\n', ' ');

            byte[] base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);


            return Encoding.UTF8.GetString(base64EncodedBytes).Replace('\0', ' ');
        }
        public byte[] AttachmentBase64Decode(string base64EncodedData)
        {
            byte[] base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);


            return base64EncodedBytes;
        }

        public NodeDataValue AddNode(string key, string value, string type)
        {
            return new NodeDataValue() { Key = key, Value = value, type = type };
        }

        public string AttachEmbbeddImage(XmlNode xNode)
        {
            string str = "<img ";
            string sizeAttributes = "";
            if (xNode.Attributes.Count > 0)
            {
                for (int i = 0; i < xNode.Attributes.Count; i++)
                {
                    XmlAttribute attribute = xNode.Attributes[i];
                    string strattname = attribute.Name;
                    if (strattname == "height")
                    {
                        sizeAttributes = sizeAttributes + attribute.Name + "=" + "\"" + WebUtility.HtmlEncode(attribute.Value) + "\"" + " ";
                    }
                    else if (strattname == "width")
                    {
                        sizeAttributes = sizeAttributes + attribute.Name + "=" + "\"" + WebUtility.HtmlEncode(attribute.Value) + "\"" + " ";
                    }
                }
            }
            str = str + sizeAttributes + "src=\"";


            foreach (XmlNode item in xNode.ChildNodes)
            {
                if (item.Name == "jpeg")
                {
                    string imagedata = item.InnerXml;
                    imagedata = StringBuilderReplaceOne(new StringBuilder(imagedata, imagedata.Length * 2), "\0", "");
                    imagedata = imagedata.Replace("\u000E \n", "");
                    imagedata = imagedata.Replace("\r\n", "");
                    imagedata = imagedata.Replace("\n", "");
                    str = str + "data:image/jpeg;base64," + WebUtility.HtmlEncode(imagedata) + "\">";
                }
                else if (item.Name == "png")
                {
                    string imagedata = item.InnerXml;
                    imagedata = StringBuilderReplaceOne(new StringBuilder(imagedata, imagedata.Length * 2), "\0", "");
                    imagedata = imagedata.Replace("\u000E \n", "");
                    imagedata = imagedata.Replace("\r\n", "");
                    imagedata = imagedata.Replace("\n", "");
                    str = str + "data:image/png;base64," + WebUtility.HtmlEncode(imagedata) + "\">";

                }
                else if (item.Name == "gif")
                {
                    string imagedata = item.InnerXml;
                    imagedata = StringBuilderReplaceOne(new StringBuilder(imagedata, imagedata.Length * 2), "\0", "");
                    imagedata = imagedata.Replace("\u000E \n", "");
                    imagedata = imagedata.Replace("\r\n", "");
                    imagedata = imagedata.Replace("\n", "");
                    str = str + "data:image/gif;base64," + WebUtility.HtmlEncode(imagedata) + "\">";
                }
                else if (item.Name == "notesbitmap")
                {
                    string imagedata = item.InnerXml;
                    imagedata = StringBuilderReplaceOne(new StringBuilder(imagedata, imagedata.Length * 2), "\0", "");
                    imagedata = imagedata.Replace("\u000E \n", "");
                    imagedata = imagedata.Replace("\r\n", "");
                    imagedata = imagedata.Replace("\n", "");
                    str = str + "data:image/bmp;base64," + WebUtility.HtmlEncode(imagedata) + "\">";
                }
                else if (item.Name == "imageref")
                {
                    string imgsrc = "";
                    if (item.Attributes.Count > 0)
                    {
                        for (int i = 0; i < item.Attributes.Count; i++)
                        {
                            XmlAttribute attribute = item.Attributes[i];
                            if (attribute.Name == "name")
                            {
                                imgsrc = attribute.Value;
                            }
                        }
                    }
                    str = str + WebUtility.HtmlEncode(imgsrc) + "\">";
                }
                else
                {
                    string imagedata = item.InnerXml;
                    imagedata = StringBuilderReplaceOne(new StringBuilder(imagedata, imagedata.Length * 2), "\0", "");
                    imagedata = imagedata.Replace("\u000E \n", "");
                    imagedata = imagedata.Replace("\r\n", "");
                    imagedata = imagedata.Replace("\n", "");
                    str = str + "data:image/png;base64," + WebUtility.HtmlEncode(imagedata) + "\">";
                }

            }
            return str;
        }
        public string RichTextToHtmlConverter(XmlNode xNode)
        {
            string html = "";
            bool newline = true;
            foreach (XmlNode item in xNode.ChildNodes)
            {
                if (item.Name == "pardef")
                {
                    if (item.HasChildNodes)
                    {
                        html += RichTextToHtmlConverter(item) + Environment.NewLine;
                    }
                }
                else if (item.Name == "font")
                {
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "code")
                {
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "formula")
                {
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "par")
                {
                    if (item.HasChildNodes)
                    {
                        html += "<p>" + RichTextToHtmlConverter(item) + "</p>";
                    }
                    else
                    {
                        html += "<p>" + WebUtility.HtmlEncode(item.InnerText) + "</p>";
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "run")
                {
                    if (item.HasChildNodes)
                    {
                        string tempHtml = RichTextToHtmlConverter(item);
                        if (string.IsNullOrEmpty(tempHtml))
                        {
                            html += WebUtility.HtmlEncode(item.InnerText);
                        }
                        else
                        {
                            html += tempHtml;
                        }

                    }
                    else
                    {
                        html += WebUtility.HtmlEncode(item.InnerText);
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "attachmentref")
                {
                    if (item.HasChildNodes)
                    {
                        html += RichTextToHtmlConverter(item);
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "picture")
                {
                    if (item.HasChildNodes)
                    {
                        html += AttachEmbbeddImage(item);
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }

                else if (item.Name == "table")
                {
                    if (item.HasChildNodes)
                    {
                        string tempHtml = RichTextToHtmlConverter(item);
                        if (string.IsNullOrEmpty(tempHtml))
                        {
                            html += WebUtility.HtmlEncode(item.InnerText);
                        }
                        else
                        {
                            html += "<table>" + tempHtml + "</table>";
                        }
                    }
                    else
                    {
                        html += "<table>" + item.InnerXml + "</table>";
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "tablerow")
                {
                    if (item.HasChildNodes)
                    {
                        string tempHtml = RichTextToHtmlConverter(item);
                        if (string.IsNullOrEmpty(tempHtml))
                        {
                            html += WebUtility.HtmlEncode(item.InnerText);
                        }
                        else
                        {
                            html += "<tr>" + tempHtml + "</tr>";
                        }
                    }
                    else
                    {
                        html += "<tr>" + WebUtility.HtmlEncode(item.InnerText) + "</tr>";
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "tablecell")
                {
                    if (item.HasChildNodes)
                    {
                        string tempHtml = RichTextToHtmlConverter(item);
                        if (string.IsNullOrEmpty(tempHtml))
                        {
                            html += WebUtility.HtmlEncode(item.InnerText);
                        }
                        else
                        {
                            html += "<td>" + tempHtml + "</td>";
                        }
                    }
                    else
                    {
                        html += "<td>" + WebUtility.HtmlEncode(item.InnerText) + "</td>";
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else if (item.Name == "urllink")
                {
                    string linkAttributes = "";
                    if (item.Attributes.Count > 0)
                    {
                        for (int i = 0; i < item.Attributes.Count; i++)
                        {
                            XmlAttribute attribute = item.Attributes[i];
                            string strattname = attribute.Name;
                            if (strattname == "href")
                            {
                                linkAttributes = linkAttributes + attribute.Name + "=" + "\"" + WebUtility.HtmlEncode(attribute.Value) + "\"" + " ";
                            }
                            if (strattname == "targetframe")
                            {
                                linkAttributes = linkAttributes + "target" + "=" + "\"" + WebUtility.HtmlEncode(attribute.Value) + "\"" + " ";
                            }
                        }
                    }
                    if (item.HasChildNodes)
                    {
                        html += "<a " + linkAttributes + ">" + RichTextToHtmlConverter(item) + "</a>";
                    }
                    else
                    {
                        html += "<a " + linkAttributes + ">" + WebUtility.HtmlEncode(item.InnerText) + "</a>";
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
                else
                {
                    if (item.HasChildNodes)
                    {
                        string tempHtml = RichTextToHtmlConverter(item);
                        if (string.IsNullOrEmpty(tempHtml))
                        {
                            html += WebUtility.HtmlEncode(item.InnerText);
                        }
                        else
                        {
                            html += tempHtml;
                        }

                    }
                    else
                    {
                        html += WebUtility.HtmlEncode(item.InnerText);
                    }
                    if (newline)
                    {
                        html += Environment.NewLine;
                    }
                }
            }
            html = html.Replace("<p></p>", "");
            html = html.Replace("<p>" + Environment.NewLine + "</p>", "");
            return html;
        }
        public dxlfiledataobject dxlfilereader(string[] str)
        {
            dxlfiledataobject dxlobj = new dxlfiledataobject();
            List<NodeDataValue> _lstnotedatavallue = new List<NodeDataValue>();
            List<AttachmentFile> _lstattachements = new List<AttachmentFile>();
            string _dxlData = "";
            StringBuilder bulderstr = new StringBuilder();
            foreach (string item in str)
            {
                string item1 = item;
                if (item.ToLower().Contains(@"<!doctype "))
                {
                    item1 = "";
                }
                bulderstr.AppendLine(item1);
            }
            _dxlData = bulderstr.ToString();

            XmlDocument xmlfiledata = new XmlDocument();
            xmlfiledata.XmlResolver = null;

            try
            {
                xmlfiledata.LoadXml(_dxlData);
                foreach (XmlNode xNode in xmlfiledata.ChildNodes)
                {
                    if (xNode.Name == "document")
                    {
                        foreach (XmlAttribute xatt in xNode.Attributes)
                        {
                            if (xatt.Name == "form")
                            {
                                dxlobj.doctype = xatt.Value;
                            }
                        }
                        if (xNode.HasChildNodes)
                        {
                            foreach (XmlNode xnodeAfterRoot in xNode.ChildNodes)
                            {
                                string xmlnodename = xnodeAfterRoot.Name; // for noteinfo // updatedby //item
                                if (xmlnodename == "noteinfo")
                                {
                                    if (xnodeAfterRoot.HasChildNodes)
                                    {
                                        foreach (XmlNode xnodeNoteInfoDetail in xnodeAfterRoot.ChildNodes)
                                        {
                                            string xmlnodenameNotedetail = xnodeNoteInfoDetail.Name; //created modified revised lastaccessed addedtofile

                                            if (xmlnodenameNotedetail == "created")
                                            {
                                                if (xnodeNoteInfoDetail.HasChildNodes)
                                                {
                                                    foreach (XmlNode xchildnode in xnodeNoteInfoDetail.ChildNodes)
                                                    {
                                                        if (xchildnode.Name == "datetime")
                                                        {
                                                            _lstnotedatavallue.Add(AddNode("created", xchildnode.InnerText, xchildnode.Name));
                                                        }
                                                    }
                                                }
                                            }
                                            else if (xmlnodenameNotedetail == "modified")
                                            {
                                                if (xnodeNoteInfoDetail.HasChildNodes)
                                                {
                                                    foreach (XmlNode xchildnode in xnodeNoteInfoDetail.ChildNodes)
                                                    {
                                                        if (xchildnode.Name == "datetime")
                                                        {
                                                            _lstnotedatavallue.Add(AddNode("modified", xchildnode.InnerText, xchildnode.Name));
                                                        }
                                                    }
                                                }
                                            }
                                            else if (xmlnodenameNotedetail == "revised")
                                            {
                                                if (xnodeNoteInfoDetail.HasChildNodes)
                                                {
                                                    foreach (XmlNode xchildnode in xnodeNoteInfoDetail.ChildNodes)
                                                    {
                                                        if (xchildnode.Name == "datetime")
                                                        {
                                                            _lstnotedatavallue.Add(AddNode("revised", xchildnode.InnerText, xchildnode.Name));
                                                        }
                                                    }
                                                }
                                            }
                                            else if (xmlnodenameNotedetail == "lastaccessed")
                                            {
                                                if (xnodeNoteInfoDetail.HasChildNodes)
                                                {
                                                    foreach (XmlNode xchildnode in xnodeNoteInfoDetail.ChildNodes)
                                                    {
                                                        if (xchildnode.Name == "datetime")
                                                        {
                                                            _lstnotedatavallue.Add(AddNode("lastaccessed", xchildnode.InnerText, xchildnode.Name));
                                                        }
                                                    }
                                                }
                                            }
                                            else if (xmlnodenameNotedetail == "addedtofile")
                                            {
                                                if (xnodeNoteInfoDetail.HasChildNodes)
                                                {
                                                    foreach (XmlNode xchildnode in xnodeNoteInfoDetail.ChildNodes)
                                                    {
                                                        if (xchildnode.Name == "datetime")
                                                        {
                                                            _lstnotedatavallue.Add(AddNode("addedtofile", xchildnode.InnerText, xchildnode.Name));
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                else if (xmlnodename == "updatedby")
                                {
                                    if (xnodeAfterRoot.HasChildNodes)
                                    {
                                        foreach (XmlNode xnodeNoteInfoDetail in xnodeAfterRoot.ChildNodes)
                                        {
                                            string xmlnodenamename = xnodeNoteInfoDetail.Name;
                                            if (xmlnodenamename == "name")
                                            {
                                                _lstnotedatavallue.Add(AddNode("name", xnodeNoteInfoDetail.InnerText, xnodeNoteInfoDetail.Name));
                                            }
                                        }
                                    }
                                }
                                else if (xmlnodename == "item")
                                {
                                    if (xnodeAfterRoot.Attributes.Count > 0)
                                    {
                                        if (xnodeAfterRoot.Attributes[0].Value == "$FILE")
                                        {
                                            if (xnodeAfterRoot.HasChildNodes)
                                            {
                                                foreach (XmlNode xnodeInMaildata in xnodeAfterRoot.ChildNodes)
                                                {
                                                    if (xnodeInMaildata.Name == "object" && xnodeInMaildata.HasChildNodes)
                                                    {
                                                        foreach (XmlNode xnodeInObject in xnodeInMaildata.ChildNodes)
                                                        {
                                                            if (xnodeInObject.Name == "file" && xnodeInObject.HasChildNodes)
                                                            {
                                                                string fileName = "";
                                                                foreach (XmlAttribute attri in xnodeInObject.Attributes)
                                                                {
                                                                    if (attri.Name == "name")
                                                                    {
                                                                        fileName = attri.Value;
                                                                    }
                                                                }
                                                                foreach (XmlNode xnodeInFiledata in xnodeInObject.ChildNodes)
                                                                {
                                                                    if (xnodeInFiledata.Name == "filedata")
                                                                    {
                                                                        string _StrinFileData = xnodeInFiledata.InnerText;
                                                                        _StrinFileData = _StrinFileData.Replace("\r\n", "");
                                                                        _StrinFileData = _StrinFileData.Replace("\n", "");
                                                                        byte[] _FileData = AttachmentBase64Decode(_StrinFileData);
                                                                        AttachmentFile AttchmentObj = new AttachmentFile();
                                                                        AttchmentObj.filename = fileName;
                                                                        AttchmentObj.filedata = _FileData;
                                                                        _lstattachements.Add(AttchmentObj);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (xnodeAfterRoot.HasChildNodes)
                                            {
                                                foreach (XmlNode xnodeWihinItem in xnodeAfterRoot.ChildNodes)
                                                {
                                                    if (xnodeWihinItem.Name == "rawitemdata")
                                                    {
                                                        string itemData = "";
                                                        string itemName = "";
                                                        itemData = Base64Decode(xnodeWihinItem.InnerText);
                                                        itemData = StringBuilderReplaceOne(new StringBuilder(itemData, itemData.Length * 2), "\0", "");
                                                        itemData = itemData.Replace("\u000E \n", "");

                                                        itemData = itemData.Split(SpecialChar, StringSplitOptions.RemoveEmptyEntries)[0];
                                                        if (xnodeAfterRoot.Attributes.Count > 0)
                                                        {
                                                            itemName = xnodeAfterRoot.Attributes[0].Value;
                                                        }
                                                        _lstnotedatavallue.Add(AddNode(itemName, itemData, xnodeWihinItem.Name));
                                                    }
                                                    else if (xnodeWihinItem.Name == "datetime")
                                                    {
                                                        string itemData = "";
                                                        string itemName = "";
                                                        itemData = xnodeWihinItem.InnerText;
                                                        if (xnodeAfterRoot.Attributes.Count > 0)
                                                        {
                                                            itemName = xnodeAfterRoot.Attributes[0].Value;
                                                        }
                                                        _lstnotedatavallue.Add(AddNode(itemName, itemData, xnodeWihinItem.Name));
                                                    }
                                                    else if (xnodeWihinItem.Name == "text")
                                                    {
                                                        string itemData = "";
                                                        string itemName = "";
                                                        itemData = xnodeWihinItem.InnerText;
                                                        if (xnodeAfterRoot.Attributes.Count > 0)
                                                        {
                                                            itemName = xnodeAfterRoot.Attributes[0].Value;
                                                        }
                                                        _lstnotedatavallue.Add(AddNode(itemName, itemData, xnodeWihinItem.Name));
                                                    }
                                                    else if (xnodeWihinItem.Name == "richtext")
                                                    {
                                                        string itemData = "";
                                                        string itemName = "";
                                                        itemData = xnodeWihinItem.InnerXml;
                                                        if (xnodeAfterRoot.Attributes.Count > 0)
                                                        {
                                                            itemName = xnodeAfterRoot.Attributes[0].Value;
                                                        }
                                                        string tempHtml = "<style type='text/css'> p{line-height: 30px; font-size: 17px; color: #100;}</style>";
                                                        tempHtml = tempHtml + RichTextToHtmlConverter(xnodeWihinItem);
                                                        if (!string.IsNullOrEmpty(tempHtml))
                                                        {
                                                            _lstnotedatavallue.Add(AddNode(itemName, tempHtml, xnodeWihinItem.Name));
                                                        }
                                                        else
                                                        {
                                                            _lstnotedatavallue.Add(AddNode(itemName, itemData, xnodeWihinItem.Name));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (xNode.Name == "form")
                    {
                        foreach (XmlAttribute xatt in xNode.Attributes)
                        {
                            if (xatt.Value == "Contact")
                            {
                                dxlobj.doctype = xatt.Value;
                            }
                        }
                    }
                }
                dxlobj.dxldata = _lstnotedatavallue;
                dxlobj.Attachments = _lstattachements;
            }
            catch
            {
                dxlobj = null;
            }
            return dxlobj;
        }
        public string removeLine(string data, string item)
        {
            data = data.Replace("\r\n", "");
            data = data.Replace("\n", "");
            data = data.Replace(item, "");
            data = data.Trim();
            return data;
        }
        public List<messageBody> getBodyData(List<NodeDataValue> dxldata, string item)
        {
            string[] strsp = new string[] { "\r\n" };
            List<messageBody> _messageBody = new List<messageBody>();
            foreach (NodeDataValue nddv in dxldata)
            {
                string dxlKey = nddv.Key.ToLower();
                string dxlVal = nddv.Value;
                dxlVal = removeSpecialChar(dxlVal);
                if (dxlKey.Contains(item.ToLower()) && item == "Body")
                {
                    if (nddv.type == "richtext")
                    {
                        if (!string.IsNullOrEmpty(nddv.Value.ToString()))
                        {
                            if (dxlKey == "body")
                            {
                                messageBody mb = new messageBody();
                                mb.messagetype = "richtext";
                                mb.encoding = "";
                                mb.MessageBody = dxlVal;
                                _messageBody.Add(mb);
                            }


                        }
                    }
                    else
                    {
                        dxlVal = removeSpecialChar(dxlVal);
                        string[] spltdxlvalbody = dxlVal.Split(strsp, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder sb = new StringBuilder();
                        bool isheaderdone = false;
                        string encoding = "";
                        string messagetype = "";

                        foreach (string dxlStr in spltdxlvalbody)
                        {
                            string dxlString = dxlStr;

                            if (dxlString.ToLower().Contains("content-transfer-encoding:"))
                            {
                                Regex regexencoding = new Regex("content-transfer-encoding:(.*?);");
                                Match mtechar = regexencoding.Match(dxlString.ToLower());
                                if (!mtechar.Success)
                                {
                                    regexencoding = new Regex("content-transfer-encoding:(.*?)\\n");
                                    dxlString += Environment.NewLine;
                                    mtechar = regexencoding.Match(dxlString.ToLower());
                                }
                                if (mtechar.Success)
                                {
                                    string val = mtechar.Value;
                                    val = val.Replace("content-transfer-encoding:", "");
                                    if (!string.IsNullOrEmpty(val))
                                    {
                                        val = val.Replace(";", "");
                                        val = val.Trim();
                                        encoding = val;
                                    }

                                }
                            }

                            if (!isheaderdone)
                            {
                                if (dxlString.ToLower().Contains("content-type:"))
                                {
                                    Regex regexcontent = new Regex("content-type:(.*?);");
                                    Match mc = regexcontent.Match(dxlString.ToLower());
                                    if (!mc.Success)
                                    {
                                        regexcontent = new Regex("content-type:(.*?)\\n");
                                        dxlString += Environment.NewLine;
                                        mc = regexcontent.Match(dxlString.ToLower());
                                    }

                                    if (mc.Success)
                                    {
                                        string cons = mc.Value;
                                        cons = cons.Replace("content-type:", "");
                                        cons = cons.Replace(";", "");
                                        cons = cons.Trim();

                                        if (cons == "text/enriched")
                                        {

                                            //Enriched text Format
                                            messagetype = "enriched";

                                        }
                                        else if (cons == "text/html")
                                        {
                                            //HTML Format	
                                            messagetype = "html";

                                        }
                                        else if (cons == "text/plain")
                                        {
                                            // Plain text Format	
                                            messagetype = "text";

                                        }
                                        else if (cons == "text/rfc822-headers")
                                        {
                                            // RFC822 header Format
                                            messagetype = "rfc822-headers";

                                        }
                                        else if (cons == "text/richtext")
                                        {
                                            // Rich text Format
                                            messagetype = "richtext";

                                        }
                                        else if (cons == "text/sgml")
                                        {
                                            // SGML Format
                                            messagetype = "sgml";

                                        }
                                        else if (cons.ToLower().Contains("application"))
                                        {
                                            // for Attachements
                                            messagetype = cons;

                                        }
                                        else
                                        {
                                            messagetype = "unknown";

                                        }
                                        dxlString = "";

                                    }

                                    isheaderdone = true;
                                }
                            }
                            if (isheaderdone)
                            {
                                if (messagetype != "unknown")
                                {
                                    sb.Append(dxlString + Environment.NewLine);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            messageBody mb = new messageBody();
                            mb.messagetype = messagetype;
                            mb.encoding = encoding;
                            mb.MessageBody = sb.ToString();
                            _messageBody.Add(mb);
                        }
                    }
                }

            }
            return _messageBody;
        }

        public string ParseDateTime(string temp)
        {
            if (!string.IsNullOrEmpty(temp))
            {
                if (temp.Length > 6)
                {
                    DateTime _parsedObj;
                    _parsedObj = default(DateTime);
                    try
                    {
                        try
                        {
                            string[] spl = new string[] { " +", " -", " (CDT)" };
                            temp = temp.Split(spl, StringSplitOptions.RemoveEmptyEntries)[0];

                            _parsedObj = DateTime.Parse(temp);
                            temp = _parsedObj.ToString();
                        }
                        catch
                        {
                            if (temp.Contains(",") && temp.Contains("T"))
                            {
                                string parsedvalue = "";
                                if (temp.Contains(","))
                                {
                                    parsedvalue = temp.Split(',')[0];
                                }
                                if (parsedvalue.Contains("T"))
                                {
                                    parsedvalue = parsedvalue.Replace("T", " ");
                                }
                                try
                                {
                                    _parsedObj = DateTime.ParseExact(parsedvalue, "yyyyMMdd HHmmss", null);
                                }
                                catch
                                {
                                    if (parsedvalue.Contains(' '))
                                    {
                                        parsedvalue = parsedvalue.Split(' ')[0];
                                        try
                                        {
                                            _parsedObj = DateTime.ParseExact(parsedvalue, "yyyyMMdd", null);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                temp = _parsedObj == default(DateTime) ? "" : _parsedObj.ToString();
                            }
                            else
                            {
                                DateTime _parsedObj2 = DateTime.Parse(temp);
                                _parsedObj2 = _parsedObj2.ToLocalTime();
                                temp = _parsedObj2.ToString();
                            }

                        }

                    }
                    catch
                    {
                        temp = "";

                    }
                }
            }
            return temp;
        }
        public string UTF8toASCII(string text)
        {
            byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.ASCII, utf8Bytes);
            return System.Text.Encoding.ASCII.GetString(asciiBytes);
        }
        public string getData(List<NodeDataValue> dxldata, string item)
        {
            string _dxldata = "";
            foreach (NodeDataValue nddv in dxldata)
            {
                string dxlKey = nddv.Key.ToLower();
                string dxlVal = nddv.Value;
                dxlVal = removeSpecialChar(dxlVal);

                if (dxlKey.Contains(item.ToLower()) && item == "Subject")
                {
                    dxlVal = dxlVal.Replace("\t", " ");
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");


                    //Mail Subject
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("Subject"))
                    {

                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("Subject")); ;
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "Subject:");
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "Delivered_To")
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    //To
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("Delivered-To"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("Delivered-To"));
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "Delivered-To:");
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "SendTo")
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    //To
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("To:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("To:"));
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "To:");
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "CopyTo")
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("CopyTo:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("CopyTo:"));
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "CopyTo:");
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "BlindCopyTo")
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("BlindCopyTo:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("BlindCopyTo:"));
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "BlindCopyTo:");
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "PostedDate")
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("Date:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("Date:"));
                        }
                        catch
                        {

                        }
                    }
                    _dxldata = removeLine(_dxldata, "Date:");
                    _dxldata = ParseDateTime(_dxldata);
                    break;
                }
                else if (dxlKey.Contains(item.ToLower()) && item == "From" && (dxlKey.ToLower().StartsWith(item.ToLower())))
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    _dxldata = dxlVal;
                    if (dxlVal.Contains("Sender:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("Sender:"));
                        }
                        catch
                        {

                        }
                        _dxldata = removeLine(_dxldata, "Sender:");
                        break;
                    }
                    else if (dxlVal.Contains("From:"))
                    {
                        try
                        {
                            _dxldata = dxlVal.Substring(dxlVal.IndexOf("From:"));
                        }
                        catch
                        {

                        }
                        _dxldata = removeLine(_dxldata, "From:");
                        break;
                    }
                    else
                    {
                        _dxldata = dxlVal;
                        break;
                    }
                }
                else if (nddv.Key.Contains(item))
                {
                    dxlVal = dxlVal.Replace("\r\n", " ");
                    dxlVal = dxlVal.Replace("\n", " ");
                    _dxldata = dxlVal;
                    if (nddv.type == "datetime")
                    {
                        try
                        {
                            _dxldata = ParseDateTime(_dxldata);
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    _dxldata = removeLine(_dxldata, item.ToLower());



                }

            }
            return _dxldata;
        }
    }
}
