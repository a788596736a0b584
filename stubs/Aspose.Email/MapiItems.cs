// Replacement for Aspose.Email (see MailMessage.cs): contacts, appointments, tasks and notes; vCard and iCalendar text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Msg,
        Ics
    }
}

namespace Aspose.Email.Mapi
{
    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string DepartmentName { get; set; }
        public string Profession { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string SpouseName { get; set; }
        public string[] Children { get; set; }
        public string PersonalHomePage { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    /// <summary>
    /// A contact.
    /// </summary>
    public class MapiContact : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactEventPropertySet Events { get; set; } = new MapiContactEventPropertySet();

        /// <summary>
        /// The name to show: the display name, else given name and surname, else the subject.
        /// </summary>
        internal string FullName
        {
            get
            {
                string name = string.Join(" ", new[] { NameInfo.GivenName, NameInfo.MiddleName, NameInfo.Surname }.Where(n => !string.IsNullOrEmpty(n)));
                return !string.IsNullOrEmpty(NameInfo.DisplayName) ? NameInfo.DisplayName : name.Length > 0 ? name : Subject ?? "";
            }
        }

        /// <summary>
        /// Writes the contact as an Outlook .msg file or a vCard.
        /// </summary>
        public void Save(string path, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.Msg)
            {
                MsgFile.Write(new MapiMessage { MessageClass = "IPM.Contact", Subject = FullName, Body = Body }, this, path);
                return;
            }
            var card = new StringBuilder();
            Action<string, string> line = (name, value) =>
            {
                if (!string.IsNullOrEmpty(value))
                {
                    card.Append(name).Append(':').Append(value).Append("\r\n");
                }
            };
            line("BEGIN", "VCARD");
            line("VERSION", "3.0");
            card.Append("N:").Append(string.Join(";", new[] { NameInfo.Surname, NameInfo.GivenName, NameInfo.MiddleName, "", "" }.Select(Escape))).Append("\r\n");
            card.Append("FN:").Append(Escape(FullName)).Append("\r\n");
            line("NICKNAME", Escape(NameInfo.Nickname));
            if (!string.IsNullOrEmpty(ProfessionalInfo.CompanyName) || !string.IsNullOrEmpty(ProfessionalInfo.DepartmentName))
            {
                line("ORG", Escape(ProfessionalInfo.CompanyName) + ";" + Escape(ProfessionalInfo.DepartmentName));
            }
            line("TITLE", Escape(ProfessionalInfo.Title));
            line("ROLE", Escape(ProfessionalInfo.Profession));
            line("TEL;TYPE=WORK,VOICE", Telephones.BusinessTelephoneNumber);
            line("TEL;TYPE=WORK,VOICE", Telephones.Business2TelephoneNumber);
            line("TEL;TYPE=HOME,VOICE", Telephones.HomeTelephoneNumber);
            line("TEL;TYPE=CELL", Telephones.MobileTelephoneNumber);
            line("TEL;TYPE=CAR", Telephones.CarTelephoneNumber);
            line("TEL;TYPE=PAGER", Telephones.PagerTelephoneNumber);
            line("TEL;TYPE=TEXTPHONE", Telephones.TtyTddPhoneNumber);
            line("TEL;TYPE=WORK,FAX", ElectronicAddresses.BusinessFax.FaxNumber);
            line("TEL;TYPE=HOME,FAX", ElectronicAddresses.HomeFax.FaxNumber);
            line("EMAIL;TYPE=INTERNET,PREF", ElectronicAddresses.Email1.EmailAddress);
            line("EMAIL;TYPE=INTERNET", ElectronicAddresses.Email2.EmailAddress);
            line("EMAIL;TYPE=INTERNET", ElectronicAddresses.Email3.EmailAddress);
            Address(line, "HOME", PhysicalAddresses.HomeAddress);
            Address(line, "WORK", PhysicalAddresses.WorkAddress);
            Address(line, "OTHER", PhysicalAddresses.OtherAddress);
            line("URL", PersonalInfo.PersonalHomePage);
            line("BDAY", Events.Birthday == DateTime.MinValue ? null : Events.Birthday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            line("ANNIVERSARY", Events.WeddingAnniversary == DateTime.MinValue ? null : Events.WeddingAnniversary.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            line("X-SPOUSE", Escape(PersonalInfo.SpouseName));
            line("NOTE", Escape(Body));
            line("END", "VCARD");
            File.WriteAllText(path, card.ToString(), new UTF8Encoding(false));
        }

        static void Address(Action<string, string> line, string type, MapiContactPhysicalAddress address)
        {
            var parts = new[] { "", "", address.Street, address.City, address.StateOrProvince, address.PostalCode, address.Country };
            if (parts.Any(p => !string.IsNullOrEmpty(p)))
            {
                line("ADR;TYPE=" + type, string.Join(";", parts.Select(Escape)));
            }
            if (!string.IsNullOrEmpty(address.Address))
            {
                line("LABEL;TYPE=" + type, Escape(address.Address));
            }
        }

        internal static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }

    /// <summary>
    /// The attendees of an appointment.
    /// </summary>
    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
    }

    /// <summary>
    /// An appointment.
    /// </summary>
    public class MapiCalendar : IMapiMessageItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; private set; }
        public MapiCalendarAttendees Attendees { get; set; } = new MapiCalendarAttendees();

        /// <summary>
        /// The organizer, taken from the message's sender.
        /// </summary>
        internal InternetAddress Organizer { get; set; }

        public void SetBodyContent(string content, BodyContentType type)
        {
            if (type == BodyContentType.Html)
            {
                BodyHtml = content;
            }
            else
            {
                Body = content;
            }
        }

        /// <summary>
        /// Writes the appointment as an Outlook .msg file or an iCalendar file.
        /// </summary>
        public void Save(string path, Calendar.AppointmentSaveFormat format)
        {
            if (format == Calendar.AppointmentSaveFormat.Msg)
            {
                var message = new MapiMessage { MessageClass = "IPM.Appointment", Subject = Subject, Body = Body };
                if (BodyHtml != null)
                {
                    message.SetBodyContent(BodyHtml, BodyContentType.Html);
                }
                message.Recipients.AddRange(Attendees.AppointmentRecipients);
                MsgFile.Write(message, this, path);
                return;
            }
            File.WriteAllText(path, ToIcs(), new UTF8Encoding(false));
        }

        /// <summary>
        /// A VCALENDAR with one VEVENT: times in UTC, summary, location, description, organizer and attendees
        /// (To required, Cc optional).
        /// </summary>
        internal string ToIcs()
        {
            var ics = new StringBuilder();
            Action<string> line = text =>
            {
                // lines are folded at 75 octets
                while (Encoding.UTF8.GetByteCount(text) > 75)
                {
                    int cut = 74;
                    while (Encoding.UTF8.GetByteCount(text.Substring(0, cut)) > 74)
                    {
                        cut--;
                    }
                    ics.Append(text.Substring(0, cut)).Append("\r\n");
                    text = " " + text.Substring(cut);
                }
                ics.Append(text).Append("\r\n");
            };
            Func<DateTime, string> utc = date => (date.Kind == DateTimeKind.Utc ? date : DateTime.SpecifyKind(date, DateTimeKind.Local).ToUniversalTime()).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            line("BEGIN:VCALENDAR");
            line("VERSION:2.0");
            line("PRODID:-//DorreRen//Aspose.Email replacement//EN");
            line("METHOD:PUBLISH");
            line("BEGIN:VEVENT");
            line("UID:" + Guid.NewGuid().ToString("N"));
            line("DTSTAMP:" + utc(DateTime.UtcNow));
            line("DTSTART:" + utc(StartDate));
            line("DTEND:" + utc(EndDate < StartDate ? StartDate : EndDate));
            line("SUMMARY:" + MapiContact.Escape(Subject));
            if (!string.IsNullOrEmpty(Location))
            {
                line("LOCATION:" + MapiContact.Escape(Location));
            }
            if (!string.IsNullOrEmpty(Body))
            {
                line("DESCRIPTION:" + MapiContact.Escape(Body));
            }
            if (!string.IsNullOrEmpty(BodyHtml))
            {
                line("X-ALT-DESC;FMTTYPE=text/html:" + MapiContact.Escape(BodyHtml));
            }
            if (Organizer != null)
            {
                line("ORGANIZER" + Person(Organizer.Name, (Organizer as MailboxAddress)?.Address));
            }
            foreach (var attendee in Attendees.AppointmentRecipients)
            {
                string role = attendee.RecipientType == MapiRecipientType.MAPI_CC ? "OPT-PARTICIPANT" : "REQ-PARTICIPANT";
                line("ATTENDEE;ROLE=" + role + Person(attendee.DisplayName, attendee.EmailAddress));
            }
            line("END:VEVENT");
            line("END:VCALENDAR");
            return ics.ToString();
        }

        /// <summary>
        /// ";CN=name:mailto:address"; a name with no e-mail address gets the value invalid:nomail.
        /// </summary>
        static string Person(string name, string address)
        {
            bool mail = !string.IsNullOrEmpty(address) && address.Contains("@");
            name = string.IsNullOrEmpty(name) ? address : name;
            return (string.IsNullOrEmpty(name) ? "" : ";CN=\"" + name.Replace("\"", "'") + "\"") + (mail ? ":mailto:" + address : ":invalid:nomail");
        }
    }

    /// <summary>
    /// A task.
    /// </summary>
    public class MapiTask : IMapiMessageItem
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiRecipientCollection Recipients { get; set; } = new MapiRecipientCollection();

        /// <summary>
        /// Writes the task as an Outlook .msg file.
        /// </summary>
        public void Save(string path, TaskSaveFormat format)
        {
            var message = new MapiMessage { MessageClass = "IPM.Task", Subject = Subject, Body = Body };
            message.Recipients.AddRange(Recipients);
            MsgFile.Write(message, this, path);
        }
    }

    /// <summary>
    /// A sticky note.
    /// </summary>
    public class MapiNote : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
