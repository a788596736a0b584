/*
 * Converts the documents behind Domino view entries into Aspose MapiMessage objects: mail notes,
 * contacts, tasks and appointments. For an entry, CreateMapiMessage reads the address, subject and
 * date items and writes them with the LumiSoft Mime class into a temporary header-only .eml file.
 * It then extracts $FILE attachments beside that file, loads the file back as a MailMessage and
 * fills in a body, either from GetMessageBody or from a listing of every item. Words in FolderName
 * choose the output kind, and contacts, tasks and appointments go through MapiContact, MapiTask or
 * MapiCalendar with a save to a temp .msg and a reload. The public properties are shared state
 * that callers set first: tempPath falls back to the system temp folder, and notesDatabase
 * together with exporter turn on the DXL export fallbacks.
 */
namespace DorreRen
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Domino;
    using Aspose.Email.Mapi;
    using Aspose.Email;
    using LumiSoft.Net.Mime;

    internal class NotesMailItems
    {
        /// <summary>
        /// Folder for the temporary .eml, .msg and attachment files. Every Create method replaces a
        /// null or empty value with the system temp folder and writes that back to the property, so
        /// later calls reuse the same folder.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// Database in which extactDXLBody and extactDXLICSContent create a scratch copy of a
        /// document for export. If either this or exporter is null, both methods return an empty
        /// string and the DXL fallbacks add nothing.
        /// </summary>
        public NotesDatabase notesDatabase { get; set; }
        /// <summary>
        /// DXL exporter run on the scratch copy. Its output is handed line by line to DXLReader in
        /// the two extract methods.
        /// </summary>
        public NotesDXLExporter exporter { get; set; }
        /// <summary>
        /// CreateMapiAppointment stores the ICS text of its latest call here. Within this class the
        /// value is only written, never read.
        /// </summary>
        public string ics_calendar_mimecontent { get; set; }
        public bool extactBodyByDXL { get; set; }
        /// <summary>
        /// When true, HTML is attached as an AlternateView built by ContentToAlternateView, with
        /// inline base64 images turned into linked resources referenced by cid. When false, the
        /// HTML text goes directly into HtmlBody, or Body for the calendar listing.
        /// </summary>
        public bool importtoGmail { get; set; }
        /// <summary>
        /// When true, GetNSFEMails passes hierarchical names to GetCNSMTPAddress so they can be
        /// swapped for an SMTP address taken from nscnList.
        /// </summary>
        public bool translate_cn_smtp { get; set; }
        /// <summary>
        /// Table of hierarchical names and SMTP addresses read by GetCNSMTPAddress. When the list
        /// is null, that method only reduces a name to its first component.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        /// <summary>
        /// The lower-cased text of this property selects the output kind: "contact", "tasks",
        /// "alarms", "calendar" or "meetings by category", with anything else treated as a note.
        /// The first CreateMapiMessage calls ToLower on it outside any try, so a null value throws
        /// there.
        /// </summary>
        public string FolderName { get; set; }
        /// <summary>
        /// Appends a backslash-separated relative path one segment at a time and skips empty
        /// segments, so a leading or doubled backslash does not reset the result to a root.
        /// Example: "C:\tmp" plus "\x\y.txt" gives "C:\tmp\x\y.txt". Null or empty append returns
        /// sourcePath unchanged. Segments such as ".." are kept, so the result can point outside
        /// sourcePath, and CreateMapiMessage checks it with IsInsideFolder.
        /// </summary>
        private string PathCombine(string sourcePath,string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (string appn in append.Split('\\'))
                {
                    if(!string.IsNullOrEmpty(appn))
                    {
                        sourcePath = Path.Combine(sourcePath,appn);
                    }
                }
            }
            return sourcePath; 
        }
        /// <summary>
        /// Resolves both paths to absolute form, which collapses ".." segments, then tests whether
        /// the candidate begins with the base followed by one separator, ignoring case. The added
        /// separator stops a sibling such as C:\tmp2\f from matching the base C:\tmp. A candidate
        /// equal to the base is not inside, because it lacks that trailing separator.
        /// </summary>
        private bool IsInsideFolder(string basePath, string candidatePath)
        {
            string baseFull = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string candidateFull = Path.GetFullPath(candidatePath);
            return candidateFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Writes a MIME file holding only headers: From, To, Bcc, Cc, Date, Subject, and one
        /// Received header per element of Received. Each address list is created even when its
        /// input is null, so an empty header can result. Null entries are skipped. A bad address
        /// ends that list at the failing entry but keeps the entries before it. Any other failure,
        /// including the write itself, is swallowed, and the path is returned in every case, so
        /// callers check File.Exists rather than the return value.
        /// </summary>
        private string createeml(string emlpath, List<NSFEmailAddress> emlfrom, List<NSFEmailAddress> emlto, List<NSFEmailAddress> emlbcc, List<NSFEmailAddress> emailcc, string emldate, string subject, object Received)
        {
            try
            {
                // The Mime object is used only as a header carrier: its main entity is given no
                // body part, and bodies are added later to the loaded MailMessage.
                Mime mi = new Mime();
                MimeEntity mentity = mi.MainEntity;
                mentity.From = new AddressList();
                if (emlfrom != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress nsf in emlfrom)
                        {
                            if (nsf != null)
                            {
                                // MailboxAddress takes the display name first and the address
                                // second. GetNSFEMails fills Name with the address when no display
                                // name was parsed, so Name is not empty for an address it could
                                // parse.
                                mentity.From.Add(new MailboxAddress(nsf.Name, nsf.Address));
                            }
                        }
                    }
                    catch { }
                }
                mentity.To = new AddressList();
                if (emlto != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress nsf in emlto)
                        {
                            if (nsf != null)
                            {
                                mentity.To.Add(new MailboxAddress(nsf.Name, nsf.Address));
                            }
                        }
                    }
                    catch { }
                }

                mentity.Bcc = new AddressList();
                if (emlbcc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress nsf in emlbcc)
                        {
                            if (nsf != null)
                            {
                                mentity.Bcc.Add(new MailboxAddress(nsf.Name, nsf.Address));
                            }
                        }
                    }
                    catch { }
                }
                mentity.Cc = new AddressList();
                if (emailcc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress nsf in emailcc)
                        {
                            if (nsf != null)
                            {
                                mentity.Cc.Add(new MailboxAddress(nsf.Name, nsf.Address));
                            }
                        }
                    }
                    catch { }
                }
                // DateTime.Parse uses the current culture. When it throws, the Date header is left
                // out, and CreateMapiMessage later copies whatever the loaded message reports as
                // its date into DeliveryTime.
                if (emldate != null && emldate != "")
                {
                    try
                    {
                        mentity.Date = DateTime.Parse(emldate);
                    }
                    catch
                    { }
                }
                // A null subject leaves the Subject header out, while an empty string still writes
                // an empty Subject header.
                if (subject != null)
                {
                    mentity.Subject = subject.ToString();
                }
                try
                {
                    // Received is expected to be an object array, and each element becomes its own
                    // Received header in array order. A non-array value, or a null element, throws
                    // inside ConvertToDisplayStringArray before any header is added, and the catch
                    // then leaves out all Received headers.
                    if (Received != null)
                    {
                        List<string> _receievedMeta = ConvertToDisplayStringArray(Received);
                        foreach (string rm in _receievedMeta)
                        {
                            mentity.Header.Add("Received:", rm);
                        }
                    }
                }
                catch { }
                // This is the only place where the file is created. If anything before it throws
                // outside the inner guards, no file exists and the callers' File.Exists checks
                // fail.
                mi.ToFile(emlpath);
            }
            catch { }
            return emlpath;
        }
        /// <summary>
        /// Produces a short random-looking name by XOR-folding the four 4-byte words of a new GUID
        /// into 32 bits, written as upper-case hex without leading zeros, so 1 to 8 characters
        /// long. Example: words 0x1, 0x2, 0x4 and 0x8 fold to 0xF, giving "F". Used for temp file
        /// names and image Content-IDs.
        /// </summary>
        public string GetFormNumber()
        {
            Byte[] b = Guid.NewGuid().ToByteArray();
            UInt32 rand = BitConverter.ToUInt32(b, 0) ^ BitConverter.ToUInt32(b, 4) ^ BitConverter.ToUInt32(b, 8) ^ BitConverter.ToUInt32(b, 12);
            return rand.ToString("X");
        }
        /// <summary>
        /// Copies the non-whitespace characters into a buffer as long as the input and returns the
        /// filled prefix. Example: " CN=Ann Lee " gives "CN=AnnLee". Null or empty input gives "".
        /// </summary>
        public string RemoveWhitespace(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                int j = 0, inputlen = input.Length;
                char[] newarray = new char[inputlen];
                for (int i = 0; i < inputlen; ++i)
                {
                    char tmp = input[i];
                    if (!char.IsWhiteSpace(tmp))
                    {
                        newarray[j] = tmp;
                        ++j;
                    }
                }
                return new string(newarray, 0, j);
            }
            return "";
        }
        /// <summary>
        /// Looks up a hierarchical name in nscnList by comparing both sides lower-cased with all
        /// whitespace removed, so "CN=Ann Lee/O=X" matches "cn=annlee/o=x". With no matching entry
        /// the input is returned unchanged. With no list, the result is the text before the first
        /// '/', without "CN=" or "cn=", trimmed. Exceptions are swallowed and leave the result at
        /// whatever mappedAddress held.
        /// </summary>
        private string GetCNSMTPAddress(string cn_address)
        {
            string mappedAddress = cn_address;
            try
            {
                if (nscnList != null)
                {
                    foreach (NSSMTPCN sscn in nscnList)
                    {
                        // Entries with a null cn_address are skipped. The list is scanned in order
                        // and the first match ends the loop through one of the two breaks below.
                        if (sscn.cn_address != null)
                        {
                            string org_cn_address = sscn.cn_address.ToString();
                            if (!string.IsNullOrEmpty(org_cn_address))
                            {
                                org_cn_address = org_cn_address.ToLower();
                                org_cn_address = RemoveWhitespace(org_cn_address);
                            }
                            string _tempcnaddress = cn_address.ToString();
                            if (!string.IsNullOrEmpty(_tempcnaddress))
                            {
                                _tempcnaddress = _tempcnaddress.ToLower();
                                _tempcnaddress = RemoveWhitespace(_tempcnaddress);
                            }
                            if (org_cn_address.Equals(_tempcnaddress))
                            {
                                string name = cn_address.ToString().Split('/')[0];
                                name = name.Replace("CN=", "");
                                name = name.Replace("cn=", "");
                                if (!string.IsNullOrEmpty(sscn.smtp_address))
                                {
                                    mappedAddress = name + " <" + sscn.smtp_address + ">";
                                    break;
                                }
                                else
                                {
                                    // An entry that matches but has no SMTP address yields just
                                    // the bare name. MailAddress usually rejects that, so
                                    // GetNSFEMails ends up storing it through its fallback branch.
                                    mappedAddress = name;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    mappedAddress = cn_address.Split('/')[0].Replace("CN=", "").Replace("cn=", "").Trim();
                }
            }
            catch { }
            return mappedAddress;
        }
        /// <summary>
        /// Turns a Notes item value, expected to be an object array, into one NSFEmailAddress per
        /// non-empty element. Each element is parsed with System.Net.Mail.MailAddress after any
        /// hierarchical name has been reduced. An element that will not parse keeps its cleaned
        /// text as name, address and display string. Null input returns null, and a non-array value
        /// or any outer failure returns the list built so far, which is empty for a non-array.
        /// </summary>
        private List<NSFEmailAddress> GetNSFEMails(object o)
        {
            List<NSFEmailAddress> oList = new List<NSFEmailAddress>();
            string valueofElements = "";
            if (o == null) { return null; }
            try
            {
                Object[] array = (Object[])o;
                if (array.Count() > 0)
                {
                    foreach (object element in array)
                    {
                        if (element != null)
                        {
                            valueofElements = element.ToString();
                            if (!string.IsNullOrEmpty(valueofElements))
                            {
                                NSFEmailAddress nsfemail = new NSFEmailAddress();
                                nsfemail.DisplayString = valueofElements;
                                try
                                {
                                    // Hierarchical names are cut down to their first component
                                    // before parsing. The split drops everything from the first
                                    // "/OU=", "/O=" or "/C=", so "CN=Ann/OU=X/O=Y" gives "Ann".
                                    if (!string.IsNullOrEmpty(valueofElements) && valueofElements.ToLower().Contains("cn="))
                                    {
                                        // GetCNSMTPAddress can return "Name <smtp>", the bare
                                        // name, or the input unchanged. The label removal and
                                        // split below then run on that result, so an unmatched
                                        // "CN=Ann/OU=X/O=Y" still ends up as "Ann".
                                        if (translate_cn_smtp)
                                        {
                                            valueofElements = GetCNSMTPAddress(valueofElements);
                                        }
                                        valueofElements = valueofElements.Replace("CN=", "");
                                        valueofElements = valueofElements.Replace("cn=", "");
                                        valueofElements = valueofElements.Split(new string[] { "/OU=", "OU=", "/O=", "/C=" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                                    }
                                    System.Net.Mail.MailAddress MA = new System.Net.Mail.MailAddress(valueofElements);
                                    nsfemail.Address = MA.Address;
                                    nsfemail.Name = MA.DisplayName;
                                    if (string.IsNullOrEmpty(MA.DisplayName))
                                    {
                                        nsfemail.Name = MA.Address;
                                    }

                                }
                                catch
                                {
                                    // At this point valueofElements already holds any reduction
                                    // made above, so a hierarchical name arrives as its first
                                    // component. Other text only has its labels stripped. Example:
                                    // "Ann/O=X" contains no "cn=", fails to parse, and becomes
                                    // "Ann/X". The assignments below run only while Address and
                                    // Name are both still empty, which holds here because the
                                    // constructor threw before they were set.
                                    if (!string.IsNullOrEmpty(valueofElements))
                                    {
                                        valueofElements = valueofElements.Replace("CN=", "");
                                        valueofElements = valueofElements.Replace("OU=", "");
                                        valueofElements = valueofElements.Replace("/O=", "/");
                                        valueofElements = valueofElements.Replace("/C=", "/");
                                    }

                                    if (string.IsNullOrEmpty(nsfemail.Address) && string.IsNullOrEmpty(nsfemail.Name))
                                    {
                                        nsfemail.Name = valueofElements;
                                        nsfemail.Address = valueofElements;
                                        nsfemail.DisplayString = valueofElements;
                                    }
                                }
                                // DisplayString still holds the original text unless the fallback
                                // replaced it. Text holding both labels is cleaned here, so
                                // "CN=Ann/OU=X/O=Y" becomes "Ann/X/Y". This is the string that the
                                // second CreateMapiMessage joins into szTO, szCC and szBCC.
                                if (nsfemail.DisplayString.Contains("CN=") && nsfemail.DisplayString.Contains("/OU="))
                                {
                                    nsfemail.DisplayString = nsfemail.DisplayString.Replace("CN=", "");
                                    nsfemail.DisplayString = nsfemail.DisplayString.Replace("OU=", "");
                                    nsfemail.DisplayString = nsfemail.DisplayString.Replace("/O=", "/");
                                    nsfemail.DisplayString = nsfemail.DisplayString.Replace("/C=", "/");
                                }
                                oList.Add(nsfemail);
                            }
                        }
                    }

                }
            }
            catch
            {

            }
            return oList;
        }
        /// <summary>
        /// Flattens an item value, expected to be an object array, into one string. An empty array
        /// gives "", a single element gives its text, and more elements are joined with ';'. The
        /// labels "CN=", "OU=" and "O=" are then removed by plain replacement. Example:
        /// {"CN=Ann/O=X", "CN=Bo/O=X"} gives "Ann/X;Bo/X". Null gives the literal text "null". A
        /// non-array value returns "".
        /// </summary>
        private static string ConvertToDisplayString(object o)
        {
            string valueofElements = "";
            if (o == null) { return "null"; }

            try
            {
                Object[] array = (Object[])o;
                if (array.Count() == 0)
                { return valueofElements; }

                if (array.Count() == 1)
                {
                    if (array[0] != null)
                    {
                        valueofElements = array[0].ToString();
                    }
                    
                }
                else
                {
                    // The loop variable is typed string, so in a multi-element array the first
                    // element that is not a string throws an InvalidCastException. The catch then
                    // returns the text joined before that element, and the label removal below is
                    // skipped.
                    foreach (string element in array)
                    {
                        valueofElements = valueofElements + element + ";";
                    }
                    if (valueofElements.Length > 0)
                    {
                        valueofElements = valueofElements.Substring(0, valueofElements.Length - 1);
                    }
                }
                if(!string.IsNullOrEmpty(valueofElements))
                {
                    valueofElements = valueofElements.Replace("CN=", "");
                    valueofElements = valueofElements.Replace("OU=", "");
                    valueofElements = valueofElements.Replace("O=", "");
                }
            }
            catch
            {
               
            }
            return valueofElements;
        }
        /// <summary>
        /// Returns the text of each element in order. Null input gives null. A non-array value or a
        /// null element throws to the caller, and createeml catches that.
        /// </summary>
        private List<string> ConvertToDisplayStringArray(object o)
        {
            List<string> retarray = new List<string>();
            if (o == null) { return null; }
            Object[] array = (Object[])o;
            foreach (Object element in array)
            {
                retarray.Add(element.ToString());
            }
            return retarray;
        }
        /// <summary>
        /// Decodes the base64 text and reads the bytes as UTF-8, whatever charset the MIME part
        /// declares. Invalid base64 throws a FormatException to the caller.
        /// </summary>
        private string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        /// <summary>
        /// Gathers HTML and plain text from the document's Body item. It reads the MIME tree of
        /// Body, or of wBody when Body has none. A multipart root is walked depth-first and each
        /// html or plain part is appended, while a single part is read on its own. Base64 parts are
        /// decoded here, and parts with any other encoding are taken as their entity text.
        /// Afterwards the text body is replaced from the item's values, =XX escapes in the HTML are
        /// decoded, and an empty HTML body falls back to the DXL export.
        /// </summary>
        public NSFMessageBody GetMessageBody(NotesViewEntry viewEntry)
        {
            NSFMessageBody nsf = new NSFMessageBody();
            if (viewEntry != null)
            {
                NotesDocument bodyNotesDoc = viewEntry.Document;
                if (bodyNotesDoc != null)
                {
                    NotesItem nitemBody = bodyNotesDoc.GetFirstItem("Body");
                    if (nitemBody != null)
                    {
                        NotesMIMEEntity MIMEEntity = nitemBody.GetMIMEEntity();
                        if (MIMEEntity == null)
                        {
                            MIMEEntity = bodyNotesDoc.GetMIMEEntity("wBody");
                        }
                        if (MIMEEntity != null)
                        {
                            // ContentType holds only the major type and the subtype is in
                            // ContentSubType, so this test matches every multipart subtype.
                            if (MIMEEntity.ContentType.ToLower() == "multipart")
                            {
                                NotesMIMEEntity ChildEntity = MIMEEntity.GetFirstChildEntity();
                                NotesMIMEEntity sibilingEntity;
                                while (ChildEntity != null)
                                {
                                    // Encoding is compared by the name of its enum value. Among
                                    // base64 parts, only the html and plain subtypes are kept, and
                                    // other base64 parts such as images are passed over.
                                    if (ChildEntity.Encoding.ToString() == "ENC_BASE64")
                                    {
                                        if (ChildEntity.ContentSubType.ToLower() == "html")
                                        {
                                            if (ChildEntity.ContentAsText != null)
                                            {
                                                nsf.HTMLBody += Base64Decode(ChildEntity.ContentAsText);
                                            }
                                        }
                                        else if (ChildEntity.ContentSubType.ToLower() == "plain")
                                        {
                                            if (ChildEntity.ContentAsText != null)
                                            {
                                                nsf.TextBody += Base64Decode(ChildEntity.ContentAsText);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ChildEntity.ContentSubType != null)
                                        {
                                            if (ChildEntity.ContentSubType.ToLower() == "html")
                                            {
                                                if (ChildEntity.ContentAsText != null)
                                                {
                                                    nsf.HTMLBody += ChildEntity.ContentAsText;
                                                }
                                            }
                                            else if (ChildEntity.ContentSubType.ToLower() == "alternative")
                                            {
                                                if (ChildEntity.ContentAsText != null)
                                                {
                                                    nsf.TextBody += ChildEntity.ContentAsText;
                                                    nsf.HTMLBody += ChildEntity.ContentAsText;
                                                }
                                            }
                                            else if (ChildEntity.ContentSubType.ToLower() == "plain")
                                            {
                                                if (ChildEntity.ContentAsText != null)
                                                {
                                                    nsf.TextBody += ChildEntity.ContentAsText;
                                                }
                                            }
                                        }
                                    }

                                    // This is a depth-first walk: the child first, then the next
                                    // sibling, then the next sibling of the nearest ancestor that
                                    // has one.
                                    sibilingEntity = ChildEntity.GetFirstChildEntity();
                                    // Example: for the last child of the root, the root is tried
                                    // next. The root has no sibling and no parent, so
                                    // sibilingEntity stays null, ChildEntity becomes null and the
                                    // outer loop ends.
                                    if (sibilingEntity == null)
                                    {
                                        sibilingEntity = ChildEntity.GetNextSibling();
                                        NotesMIMEEntity parentEntity = ChildEntity.GetParentEntity();
                                        while (sibilingEntity == null && parentEntity != null)
                                        {
                                            sibilingEntity = parentEntity.GetNextSibling();
                                            parentEntity = parentEntity.GetParentEntity();
                                        }
                                    }
                                    ChildEntity = sibilingEntity;
                                }
                            }
                            else if (MIMEEntity.Encoding.ToString() == "ENC_BASE64")
                            {
                                try
                                {
                                    if (MIMEEntity.ContentSubType.ToLower() == "html")
                                    {
                                        if (MIMEEntity.ContentAsText != null)
                                        {
                                            nsf.HTMLBody += Base64Decode(MIMEEntity.ContentAsText);
                                        }
                                    }
                                    else if (MIMEEntity.ContentSubType.ToLower() == "plain")
                                    {
                                        if (MIMEEntity.ContentAsText != null)
                                        {
                                            nsf.TextBody += Base64Decode(MIMEEntity.ContentAsText);
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (MIMEEntity.ContentSubType != null)
                                    {
                                        if (MIMEEntity.ContentSubType.ToLower() == "html")
                                        {
                                            if (MIMEEntity.ContentAsText != null)
                                            {
                                                nsf.HTMLBody += MIMEEntity.ContentAsText;
                                            }
                                        }
                                        else if (MIMEEntity.ContentSubType.ToLower() == "plain")
                                        {
                                            if (MIMEEntity.ContentAsText != null)
                                            {
                                                nsf.TextBody += MIMEEntity.ContentAsText;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                }
                            }
                        }
                        try
                        {

                            // This step runs even when MIME parts were found. The text body is
                            // replaced with the item's text: the plain text of a rich text or
                            // MIME item, or the lines of a text item's values.
                            if (nitemBody.Values != null)
                            {
                                // A multi-value item such as {"a", "b"} gives "a\r\nb". A single
                                // value uses its own ToString.
                                nsf.TextBody = nitemBody.Values is object[] ? string.Join("\r\n", (object[])nitemBody.Values) : nitemBody.Values.ToString();
                            }
                            
                                // Only the HTML body is decoded here, and a null HTML body passes
                                // through as null. The text body is decoded later, in
                                // CreateMapiMessage, when it is used.
                                nsf.HTMLBody = RemoveHexCode(nsf.HTMLBody);
                            
                            // extactDXLBody returns "" when exporter or notesDatabase is unset, so
                            // in that case the HTML body becomes empty rather than null.
                            if (string.IsNullOrEmpty(nsf.HTMLBody))
                            {
                                nsf.HTMLBody = extactDXLBody(bodyNotesDoc);
                            }
                            // With no HTML from either source, a note falls back to the text body
                            // in CreateMapiMessage.
                            if (string.IsNullOrEmpty(nsf.HTMLBody))
                            {
                                if (nitemBody.Values != null)
                                {
                                    nsf.TextBody = nitemBody.Values is object[] ? string.Join("\r\n", (object[])nitemBody.Values) : nitemBody.Values.ToString();
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            return nsf;
        }
        /// <summary>
        /// Returns the calendar stream text exported from the entry's document. A null entry, a
        /// null document or any failure gives "".
        /// </summary>
        public string GetICSContent(NotesViewEntry viewEntry)
        {
            string ret = "";
            try
            {
                if (viewEntry != null)
                {
                    NotesDocument bodyNotesDoc = viewEntry.Document;
                    if (bodyNotesDoc != null)
                    {
                        ret = extactDXLICSContent(bodyNotesDoc);
                    }
                }
            }
            catch
            {

            }
            return ret;
        }
        /// <summary>
        /// Exports a copy of the document to DXL and concatenates every value that DXLReader
        /// reports under the key $ICAL_ORIG_STREAM_STALE, in the order it reports them. The copy
        /// lives in notesDatabase and is removed with Remove(true) once the DXL is parsed, before
        /// the values are used, and a failed removal is ignored. Returns "" when exporter or
        /// notesDatabase is null or when anything throws.
        /// </summary>
        public string extactDXLICSContent(NotesDocument doc)
        {
            string bodycontent = "";
            try
            {
                if (exporter != null && notesDatabase != null)
                {
                    NotesDocument copyDoc = notesDatabase.CreateDocument();
                    // The new document starts empty, and CopyAllItems with replace set to false
                    // copies every item of the source into it, so the export reflects the source
                    // document.
                    doc.CopyAllItems(copyDoc, false);
                    string _exported_dxl_content = exporter.Export(copyDoc).Replace("xmlns='http://www.lotus.com/dxl'", "");
                    // DXLReader is given the export split on '\n', so a '\r' at the end of a line
                    // stays in place.
                    string[] _exported_dxl_array = _exported_dxl_content.Split('\n');
                    DXLReader dxl = new DXLReader();
                    dxlfiledataobject dxlobject = dxl.dxlfilereader(_exported_dxl_array);
                    try
                    {
                        copyDoc.Remove(true);
                    }
                    catch { }
                    if (dxlobject != null)
                    {
                        if (dxlobject.dxldata != null)
                        {
                            foreach (NodeDataValue ndv in dxlobject.dxldata)
                            {
                                if (ndv.Key == "$ICAL_ORIG_STREAM_STALE")
                                {
                                    bodycontent += ndv.Value;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return bodycontent;
        }
        /// <summary>
        /// Runs the same export as extactDXLICSContent but gathers the values keyed Body. Each
        /// value is appended, and the whole accumulated text is then rewritten. Inline PNG data
        /// sources are reshaped. When the text instead holds a text/plain MIME header, the header
        /// lines are dropped and line ends become &lt;br&gt;. Returns "" when exporter or
        /// notesDatabase is null or on failure.
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            string bodycontent = "";
            bool flage = false;
            try
            {
                if (exporter != null && notesDatabase != null)
                {
                    NotesDocument copyDoc = notesDatabase.CreateDocument();
                    doc.CopyAllItems(copyDoc, false);
                    string _exported_dxl_content = exporter.Export(copyDoc).Replace("xmlns='http://www.lotus.com/dxl'","");
                    string[] _exported_dxl_array = _exported_dxl_content.Split('\n');
                    DXLReader dxl = new DXLReader();
                    dxlfiledataobject dxlobject = dxl.dxlfilereader(_exported_dxl_array);
                    try
                    {
                        copyDoc.Remove(true);
                    }
                    catch { }
                    if (dxlobject != null)
                    {
                        if (dxlobject.dxldata != null)
                        {
                            foreach (NodeDataValue ndv in dxlobject.dxldata)
                            {
                                if (ndv.Key == "Body")
                                {
                                    bodycontent += ndv.Value;
                                    if (bodycontent != null)
                                    {
                                        try
                                        {
                                            if (bodycontent.Contains("src=\"data:image"))
                                            {
                                                // The form with an empty payload is removed first,
                                                // because GetBetweenTwoString would return "" for it
                                                // and end the loop below before later images were
                                                // reached.
                                                bodycontent = bodycontent.Replace("src=\"data:image/png;base64,\">", "src=\"");
                                                // Each pass takes the text between the first PNG
                                                // data prefix and the next "\">" and replaces the
                                                // prefix, the payload and that terminator with the
                                                // payload followed by " </img>". The loop ends once
                                                // GetBetweenTwoString finds nothing. flage is
                                                // declared for the whole method and is not reset.
                                                while (!flage)
                                                {
                                                    string base64Image = GetBetweenTwoString(bodycontent, "data:image/png;base64,", "\">");
                                                    if (!string.IsNullOrEmpty(base64Image))
                                                    {
                                                        bodycontent = bodycontent.Replace("data:image/png;base64," + base64Image + "\">", base64Image + " </img>");
                                                    }
                                                    else
                                                    {
                                                        flage = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else if (bodycontent.ToLower().Contains("content-type: text/plain") || bodycontent.ToLower().Contains("content-type:text/plain"))
                                            {
                                                // Example: "Content-Type:
                                                // text/plain\r\nHello\r\nWorld\r\n" splits into
                                                // lines that keep their '\r'. The header line is
                                                // dropped, the rest join as "Hello\rWorld\r", and
                                                // the replacement gives "Hello<br>World<br>".
                                                string newbody = "";
                                                foreach (string b in bodycontent.Split('\n'))
                                                {
                                                    if (!string.IsNullOrEmpty(b))
                                                    {
                                                        if (!b.ToLower().Contains("text/plain") &&
                                                           !b.ToLower().Contains("content-transfer-encoding") &&
                                                           !b.ToLower().Contains("charset=") &&
                                                           !b.ToLower().Contains("content-disposition: inline"))
                                                        {
                                                            newbody += b;
                                                        }
                                                    }
                                                }
                                                newbody = newbody.Replace("\r", "<br>");
                                                bodycontent = newbody;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return bodycontent;
        }
        /// <summary>
        /// Returns the text between the first startString and the first endString after it, or ""
        /// when either string is missing from content. Example: ("a[b]c", "[", "]") gives "b". If
        /// endString appears only before startString, IndexOf returns -1 and Substring throws, and
        /// the try in extactDXLBody stops the rewrite.
        /// </summary>
        private string GetBetweenTwoString(string content, string startString, string endString)
        {
            int Start = 0, End = 0;
            if (content.Contains(startString) && content.Contains(endString))
            {
                Start = content.IndexOf(startString, 0) + startString.Length;
                End = content.IndexOf(endString, Start);
                return content.Substring(Start, End - Start);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Decodes quoted-printable style =XX escapes with a fixed sequence of text replacements.
        /// Multi-byte UTF-8 sequences are handled first by the regular expression, then printable
        /// escapes become characters, high bytes become decimal HTML entities, and listed control
        /// bytes are dropped. Soft line breaks are joined and CRLF becomes LF. Only upper-case hex
        /// is matched. Null passes through unchanged.
        /// </summary>
        private string RemoveHexCode(string messageText)
        {
            if (messageText != null)
            {
                // A UTF-8 sequence of two to four bytes becomes its character.
                messageText = Regex.Replace(messageText, "=[C-F][0-9A-F](=[89AB][0-9A-F]){1,3}", m => Encoding.UTF8.GetString(m.Value.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray()));
                // Worked example for the step above: "=C3=A9" matches the pattern, splits into C3
                // and A9 and is decoded as one two-byte UTF-8 character. That step must come
                // before this table, which would otherwise turn =C3 and =A9 into two separate
                // entities.
                messageText = messageText.Replace("=20", " ");
                messageText = messageText.Replace("=21", "!");
                messageText = messageText.Replace("=22", "\"");
                messageText = messageText.Replace("=23", "#");
                messageText = messageText.Replace("=24", "$");
                messageText = messageText.Replace("=25", "%");
                messageText = messageText.Replace("=26", "&");
                messageText = messageText.Replace("=27", "'");
                messageText = messageText.Replace("=28", "(");
                messageText = messageText.Replace("=29", ")");
                messageText = messageText.Replace("=2A", "*");
                messageText = messageText.Replace("=2B", "+");
                messageText = messageText.Replace("=2C", ",");
                messageText = messageText.Replace("=2D", "-");
                messageText = messageText.Replace("=2E", ".");
                messageText = messageText.Replace("=2F", "/");
                messageText = messageText.Replace("=30", "0");
                messageText = messageText.Replace("=3A", ":");
                messageText = messageText.Replace("=3B", ";");
                messageText = messageText.Replace("=3C", "<");
                messageText = messageText.Replace("=3E", ">");
                messageText = messageText.Replace("=3F", "?");
                // From here on a byte becomes the decimal entity of its value. For example, =E9
                // (233) becomes &#233;, which an HTML viewer shows as the Latin-1 character with
                // that code.
                messageText = messageText.Replace("=9E", "&#158;");
                messageText = messageText.Replace("=9F", "&#159;");
                messageText = messageText.Replace("=A0", "&#160;");
                messageText = messageText.Replace("=A1", "&#161;");
                messageText = messageText.Replace("=A2", "&#162;");
                messageText = messageText.Replace("=A3", "&#163;");
                messageText = messageText.Replace("=A4", "&#164;");
                messageText = messageText.Replace("=A5", "&#165;");
                messageText = messageText.Replace("=A6", "&#166;");
                messageText = messageText.Replace("=A7", "&#167;");
                messageText = messageText.Replace("=A8", "&#168;");
                messageText = messageText.Replace("=A9", "&#169;");
                messageText = messageText.Replace("=AA", "&#170;");
                messageText = messageText.Replace("=AB", "&#171;");
                messageText = messageText.Replace("=AC", "&#172;");
                messageText = messageText.Replace("=AD", "&#173;");
                messageText = messageText.Replace("=AE", "&#174;");
                messageText = messageText.Replace("=AF", "&#175;");
                messageText = messageText.Replace("=B0", "&#176;");
                messageText = messageText.Replace("=B1", "&#177;");
                messageText = messageText.Replace("=B2", "&#178;");
                messageText = messageText.Replace("=B3", "&#179;");
                messageText = messageText.Replace("=B4", "&#180;");
                messageText = messageText.Replace("=B5", "&#181;");
                messageText = messageText.Replace("=B6", "&#182;");
                messageText = messageText.Replace("=B7", "&#183;");
                messageText = messageText.Replace("=B8", "&#184;");
                messageText = messageText.Replace("=B9", "&#185;");
                messageText = messageText.Replace("=BA", "&#186;");
                messageText = messageText.Replace("=BB", "&#187;");
                messageText = messageText.Replace("=BC", "&#188;");
                messageText = messageText.Replace("=BD", "&#189;");
                messageText = messageText.Replace("=BE", "&#190;");
                messageText = messageText.Replace("=BF", "&#191;");
                messageText = messageText.Replace("=C0", "&#192;");
                messageText = messageText.Replace("=C1", "&#193;");
                messageText = messageText.Replace("=C2", "");
                messageText = messageText.Replace("=C3", "&#195;");
                messageText = messageText.Replace("=C4", "&#196;");
                messageText = messageText.Replace("=C5", "&#197;");
                messageText = messageText.Replace("=C6", "&#198;");
                messageText = messageText.Replace("=C7", "&#199;");
                messageText = messageText.Replace("=C8", "&#200;");
                messageText = messageText.Replace("=C9", "&#201;");
                messageText = messageText.Replace("=CA", "&#202;");
                messageText = messageText.Replace("=CB", "&#203;");
                messageText = messageText.Replace("=CC", "&#204;");
                messageText = messageText.Replace("=CD", "&#205;");
                messageText = messageText.Replace("=CE", "&#206;");
                messageText = messageText.Replace("=CF", "&#207;");
                messageText = messageText.Replace("=D0", "&#208;");
                messageText = messageText.Replace("=D1", "&#209;");
                messageText = messageText.Replace("=D2", "&#210;");
                messageText = messageText.Replace("=D3", "&#211;");
                messageText = messageText.Replace("=D4", "&#212;");
                messageText = messageText.Replace("=D5", "&#213;");
                messageText = messageText.Replace("=D6", "&#214;");
                messageText = messageText.Replace("=D7", "&#215;");
                messageText = messageText.Replace("=D8", "&#216;");
                messageText = messageText.Replace("=D9", "&#217;");
                messageText = messageText.Replace("=DA", "&#218;");
                messageText = messageText.Replace("=DB", "&#219;");
                messageText = messageText.Replace("=DC", "&#220;");
                messageText = messageText.Replace("=DD", "&#221;");
                messageText = messageText.Replace("=DE", "&#222;");
                messageText = messageText.Replace("=DF", "&#223;");
                messageText = messageText.Replace("=E0", "&#224;");
                messageText = messageText.Replace("=E1", "&#225;");
                messageText = messageText.Replace("=E2", "&#226;");
                messageText = messageText.Replace("=E3", "&#227;");
                messageText = messageText.Replace("=E4", "&#228;");
                messageText = messageText.Replace("=E5", "&#229;");
                messageText = messageText.Replace("=E6", "&#230;");
                messageText = messageText.Replace("=E7", "&#231;");
                messageText = messageText.Replace("=E8", "&#232;");
                messageText = messageText.Replace("=E9", "&#233;");
                messageText = messageText.Replace("=EA", "&#234;");
                messageText = messageText.Replace("=EB", "&#235;");
                messageText = messageText.Replace("=EC", "&#236;");
                messageText = messageText.Replace("=ED", "&#237;");
                messageText = messageText.Replace("=EE", "&#238;");
                messageText = messageText.Replace("=EF", "&#239;");
                messageText = messageText.Replace("=F0", "&#240;");
                messageText = messageText.Replace("=F1", "&#241;");
                messageText = messageText.Replace("=F2", "&#242;");
                messageText = messageText.Replace("=F3", "&#243;");
                messageText = messageText.Replace("=F4", "&#244;");
                messageText = messageText.Replace("=F5", "&#245;");
                messageText = messageText.Replace("=F6", "&#246;");
                messageText = messageText.Replace("=F7", "&#247;");
                messageText = messageText.Replace("=F8", "&#248;");
                messageText = messageText.Replace("=F9", "&#249;");
                messageText = messageText.Replace("=FA", "&#250;");
                messageText = messageText.Replace("=FB", "&#251;");
                messageText = messageText.Replace("=FC", "&#252;");
                messageText = messageText.Replace("=FD", "&#253;");
                messageText = messageText.Replace("=FE", "&#254;");
                messageText = messageText.Replace("=FF", "&#255;");
                // Joins an "&nbsp;" that a soft line break split in two. This must run before the
                // soft-break and CRLF replacements below, which would remove the pattern.
                messageText = messageText.Replace("&nbs=\r\np;", "&nbsp;");
                // The same repair, for a split that left a bare line feed in place of the encoded
                // break.
                messageText = messageText.Replace("&nbs\np;", "&nbsp;");
                // The control-byte escapes =00 to =0F and =1A to =1F are deleted rather than
                // decoded. This includes =0D and =0A, the encoded CR and LF, so encoded line
                // breaks disappear while literal CRLF pairs are kept.
                messageText = messageText.Replace("=00", "");
                messageText = messageText.Replace("=01", "");
                messageText = messageText.Replace("=02", "");
                messageText = messageText.Replace("=03", "");
                messageText = messageText.Replace("=04", "");
                messageText = messageText.Replace("=05", "");
                messageText = messageText.Replace("=06", "");
                messageText = messageText.Replace("=07", "");
                messageText = messageText.Replace("=08", "");
                messageText = messageText.Replace("=09", "");
                messageText = messageText.Replace("=0A", "");
                messageText = messageText.Replace("=0B", "");
                messageText = messageText.Replace("=0C", "");
                messageText = messageText.Replace("=0D", "");
                messageText = messageText.Replace("=0E", "");
                messageText = messageText.Replace("=0F", "");
                messageText = messageText.Replace("=1A", "");
                messageText = messageText.Replace("=1B", "");
                messageText = messageText.Replace("=1C", "");
                messageText = messageText.Replace("=1D", "");
                messageText = messageText.Replace("=1E", "");
                messageText = messageText.Replace("=1F", "");
                // A soft line break ("=" followed by CRLF) joins the lines. Then the
                // remaining CRLF pairs are normalised to '\n'.
                messageText = messageText.Replace("=\r\n", "");
                messageText = messageText.Replace("\r\n", "\n");
                messageText = messageText.Replace("= 0A", "");
                messageText = messageText.Replace("=0A", "");
                // The equals sign comes last, so that it never joins the digits after it.
                messageText = messageText.Replace("=3D", "=");
            }

            return messageText;
        }
        /// <summary>
        /// Parses with the current culture. Null, empty or unparsable text gives DateTime.Now, so a
        /// bad date on a task or appointment becomes the time of conversion.
        /// </summary>
        public DateTime convertStringToDateTime(string dateTimeInString)
        {
            try
            {
                if (!string.IsNullOrEmpty(dateTimeInString))
                {
                    return DateTime.Parse(dateTimeInString);
                }
            }
            catch
            { }
            return DateTime.Now;
        }
        /// <summary>
        /// Returns the value of the first item whose name equals Finder, ignoring case, or "" when
        /// nothing matches or the list is null. A null item name, or a null Finder with a non-empty
        /// list, throws a NullReferenceException.
        /// </summary>
        public string getNItems(List<NItems> NItemList, string Finder)
        {
            string Value = "";
            if (NItemList != null)
            {
                foreach (NItems item in NItemList)
                {
                    if (item.Name.ToLower() == Finder.ToLower())
                    {
                        Value = item.Value;
                        break;
                    }
                }
            }
            return Value;
        }
        /// <summary>
        /// Builds the appointment through MapiCalendar, saves it as a temp .msg and loads it back
        /// as a MapiMessage, then deletes the temp file. Both dates are optional, and if a field
        /// lookup throws, the fields after it are not set.
        /// </summary>
        public MapiMessage CreateMapiAppointment(List<NItems> appointmentInfoData, NotesDocument document, string HtmlBody, string icscontent)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath();
            }
            // A fresh hex name is used on each call, and the .msg is deleted as soon as it has
            // been read back.
            string msg_path = PathCombine(tempPath, GetFormNumber() + ".msg");
            MapiCalendar mapicalendar = new MapiCalendar();
            try
            {
                // Set even when empty, so an appointment without ICS text does not carry the
                // previous one's.
                ics_calendar_mimecontent = icscontent;
            }
            catch { }
            if (appointmentInfoData != null)
            {
                try
                {
                    // Names are matched ignoring case, so "STARTDATETIME" also finds
                    // StartDateTime. A date that fails to parse is stored as DateTime.Now rather
                    // than skipped.
                    string EndDateTime = getNItems(appointmentInfoData, "EndDateTime");
                    if (!string.IsNullOrEmpty(EndDateTime))
                    {
                        mapicalendar.EndDate = convertStringToDateTime(EndDateTime);
                    }
                    string STARTDATETIME = getNItems(appointmentInfoData, "STARTDATETIME");
                    if(!string.IsNullOrEmpty(STARTDATETIME))
                    {
                        mapicalendar.StartDate = convertStringToDateTime(STARTDATETIME);
                    }
                    string Location = getNItems(appointmentInfoData, "Location");
                    if (!string.IsNullOrEmpty(Location))
                    {
                        mapicalendar.Location = Location;
                    }
                    string Subject = getNItems(appointmentInfoData, "Subject");
                    if (!string.IsNullOrEmpty(Subject))
                    {
                        mapicalendar.Subject = Subject;
                    }
                    string Body = getNItems(appointmentInfoData, "Body");
                    if (!string.IsNullOrEmpty(Body))
                    {
                        mapicalendar.Body = Body;
                    }
                    
                    // HtmlBody is the HTMLBody from GetMessageBody passed in by CreateMapiMessage.
                    // It is set after the plain Body item, so the appointment is given both.
                    if (!string.IsNullOrEmpty(HtmlBody))
                    {
                        mapicalendar.SetBodyContent(HtmlBody, BodyContentType.Html);
                    }
                    try
                    {
                        // Attendees are built from SendTo as MAPI_TO recipients and from
                        // SMTPOriginator as MAPI_CC. If GetNSFEMails returns null, the foreach
                        // throws; the catch then leaves Attendees unset and drops the attendees
                        // collected so far.
                        MapiCalendarAttendees mapicatendies = new MapiCalendarAttendees();
                        object sendTo = document.GetItemValue("SendTo");
                        List<NSFEmailAddress> sendToNSF = GetNSFEMails(sendTo);
                        foreach (NSFEmailAddress nsfemailelement in sendToNSF)
                        {
                            mapicatendies.AppointmentRecipients.Add(nsfemailelement.Address, nsfemailelement.Name, MapiRecipientType.MAPI_TO);
                        }
                        object from = document.GetItemValue("SMTPOriginator");
                        List<NSFEmailAddress> fromNSF = GetNSFEMails(from);
                        foreach (NSFEmailAddress nsfemailelement in fromNSF)
                        {
                            mapicatendies.AppointmentRecipients.Add(nsfemailelement.Address, nsfemailelement.Name, MapiRecipientType.MAPI_CC);
                        }
                        mapicalendar.Attendees = mapicatendies;
                    }
                    catch { }
                }
                catch { }
            }
            // The save and reload are outside any try, so a failure in them propagates to whoever
            // called CreateMapiMessage.
            mapicalendar.Save(msg_path, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
            MapiMessage message_ = Aspose.Email.Mapi.MapiMessage.FromFile(msg_path);
            File.Delete(msg_path);
            return message_;
        }
        /// <summary>
        /// Maps contact items, found by name in contactInfoData, onto MapiContact fields, then
        /// saves to a temp .msg and reloads it as a MapiMessage. Returns null if the save or load
        /// fails. Each field is set in its own try, so one bad value, such as an unparsable
        /// Birthday, skips only that field. Later assignments overwrite earlier ones: FirstName
        /// wins over FullName for GivenName, MiddleInitial over Title for Initials, LastName over
        /// Suffix for Surname, and the Body item over Comment for Body.
        /// </summary>
        public MapiMessage CreateMapiContact(List<NItems> contactInfoData, NotesDocument document)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath();
            }
            string msg_path = PathCombine(tempPath,GetFormNumber() + ".msg");
            MapiContact mapicontact = new MapiContact();
            if (mapicontact != null)
            {
                try
                {
                    // Each lookup ignores case and yields "" for an absent item, so the
                    // IsNullOrEmpty tests below skip absent items instead of clearing fields.
                    string Body = getNItems(contactInfoData, "Body");
                    string ShortName = getNItems(contactInfoData, "ShortName");
                    string CompanyName = getNItems(contactInfoData, "CompanyName");
                    string JobTitle = getNItems(contactInfoData, "JobTitle");
                    string Department = getNItems(contactInfoData, "Department");
                    string Location = getNItems(contactInfoData, "Location");
                    string Comment = getNItems(contactInfoData, "Comment");
                    string Assistant = getNItems(contactInfoData, "Assistant");
                    string Manager = getNItems(contactInfoData, "Manager");
                    string Spouse = getNItems(contactInfoData, "Spouse");
                    string Children = getNItems(contactInfoData, "Children");
                    string OfficePhoneNumber = getNItems(contactInfoData, "OfficePhoneNumber");
                    string OfficeFAXPhoneNumber = getNItems(contactInfoData, "OfficeFAXPhoneNumber");
                    string CellPhoneNumber = getNItems(contactInfoData, "CellPhoneNumber");
                    string Business2PhoneNumber = getNItems(contactInfoData, "PhoneNumber_6");
                    string HomePhoneNumber = getNItems(contactInfoData, "PhoneNumber");
                    string HomeFAXPhoneNumber = getNItems(contactInfoData, "HomeFAXPhoneNumber");
                    string WebSite = getNItems(contactInfoData, "WebSite");
                    string OfficeZIP = getNItems(contactInfoData, "OfficeZIP");
                    string OfficeCountry = getNItems(contactInfoData, "OfficeCountry");
                    string WorkZip = getNItems(contactInfoData, "Zip");
                    string WorkCountry = getNItems(contactInfoData, "country");
                    string Birthday = getNItems(contactInfoData, "Birthday");
                    string Form = getNItems(contactInfoData, "Form");
                    string HomeAddress = getNItems(contactInfoData, "HomeAddress");
                    string FullName = getNItems(contactInfoData, "FullName");
                    string AreaCodeFromLoc = getNItems(contactInfoData, "AreaCodeFromLoc");
                    string MiscPhone1 = getNItems(contactInfoData, "MiscPhone1");
                    string MiscPhone2 = getNItems(contactInfoData, "MiscPhone2");
                    string MiscPhone3 = getNItems(contactInfoData, "MiscPhone3");
                    string PersPager = getNItems(contactInfoData, "PersPager");
                    string Anniversary = getNItems(contactInfoData, "Anniversary");
                    string AltFullNameSort = getNItems(contactInfoData, "AltFullNameSort");
                    string MailDomain = getNItems(contactInfoData, "MailDomain");
                    string MailSystem = getNItems(contactInfoData, "MailSystem");
                    string NameDisplayPref = getNItems(contactInfoData, "NameDisplayPref");
                    string Title = getNItems(contactInfoData, "Title");
                    string Suffix = getNItems(contactInfoData, "Suffix");
                    string Categories = getNItems(contactInfoData, "Categories");
                    string OfficeStreetAddress = getNItems(contactInfoData, "OfficeStreetAddress");
                    string OfficeCity = getNItems(contactInfoData, "OfficeCity");
                    string OfficeState = getNItems(contactInfoData, "OfficeState");
                    string Address = getNItems(contactInfoData, "StreetAddress");
                    string City = getNItems(contactInfoData, "City");
                    string State = getNItems(contactInfoData, "State");
                    string First = getNItems(contactInfoData, "FirstName");
                    string Middle = getNItems(contactInfoData, "MiddleInitial");
                    string Last = getNItems(contactInfoData, "LastName");
                    string Email1 = getNItems(contactInfoData, "MailAddress");
                    string AltFullName = getNItems(contactInfoData, "AltFullName");
                    string AltFullNameLanguage = getNItems(contactInfoData, "AltFullNameLanguage");
                    string Email2 = getNItems(contactInfoData, "InternetAddress");
                    string Email3 = getNItems(contactInfoData, "BusinessAddress");
                    string DeliveredDate = getNItems(contactInfoData, "DeliveredDate");
                    string Work1Email = getNItems(contactInfoData, "Work1Email");
                    try
                    {
                        if (!string.IsNullOrEmpty(ShortName))
                        {
                            mapicontact.NameInfo.Nickname = ShortName;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(CompanyName))
                        {
                            mapicontact.ProfessionalInfo.CompanyName = CompanyName;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(JobTitle))
                        {
                            mapicontact.ProfessionalInfo.Title = JobTitle;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Department))
                        {
                            mapicontact.ProfessionalInfo.DepartmentName = Department;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Location))
                        {
                            // HomeAddress.Address is assigned three times, from Location,
                            // HomeAddress and then MailAddress. The last non-empty one wins, but
                            // MailAddress only fills a home address that is still empty.
                            mapicontact.PhysicalAddresses.HomeAddress.Address = Location;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Comment))
                        {
                            mapicontact.Body = Comment;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Spouse))
                        {
                            mapicontact.PersonalInfo.SpouseName = Spouse;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Children))
                        {
                            // Children is split on commas only, so "Ann, Bo" gives "Ann" and " Bo"
                            // with its leading space kept.
                            mapicontact.PersonalInfo.Children = Children.Split(',');
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficePhoneNumber))
                        {
                            mapicontact.Telephones.BusinessTelephoneNumber = OfficePhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeFAXPhoneNumber))
                        {
                            mapicontact.ElectronicAddresses.BusinessFax.FaxNumber = OfficeFAXPhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(CellPhoneNumber))
                        {
                            mapicontact.Telephones.MobileTelephoneNumber = CellPhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Business2PhoneNumber))
                        {
                            mapicontact.Telephones.Business2TelephoneNumber = Business2PhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(HomePhoneNumber))
                        {
                            mapicontact.Telephones.HomeTelephoneNumber = HomePhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(HomeFAXPhoneNumber))
                        {
                            mapicontact.ElectronicAddresses.HomeFax.FaxNumber = HomeFAXPhoneNumber;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(WebSite))
                        {
                            mapicontact.PersonalInfo.PersonalHomePage = WebSite;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeZIP))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.PostalCode = OfficeZIP;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeCountry))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.Country = OfficeCountry;
                        }
                    }
                    catch { }
                    // The Zip and country items fill the home address, not the work address,
                    // whatever the local variable names say. Only OfficeZIP and OfficeCountry go
                    // to the work address.
                    try
                    {
                        if (!string.IsNullOrEmpty(WorkZip))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.PostalCode = WorkZip;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(WorkCountry))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.Country = WorkCountry;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Birthday))
                        {
                            // Birthday and Anniversary use DateTime.Parse directly. Unlike the
                            // task and appointment dates, an unparsable value leaves the field
                            // unset rather than becoming DateTime.Now.
                            mapicontact.Events.Birthday = DateTime.Parse(Birthday);
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Form))
                        {
                            // Form becomes the display name of Email1, and it is replaced by the
                            // MailAddress value below when that value is present.
                            mapicontact.ElectronicAddresses.Email1.DisplayName = Form;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Email1))
                        {
                            mapicontact.ElectronicAddresses.Email1.EmailAddress = Email1;
                            mapicontact.ElectronicAddresses.Email1.DisplayName = Email1;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Work1Email))
                        {
                            mapicontact.ElectronicAddresses.Email3.DisplayName = Work1Email;
                            mapicontact.ElectronicAddresses.Email3.EmailAddress = Work1Email;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Email2))
                        {
                            mapicontact.ElectronicAddresses.Email2.DisplayName = Email2;
                            mapicontact.ElectronicAddresses.Email2.EmailAddress = Email2;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(HomeAddress))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.Address = HomeAddress;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(FullName))
                        {
                            mapicontact.NameInfo.GivenName = FullName;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(MiscPhone1))
                        {
                            mapicontact.Telephones.TtyTddPhoneNumber = MiscPhone1;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(PersPager))
                        {
                            mapicontact.Telephones.PagerTelephoneNumber = PersPager;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Anniversary))
                        {
                            mapicontact.Events.WeddingAnniversary = DateTime.Parse(Anniversary);
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Title))
                        {
                            mapicontact.NameInfo.Initials = Title;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Suffix))
                        {
                            mapicontact.NameInfo.Surname = Suffix;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeStreetAddress))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.Street = OfficeStreetAddress;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeCity))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.City = OfficeCity;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(OfficeState))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.StateOrProvince = OfficeState;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Address))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.Street = Address;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(City))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.City = City;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(State))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.StateOrProvince = State;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(First))
                        {
                            mapicontact.NameInfo.GivenName = First;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Middle))
                        {
                            mapicontact.NameInfo.Initials = Middle;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Last))
                        {
                            mapicontact.NameInfo.Surname = Last;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Email1) && string.IsNullOrEmpty(mapicontact.PhysicalAddresses.HomeAddress.Address))
                        {
                            mapicontact.PhysicalAddresses.HomeAddress.Address = Email1;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Email2))
                        {
                            // InternetAddress is written both to Email2 above and to the other
                            // postal address here, while BusinessAddress goes only into the work
                            // address text below.
                            mapicontact.PhysicalAddresses.OtherAddress.Address = Email2;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Email3))
                        {
                            mapicontact.PhysicalAddresses.WorkAddress.Address = Email3;
                        }
                    }
                    catch { }
                    try
                    {
                        if (!string.IsNullOrEmpty(Body))
                        {
                            mapicontact.Body = Body;
                        }
                    }
                    catch { }
                }
                catch { }
            }
            try
            {
                // Unlike the task and appointment builders, the save and reload here are guarded.
                // Any failure returns null, and CreateMapiMessage then returns null as well.
                mapicontact.Save(msg_path, ContactSaveFormat.Msg);
                MapiMessage message_ = Aspose.Email.Mapi.MapiMessage.FromFile(msg_path);
                File.Delete(msg_path);
                return message_;
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// Fills a MapiTask from DueDate, StartDate, Subject and Body, adds SendTo recipients as
        /// MAPI_TO and SMTPOriginator as MAPI_CC, then round-trips it through a temp .msg like the
        /// appointment builder. Dates that fail to parse become DateTime.Now. Because recipients go
        /// straight into mapitask.Recipients, a failure partway keeps the recipients already added.
        /// Save and load failures are not caught here.
        /// </summary>
        public MapiMessage CreateMapiTask(List<NItems> taskInfoData, NotesDocument document)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath();
            }
            string msg_path = PathCombine(tempPath,GetFormNumber() + ".msg");
            MapiTask mapitask = new MapiTask();
            if (mapitask != null)
            {
                try
                {
                    string DueDate = getNItems(taskInfoData, "DueDate");
                    if (!string.IsNullOrEmpty(DueDate))
                    {
                        mapitask.DueDate = convertStringToDateTime(DueDate);
                    }
                    string StartDate = getNItems(taskInfoData, "StartDate");
                    if (!string.IsNullOrEmpty(StartDate))
                    {
                        mapitask.StartDate = convertStringToDateTime(StartDate);
                    }
                    string Subject = getNItems(taskInfoData, "Subject");
                    if (!string.IsNullOrEmpty(Subject))
                    {
                        mapitask.Subject = Subject;
                    }
                    string Body = getNItems(taskInfoData, "Body");
                    if (!string.IsNullOrEmpty(Body))
                    {
                        mapitask.Body = Body;
                    }
                    try
                    {
                        MapiCalendarAttendees mapicatendies = new MapiCalendarAttendees();
                        object sendTo = document.GetItemValue("SendTo");
                        List<NSFEmailAddress> sendToNSF = GetNSFEMails(sendTo);
                        foreach (NSFEmailAddress nsfemailelement in sendToNSF)
                        {
                            mapitask.Recipients.Add(nsfemailelement.Address, nsfemailelement.Name, MapiRecipientType.MAPI_TO);
                        }
                        object from = document.GetItemValue("SMTPOriginator");
                        List<NSFEmailAddress> fromNSF = GetNSFEMails(from);
                        foreach (NSFEmailAddress nsfemailelement in fromNSF)
                        {
                            mapitask.Recipients.Add(nsfemailelement.Address, nsfemailelement.Name, MapiRecipientType.MAPI_CC);
                        }
                    }
                    catch { }
                }
                catch { }
            }
            mapitask.Save(msg_path, TaskSaveFormat.Msg);
            MapiMessage message_ = Aspose.Email.Mapi.MapiMessage.FromFile(msg_path);
            File.Delete(msg_path);
            return message_;
        }
        /// <summary>
        /// Removes every CRLF pair and every space from the text, keeping lone line feeds and tabs.
        /// Null input throws when Image.Length is read.
        /// </summary>
        public string FixBase64ForImage(string Image)
        {
            System.Text.StringBuilder sbText = new System.Text.StringBuilder(Image, Image.Length);
            sbText.Replace("\r\n", string.Empty);
            sbText.Replace(" ", string.Empty);
            return sbText.ToString();
        }
        /// <summary>
        /// Returns a MemoryStream over the decoded bytes, and invalid base64 throws a
        /// FormatException. ContentToAlternateView hands the stream to a LinkedResource.
        /// </summary>
        public Stream Base64ToImageStream(string base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(FixBase64ForImage(base64String));
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
            return ms;
        }
        /// <summary>
        /// Finds each &lt;img ...&gt; tag. For a tag holding a data URI, it takes the MIME type and
        /// the base64 payload, points the tag at a new cid, and turns the decoded image into a
        /// LinkedResource with that Content-ID. The rewritten HTML becomes a text/html
        /// AlternateView carrying all the resources. Tags without both a type and a payload are
        /// left as they are.
        /// </summary>
        private AlternateView ContentToAlternateView(string content)
        {
            int currentStep = 0;
            List<LinkedResource> linkedResources = new List<LinkedResource>();
            MatchCollection matches = Regex.Matches(content, "<img(?<value>.*?)>");
            foreach (Match imgmsg in matches)
            {
                currentStep = currentStep + 1;
                string imgid = GetFormNumber();
                string imgmsgvalue = imgmsg.Groups["value"].Value;
                // Example: for the tag text ' src="data:image/png;base64,AAA"' the type group is
                // "image/png" and the payload group is "AAA", because each lazy group stops at its
                // delimiter.
                string imgmsgtype = Regex.Match(imgmsgvalue, ":(?<type>.*?);base64,").Groups["type"].Value;
                string imgmsgbase64 = Regex.Match(imgmsgvalue, "base64,(?<base64>.*?)\"").Groups["base64"].Value;
                if (!string.IsNullOrEmpty(imgmsgtype) && !string.IsNullOrEmpty(imgmsgbase64))
                {
                    // The replacement overwrites the whole attribute text between "<img" and ">",
                    // so attributes such as alt or width disappear together with the data URI.
                    // Example: <img alt="x" src="data:..."> becomes <img src="cid:1A2B"> when
                    // GetFormNumber returns 1A2B.
                    string replacement = " src=\"cid:" + imgid + "\"";
                    content = content.Replace(imgmsgvalue, replacement);
                    LinkedResource imageResource = new LinkedResource(Base64ToImageStream(imgmsgbase64), new Aspose.Email.Mime.ContentType(imgmsgtype));
                    imageResource.ContentId = imgid;

                    linkedResources.Add(imageResource);
                }
            }
            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(content, null, "text/html");
            foreach (LinkedResource resource in linkedResources)
            {
                htmlView.LinkedResources.Add(resource);
            }
            return htmlView;
        }
        /// <summary>
        /// Builds a MapiMessage from one view entry. A MIME header file with addresses, subject,
        /// date and Received lines is written to a temp .eml first. Attachments are extracted next
        /// to it. The result then becomes a contact, task, appointment or note, picked by the words
        /// in FolderName. A row without a document, or one no message could be made of, gives null.
        /// </summary>
        public MapiMessage CreateMapiMessage(NotesViewEntry viewEntry)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath();
            }
            MapiMessage message_ = null;
            // The .eml carries only headers. Bodies, attachments and the kind-specific content are
            // added after it is loaded back.
            string eml_path = PathCombine(tempPath,GetFormNumber() + ".eml");
            NSFMessageBody msgBody = null;
            MailMessage mailMessage = null;
            object receievedMeta = null;
            List<NSFEmailAddress> emlfrom = null;
            List<NSFEmailAddress> emlto = null;
            List<NSFEmailAddress> emailcc = null;
            List<NSFEmailAddress> emlbcc = null;
            List<AttachmentList> attachmentList = new List<AttachmentList>();
            {
                if (viewEntry != null)
                {
                    NotesDocument doc = viewEntry.Document;
                    if (doc != null)
                    {
                        emlfrom = GetNSFEMails(doc.GetItemValue("from"));
                        emlto = GetNSFEMails(doc.GetItemValue("Sendto"));
                        emailcc = GetNSFEMails(doc.GetItemValue("CopyTo"));
                        emlbcc = GetNSFEMails(doc.GetItemValue("BlindCopyTo"));
                        string subject = ConvertToDisplayString(doc.GetItemValue("subject"));
                        // ConvertToDisplayString returns the text "null" for a null value, and
                        // that text is not empty. The fallbacks to $Created and PostedDate
                        // therefore run only for an empty item.
                        string emldate = ConvertToDisplayString(doc.GetItemValue("DeliveredDate"));
                        if (string.IsNullOrEmpty(emldate))
                        {
                            emldate = ConvertToDisplayString(doc.GetItemValue("$Created"));
                        }
                        if (string.IsNullOrEmpty(emldate))
                        {
                            emldate = ConvertToDisplayString(doc.GetItemValue("PostedDate"));
                        }
                        // Like every other test below, this one lower-cases the name first.
                        // FolderName must be set before this call.
                        if (FolderName.ToLower().Contains("contact"))
                        {
                            // For contacts the sender is replaced by ShortName, then FirstName,
                            // then LastName, whichever first yields any entries. A plain name
                            // fails MailAddress parsing, so it is stored as both name and address.
                            emlfrom = GetNSFEMails(doc.GetItemValue("ShortName"));
                            if (emlfrom.Count == 0)
                            {
                                emlfrom = GetNSFEMails(doc.GetItemValue("FirstName"));
                            }
                            if (emlfrom.Count == 0)
                            {
                                emlfrom = GetNSFEMails(doc.GetItemValue("LastName"));
                            }
                            // The subject falls back through company, mail address, middle
                            // initial, office phone, department, business address, internet
                            // address, first name and last name, stopping at the first non-empty
                            // text.
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("CompanyName"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("MailAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("MiddleInitial"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("OfficePhoneNumber"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("Department"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("BusinessAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("InternetAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("FirstName"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("LastName"));
                            }
                        }
                        try
                        {
                            // The value is passed on as it is. createeml expects an object array
                            // of header texts and writes one Received header per element.
                            receievedMeta = doc.GetReceivedItemText();
                        }
                        catch { }
                        createeml(eml_path, emlfrom, emlto, emlbcc, emailcc, emldate, subject, receievedMeta);
                    }
                    // A category or total row has no document, and no message is made of it.
                    if (doc == null)
                    {
                        return null;
                    }
                    // Each $FILE item names an attached file. It is extracted into tempPath under
                    // that name before the body is read, and its path is kept for attaching later.
                    // The entry is listed before extraction, so if the extraction fails, the
                    // File.Exists test further down skips it.
                    if (doc.HasEmbedded)
                    {
                        foreach (NotesItem embeditem in doc.Items as object[])
                        {
                            if (embeditem.Name.Equals("$FILE"))
                            {
                                try
                                {
                                    // A $FILE value that is not an object array, or an empty one,
                                    // throws here, and the catch skips that item.
                                    Object[] array = (Object[])embeditem.Values;
                                    string cachingFile = "";
                                    // The first value is used both as the file name on disk and as
                                    // the name passed to GetAttachment.
                                    if (array[0] != null)
                                    {
                                        cachingFile = array[0].ToString();
                                    }
                                    else
                                    {
                                        cachingFile = "";
                                    }
                                    if (!string.IsNullOrEmpty(cachingFile))
                                    {
                                        // Example: the name "..\x.txt" gives tempPath\..\x.txt,
                                        // which GetFullPath resolves to the parent of tempPath.
                                        // IsInsideFolder is then false, and the file is skipped
                                        // without being extracted.
                                        string attachmentPath = PathCombine(tempPath,cachingFile);
                                        if (!IsInsideFolder(tempPath, attachmentPath))
                                        {
                                            continue;
                                        }
                                        AttachmentList attachlist = new AttachmentList();
                                        attachlist.fileName = cachingFile;
                                        attachlist.filepath = attachmentPath;
                                        attachmentList.Add(attachlist);
                                        doc.GetAttachment(cachingFile).ExtractFile(attachmentPath);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    // The body is read for every kind, but only the note and calendar branches
                    // below use it.
                    msgBody = GetMessageBody(viewEntry);
                    // Each item of the document becomes a name/value pair through
                    // ConvertToDisplayString. Contacts, tasks and appointments read their fields
                    // from this list, and the item listings below are built from it.
                    List<NItems> documentItems = new List<NItems>();
                    foreach (object itemObject in doc.Items as object[])
                    {
                        NotesItem item = itemObject as NotesItem;
                        if (item != null)
                        {
                            NItems _notesitem = new NItems();
                            _notesitem.Name = item.Name;
                            _notesitem.Value = ConvertToDisplayString(doc.GetItemValue(item.Name));
                            documentItems.Add(_notesitem);
                        }
                    }
                    // If no header file exists, createeml failed. message_ then stays null and the
                    // method returns null.
                    if (System.IO.File.Exists(eml_path))
                    {
                        // The header file is deleted as soon as it is loaded, and from here on
                        // only mailMessage is used.
                        mailMessage = MailMessage.Load(eml_path);
                        File.Delete(eml_path);
                        if (mailMessage != null)
                        {
                            // The tests run in this order and the first hit wins. For example, a
                            // folder named "Calendar Tasks" is treated as tasks, not as calendar.
                            if (FolderName.ToLower().Contains("contact"))
                            {
                                // Example: an item named FirstName with value Ann adds
                                // "<b>FirstName:</b>Ann<br>". Items with empty values are left
                                // out.
                                string bodyText_ = "";
                                foreach (NItems item in documentItems)
                                {
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        bodyText_ = bodyText_ + "<b>" + item.Name + ":</b>" + item.Value + "<br>";
                                    }
                                }
                                if (importtoGmail)
                                {
                                    mailMessage.IsBodyHtml = true;
                                    AlternateView ht_ = ContentToAlternateView(bodyText_);
                                    mailMessage.AlternateViews.Add(ht_);
                                }
                                else
                                {
                                    mailMessage.HtmlBody = bodyText_;
                                }
                                // The contact is built from the item list rather than from
                                // mailMessage. A null from CreateMapiContact leaves message_ null,
                                // and null is returned.
                                message_ = CreateMapiContact(documentItems, doc);
                                if (message_ != null)
                                {
                                    // The loop leaves the last entry of emlfrom as the sender, and
                                    // an empty list leaves the sender unset.
                                    foreach (NSFEmailAddress nsfemail in emlfrom)
                                    {
                                        message_.SenderName = nsfemail.Name;
                                        message_.SenderEmailAddress = nsfemail.Address;
                                    }
                                    message_.MessageClass = "IPM.Contact";
                                }

                            }
                            else if (FolderName.ToLower().Contains("tasks") || FolderName.ToLower().Contains("alarms"))
                            {

                                string bodyText_ = "";
                                foreach (NItems item in documentItems)
                                {
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        bodyText_ = bodyText_ + "<b>" + item.Name + ":</b>" + item.Value + "<br>";
                                    }
                                }
                                foreach (NItems item in documentItems)
                                {
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        bodyText_ = bodyText_ + "<b>" + item.Name + ":</b>" + item.Value + "<br>";
                                    }
                                }
                                if (importtoGmail)
                                {
                                    mailMessage.IsBodyHtml = true;
                                    AlternateView ht_ = ContentToAlternateView(bodyText_);
                                    mailMessage.AlternateViews.Add(ht_);
                                }
                                else
                                {
                                    mailMessage.HtmlBody = bodyText_;
                                }
                                // Tasks go through CreateMapiTask, whose save or load failures are
                                // not caught and propagate out of this method.
                                message_ = CreateMapiTask(documentItems, doc);
                                if (message_ != null)
                                {
                                    foreach (NSFEmailAddress nsfemail in emlfrom)
                                    {
                                        message_.SenderName = nsfemail.Name;
                                        message_.SenderEmailAddress = nsfemail.Address;
                                    }
                                    message_.MessageClass = "IPM.Task";
                                }
                            }
                            else if (FolderName.ToLower().Contains("calendar"))
                            {
                                string bodyText_ = "";
                                foreach (NItems item in documentItems)
                                {
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        bodyText_ = bodyText_ + "<b>" + item.Name + ":</b>" + item.Value + "<br>";
                                    }
                                }
                                if (importtoGmail)
                                {
                                    mailMessage.IsBodyHtml = true;
                                    AlternateView ht_ = ContentToAlternateView(bodyText_);
                                    mailMessage.AlternateViews.Add(ht_);
                                }
                                else
                                {
                                    mailMessage.Body = bodyText_;
                                }
                                // The ICS text comes from a separate DXL export of the same
                                // document, independent of any export GetMessageBody may have
                                // made.
                                string ics_content = GetICSContent(viewEntry);
                                // The appointment's HTML body is msgBody.HTMLBody, the same body a
                                // note would receive.
                                message_ = CreateMapiAppointment(documentItems, doc, msgBody.HTMLBody, ics_content);
                                if (message_ != null)
                                {
                                    foreach (NSFEmailAddress nsfemail in emlfrom)
                                    {
                                        message_.SenderName = nsfemail.Name;
                                        message_.SenderEmailAddress = nsfemail.Address;
                                    }
                                    message_.MessageClass = "IPM.Appointment";
                                }
                            }
                            else if (FolderName.ToLower().Contains("meetings by category"))
                            {
                                string bodyText_ = "";
                                foreach (NItems item in documentItems)
                                {
                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        bodyText_ = bodyText_ + "<b>" + item.Name + ":</b>" + item.Value + "<br>";
                                    }
                                }
                                if (importtoGmail)
                                {
                                    mailMessage.IsBodyHtml = true;
                                    AlternateView ht_ = ContentToAlternateView(bodyText_);
                                    mailMessage.AlternateViews.Add(ht_);
                                }
                                else
                                {
                                    mailMessage.HtmlBody = bodyText_;
                                }
                                // This branch converts the loaded header message, with the item
                                // listing as its body, and sets no MessageClass here.
                                message_ = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
                            }
                            else
                            {
                                // A note prefers the HTML body. The text body, passed through
                                // RemoveHexCode, is used only when the HTML is empty. When both
                                // are empty, Body is set only if TextBody is not null.
                                if (!string.IsNullOrEmpty(msgBody.HTMLBody))
                                {
                                    if (msgBody.HTMLBody != null)
                                    {
                                        if (importtoGmail)
                                        {
                                            mailMessage.IsBodyHtml = true;
                                            AlternateView ht = ContentToAlternateView(msgBody.HTMLBody);
                                            mailMessage.AlternateViews.Add(ht);
                                        }
                                        else
                                        {
                                            mailMessage.HtmlBody = msgBody.HTMLBody;
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(msgBody.TextBody))
                                {
                                    if (msgBody.TextBody != null)
                                    {
                                        mailMessage.Body = RemoveHexCode(msgBody.TextBody);
                                    }
                                }
                                else
                                {
                                    if (msgBody.TextBody != null)
                                    {
                                        mailMessage.Body = RemoveHexCode(msgBody.TextBody);
                                    }
                                }
                                // FromMailMessage turns the loaded headers, the body and any
                                // alternate views into the MAPI message.
                                message_ = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
                                message_.MessageClass = "IPM.Note";
                            }
                            // Attachments are added to whichever message was built, whether
                            // contact, task, appointment or note. Each file is read into memory
                            // and deleted before it is attached, and a file that is missing is
                            // skipped.
                            if (attachmentList != null)
                            {
                                if (attachmentList.Count > 0)
                                {
                                    foreach (AttachmentList att in attachmentList)
                                    {
                                        try
                                        {
                                            if (System.IO.File.Exists(att.filepath))
                                            {
                                                Byte[] data = System.IO.File.ReadAllBytes(att.filepath);
                                                File.Delete(att.filepath);
                                                message_.Attachments.Add(att.fileName, data);
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Both times come from the Date header that createeml wrote. That header is
                    // left unset when the date string fails to parse. With no header file, or a
                    // contact that could not be saved, there is no message and null is returned.
                    if (message_ != null)
                    {
                        message_.DeliveryTime = mailMessage.Date;
                        message_.ClientSubmitTime = mailMessage.Date;
                    }
                }
            }
            return message_;
        }
        /// <summary>
        /// Header-only variant. It fills msg with the message class, an attachment flag and
        /// recipient display strings, and returns a MapiMessage built from the header .eml alone,
        /// with no body and no attachments. Its class values differ from the first overload: tasks
        /// and alarms give IPF.Task, and calendar or meetings by category give IPF.Appointment.
        /// Failures are swallowed, and when no header file was made, the empty MapiMessage created
        /// at the start is returned.
        /// </summary>
        public MapiMessage CreateMapiMessage(NotesViewEntry viewEntry, clsMessageHeader msg)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath();
            }
            MapiMessage message_ = new MapiMessage();
            string eml_path = PathCombine(tempPath,GetFormNumber() + ".eml");
            MailMessage mailMessage = null;
            object receievedMeta = null;
            List<AttachmentList> attachmentList = new List<AttachmentList>();
            {
                if (viewEntry != null)
                {
                    try
                    {
                        NotesDocument doc = viewEntry.Document;
                        if (doc != null)
                        {
                            // szTYPE starts as IPM.Note and is overwritten by the folder tests
                            // below. The returned message is classed IPM.Note in every case,
                            // whatever szTYPE says.
                            msg.viewEntry = viewEntry;
                            msg.szTYPE = "IPM.Note";
                            List<NSFEmailAddress> emlfrom = GetNSFEMails(doc.GetItemValue("from"));
                            List<NSFEmailAddress> emlto = GetNSFEMails(doc.GetItemValue("Sendto"));
                            List<NSFEmailAddress> emlcc = GetNSFEMails(doc.GetItemValue("CopyTo"));
                            List<NSFEmailAddress> emlbcc = GetNSFEMails(doc.GetItemValue("BlindCopyTo"));
                            string subject = ConvertToDisplayString(doc.GetItemValue("subject"));
                            string emldate = ConvertToDisplayString(doc.GetItemValue("DeliveredDate"));
                            if (string.IsNullOrEmpty(emldate))
                            {
                                emldate = ConvertToDisplayString(doc.GetItemValue("$Created"));
                            }
                            if (string.IsNullOrEmpty(emldate))
                            {
                                emldate = ConvertToDisplayString(doc.GetItemValue("PostedDate"));
                            }
                            // The tests run in order, so a folder name containing both "contact"
                            // and "calendar" counts as a contact, and "tasks" is checked before
                            // "calendar".
                            if (FolderName.ToLower().Contains("contact"))
                            {
                                msg.szTYPE = "IPM.Contact";
                                emlfrom = GetNSFEMails(doc.GetItemValue("ShortName"));
                                if (emlfrom.Count == 0)
                                {
                                    emlfrom = GetNSFEMails(doc.GetItemValue("FirstName"));
                                }
                                if (emlfrom.Count == 0)
                                {
                                    emlfrom = GetNSFEMails(doc.GetItemValue("LastName"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("CompanyName"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("MailAddress"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("MiddleInitial"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("OfficePhoneNumber"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("Department"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("BusinessAddress"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("InternetAddress"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("FirstName"));
                                }
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = ConvertToDisplayString(doc.GetItemValue("LastName"));
                                }
                            }
                            else if (FolderName.ToLower().Contains("tasks"))
                            {
                                msg.szTYPE = "IPF.Task";
                            }
                            else if (FolderName.ToLower().Contains("calendar"))
                            {
                                msg.szTYPE = "IPF.Appointment";
                            }
                            else if (FolderName.ToLower().Contains("meetings by category"))
                            {
                                msg.szTYPE = "IPF.Appointment";
                            }
                            else if (FolderName.ToLower().Contains("alarms"))
                            {
                                msg.szTYPE = "IPF.Task";
                            }
                            else
                            {
                                msg.szTYPE = "IPM.Note";
                            }

                            try
                            {
                                receievedMeta = doc.GetReceivedItemText();
                            }
                            catch { }
                            createeml(eml_path, emlfrom, emlto, emlbcc, emlcc, emldate, subject, receievedMeta);
                            if (msg != null)
                            {
                                // The flag is the text "True" or "False" taken from HasEmbedded.
                                // This overload reads no attachment.
                                msg.szATTSTAT = "False";
                                if (doc.HasEmbedded)
                                {
                                    msg.szATTSTAT = "True";
                                }
                                try
                                {
                                    foreach (NSFEmailAddress nsf in emlto)
                                    {
                                        msg.szTO = msg.szTO + nsf.DisplayString + ";";
                                    }
                                    if (msg.szTO != null && msg.szTO.Length > 0)
                                    {
                                        msg.szTO = msg.szTO.Substring(0, msg.szTO.Length - 1);
                                    }
                                    foreach (NSFEmailAddress nsf in emlcc)
                                    {
                                        msg.szCC = msg.szCC + nsf.DisplayString + ";";
                                    }
                                    if (msg.szCC != null && msg.szCC.Length > 0)
                                    {
                                        msg.szCC = msg.szCC.Substring(0, msg.szCC.Length - 1);
                                    }
                                    foreach (NSFEmailAddress nsf in emlbcc)
                                    {
                                        msg.szBCC = msg.szBCC + nsf.DisplayString + ";";
                                    }
                                    if (msg.szBCC != null && msg.szBCC.Length > 0)
                                    {
                                        msg.szBCC = msg.szBCC.Substring(0, msg.szBCC.Length - 1);
                                    }

                                }
                                catch { }
                            }
                        }
                        // The header file exists only if createeml succeeded. Otherwise the empty
                        // MapiMessage from the start is returned.
                        if (System.IO.File.Exists(eml_path))
                        {
                            mailMessage = MailMessage.Load(eml_path);
                            File.Delete(eml_path);
                            if (mailMessage != null)
                            {
                                message_ = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
                                message_.MessageClass = "IPM.Note";
                                // As in the first overload, both the delivery time and the submit
                                // time take the Date of the loaded header message.
                                message_.DeliveryTime = mailMessage.Date;
                                message_.ClientSubmitTime = mailMessage.Date;
                            }
                        }
                    }
                    catch { }
                }
            }

            return message_;
        }
    }
}
