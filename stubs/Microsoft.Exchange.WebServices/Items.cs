// Replacement for the EWS Managed API (see ExchangeService.cs): the items the program creates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        HTML,
        Text
    }

    public enum SendInvitationsMode
    {
        SendToNone
    }

    public enum MapiPropertyType
    {
        Integer,
        SystemTime,
        String
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        BusinessPhone,
        BusinessPhone2,
        HomePhone,
        MobilePhone,
        CarPhone,
        Pager,
        TtyTddPhone,
        BusinessFax,
        HomeFax
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    /// <summary>
    /// An item's content as MIME (a message) or iCalendar (an appointment).
    /// </summary>
    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; }
        public byte[] Content { get; }
    }

    /// <summary>
    /// An item body: HTML or text.
    /// </summary>
    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; }
        public string Text { get; }
    }

    /// <summary>
    /// A MAPI property set by tag.
    /// </summary>
    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
            Type = type;
        }

        public int Tag { get; }
        public MapiPropertyType Type { get; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    /// <summary>
    /// A contact's e-mail addresses, phone numbers or postal addresses, by key.
    /// </summary>
    public class ItemDictionary<TKey, TValue>
    {
        internal SortedDictionary<TKey, TValue> Entries { get; } = new SortedDictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get { return Entries[key]; }
            set { Entries[key] = value; }
        }
    }

    public class EmailAddressDictionary : ItemDictionary<EmailAddressKey, string>
    {
    }

    public class PhoneNumberDictionary : ItemDictionary<PhoneNumberKey, string>
    {
    }

    public class PhysicalAddressDictionary : ItemDictionary<PhysicalAddressKey, PhysicalAddressEntry>
    {
    }

    /// <summary>
    /// An appointment's attendees.
    /// </summary>
    public class AttendeeCollection : List<KeyValuePair<string, string>>
    {
        public void Add(string smtpAddress)
        {
            Add(smtpAddress, smtpAddress);
        }

        public void Add(string name, string smtpAddress)
        {
            Add(new KeyValuePair<string, string>(name, smtpAddress));
        }
    }

    /// <summary>
    /// An item of a mailbox; its fields are written in the order the EWS schema gives them.
    /// </summary>
    public abstract class Item
    {
        readonly ExchangeService service;
        readonly List<KeyValuePair<ExtendedPropertyDefinition, object>> extended = new List<KeyValuePair<ExtendedPropertyDefinition, object>>();

        protected Item(ExchangeService service)
        {
            this.service = service;
        }

        public MimeContent MimeContent { get; set; }
        public string ItemClass { get; set; }
        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public string Id { get; private set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            extended.Add(new KeyValuePair<ExtendedPropertyDefinition, object>(definition, value));
        }

        internal abstract string ElementName { get; }

        /// <summary>
        /// The kind's own fields, after the common ones.
        /// </summary>
        internal virtual void WriteFields(StringBuilder xml)
        {
        }

        internal static void Field(StringBuilder xml, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                xml.Append("<t:").Append(name).Append('>').Append(SecurityElement.Escape(value)).Append("</t:").Append(name).Append('>');
            }
        }

        internal static void Field(StringBuilder xml, string name, DateTime? value)
        {
            if (value.HasValue && value.Value != DateTime.MinValue)
            {
                DateTime date = value.Value.Kind == DateTimeKind.Utc ? value.Value : DateTime.SpecifyKind(value.Value, DateTimeKind.Local).ToUniversalTime();
                Field(xml, name, date.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
            }
        }

        protected void Create(FolderId folder, string attributes)
        {
            var xml = new StringBuilder("<t:" + ElementName + ">");
            if (MimeContent != null)
            {
                xml.Append("<t:MimeContent CharacterSet=\"" + MimeContent.CharacterSet + "\">").Append(Convert.ToBase64String(MimeContent.Content)).Append("</t:MimeContent>");
            }
            Field(xml, "ItemClass", ItemClass);
            Field(xml, "Subject", Subject);
            if (Body != null)
            {
                xml.Append("<t:Body BodyType=\"" + Body.BodyType + "\">").Append(SecurityElement.Escape(Body.Text ?? "")).Append("</t:Body>");
            }
            foreach (var property in extended)
            {
                string value = property.Value is DateTime date ? date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture) : Convert.ToString(property.Value, CultureInfo.InvariantCulture);
                xml.Append("<t:ExtendedProperty><t:ExtendedFieldURI PropertyTag=\"0x" + property.Key.Tag.ToString("X4") + "\" PropertyType=\"" + property.Key.Type
                    + "\"/><t:Value>" + SecurityElement.Escape(value) + "</t:Value></t:ExtendedProperty>");
            }
            WriteFields(xml);
            xml.Append("</t:" + ElementName + ">");
            var response = service.Call("CreateItem", "<m:CreateItem " + attributes + "><m:SavedItemFolderId>" + folder.ToXml() + "</m:SavedItemFolderId><m:Items>"
                + xml + "</m:Items></m:CreateItem>");
            Id = ((XmlElement)response.GetElementsByTagName("ItemId", ExchangeService.Types).Item(0))?.GetAttribute("Id");
        }

        /// <summary>
        /// Saves the item into the folder.
        /// </summary>
        public void Save(FolderId folder)
        {
            Create(folder, "MessageDisposition=\"SaveOnly\"");
        }
    }

    /// <summary>
    /// A message.
    /// </summary>
    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service)
        {
        }

        internal override string ElementName
        {
            get { return "Message"; }
        }
    }

    /// <summary>
    /// An appointment.
    /// </summary>
    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public AttendeeCollection RequiredAttendees { get; } = new AttendeeCollection();
        public AttendeeCollection OptionalAttendees { get; } = new AttendeeCollection();

        internal override string ElementName
        {
            get { return "CalendarItem"; }
        }

        internal override void WriteFields(StringBuilder xml)
        {
            if (MimeContent != null)
            {
                return;
            }
            Field(xml, "Start", Start);
            Field(xml, "End", End < Start ? Start : End);
            Field(xml, "Location", Location);
            Attendees(xml, "RequiredAttendees", RequiredAttendees);
            Attendees(xml, "OptionalAttendees", OptionalAttendees);
        }

        static void Attendees(StringBuilder xml, string name, AttendeeCollection attendees)
        {
            if (attendees.Count > 0)
            {
                xml.Append("<t:" + name + ">");
                foreach (var attendee in attendees)
                {
                    xml.Append("<t:Attendee><t:Mailbox>");
                    Field(xml, "Name", attendee.Key);
                    Field(xml, "EmailAddress", attendee.Value);
                    xml.Append("</t:Mailbox></t:Attendee>");
                }
                xml.Append("</t:" + name + ">");
            }
        }

        /// <summary>
        /// Saves the appointment into the folder without sending invitations.
        /// </summary>
        public void Save(FolderId folder, SendInvitationsMode mode)
        {
            Create(folder, "SendMeetingInvitations=\"SendToNone\"");
        }
    }

    /// <summary>
    /// A contact.
    /// </summary>
    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string Initials { get; set; }
        public string MiddleName { get; set; }
        public string NickName { get; set; }
        public string CompanyName { get; set; }
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();
        public DateTime? Birthday { get; set; }
        public string BusinessHomePage { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string SpouseName { get; set; }
        public string Surname { get; set; }
        public DateTime? WeddingAnniversary { get; set; }

        internal override string ElementName
        {
            get { return "Contact"; }
        }

        internal override void WriteFields(StringBuilder xml)
        {
            Field(xml, "DisplayName", DisplayName);
            Field(xml, "GivenName", GivenName);
            Field(xml, "Initials", Initials);
            Field(xml, "MiddleName", MiddleName);
            Field(xml, "Nickname", NickName);
            Field(xml, "CompanyName", CompanyName);
            Entries(xml, "EmailAddresses", EmailAddresses.Entries.Where(e => !string.IsNullOrEmpty(e.Value)).Select(e => "<t:Entry Key=\"" + e.Key + "\">" + SecurityElement.Escape(e.Value) + "</t:Entry>"));
            Entries(xml, "PhysicalAddresses", PhysicalAddresses.Entries.Where(e => e.Value != null).Select(e =>
            {
                var entry = new StringBuilder("<t:Entry Key=\"" + e.Key + "\">");
                Field(entry, "Street", e.Value.Street);
                Field(entry, "City", e.Value.City);
                Field(entry, "State", e.Value.State);
                Field(entry, "CountryOrRegion", e.Value.CountryOrRegion);
                Field(entry, "PostalCode", e.Value.PostalCode);
                return entry.Append("</t:Entry>").ToString();
            }));
            Entries(xml, "PhoneNumbers", PhoneNumbers.Entries.Where(e => !string.IsNullOrEmpty(e.Value)).Select(e => "<t:Entry Key=\"" + e.Key + "\">" + SecurityElement.Escape(e.Value) + "</t:Entry>"));
            Field(xml, "Birthday", Birthday);
            Field(xml, "BusinessHomePage", BusinessHomePage);
            Field(xml, "Department", Department);
            Field(xml, "JobTitle", JobTitle);
            Field(xml, "SpouseName", SpouseName);
            Field(xml, "Surname", Surname);
            Field(xml, "WeddingAnniversary", WeddingAnniversary);
        }

        static void Entries(StringBuilder xml, string name, IEnumerable<string> entries)
        {
            var list = entries.ToList();
            if (list.Count > 0)
            {
                xml.Append("<t:" + name + ">").Append(string.Concat(list)).Append("</t:" + name + ">");
            }
        }
    }

    /// <summary>
    /// A task.
    /// </summary>
    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? DueDate { get; set; }
        public DateTime? StartDate { get; set; }

        internal override string ElementName
        {
            get { return "Task"; }
        }

        internal override void WriteFields(StringBuilder xml)
        {
            Field(xml, "DueDate", DueDate);
            Field(xml, "StartDate", StartDate);
        }
    }
}
