using System;
using System.IO;
using System.Linq;
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

namespace DorreRen
{
    /// <summary>
    /// Uploads items into one target mailbox over EWS: finds or creates folders under its message root, and saves
    /// messages, appointments, contacts, tasks and notes. A mailbox other than the signed-in user's is reached by
    /// impersonation. Each import returns a status text; on errors a text holding "error" and the server's message.
    /// </summary>
    public class O365_Lib
    {
        readonly AccessParameters access;
        readonly string mailbox;
        ExchangeService service;
        Folder calendar, contacts, tasks, notes;

        /// <summary>
        /// The uploader for mailbox (the signed-in user's own when empty).
        /// </summary>
        public O365_Lib(ExchangeService exservices, AccessParameters access, string mailbox)
        {
            this.access = access;
            this.mailbox = mailbox;
            this.exservices = exservices;
        }

        /// <summary>
        /// The EWS service; a new one (after a new sign-in) is used from the next call on.
        /// </summary>
        public ExchangeService exservices
        {
            get { return service; }
            set
            {
                service = value;
                calendar = contacts = tasks = notes = null;
            }
        }

        /// <summary>
        /// The folder that mail is imported into.
        /// </summary>
        public Folder EWS_CurrentFolder { get; set; }

        /// <summary>
        /// The mailbox's Calendar folder, or null when it can't be reached.
        /// </summary>
        public Folder EWS_CalendarCurrentFolder
        {
            get { return calendar ?? (calendar = WellKnown(WellKnownFolderName.Calendar)); }
        }

        /// <summary>
        /// The mailbox's Contacts folder, or null when it can't be reached.
        /// </summary>
        public Folder EWS_ContactCurrentFolder
        {
            get { return contacts ?? (contacts = WellKnown(WellKnownFolderName.Contacts)); }
        }

        /// <summary>
        /// The mailbox's Tasks folder, or null when it can't be reached.
        /// </summary>
        public Folder EWS_TaskCurrentFolder
        {
            get { return tasks ?? (tasks = WellKnown(WellKnownFolderName.Tasks)); }
        }

        /// <summary>
        /// The mailbox's Notes folder, or null when it can't be reached.
        /// </summary>
        public Folder EWS_NotesCurrentFolder
        {
            get { return notes ?? (notes = WellKnown(WellKnownFolderName.Notes)); }
        }

        bool OtherMailbox
        {
            get { return !string.IsNullOrEmpty(mailbox) && !string.Equals(mailbox, access?.currentmailbox, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Points the service at the target mailbox: impersonation for another user's, none for the user's own.
        /// </summary>
        ExchangeService Target()
        {
            service.ImpersonatedUserId = OtherMailbox ? new ImpersonatedUserId(ConnectingIdType.SmtpAddress, mailbox) : null;
            string anchor = OtherMailbox ? mailbox : access?.currentmailbox;
            if (!string.IsNullOrEmpty(anchor))
            {
                service.HttpHeaders["X-AnchorMailbox"] = anchor;
            }
            return service;
        }

        FolderId Id(WellKnownFolderName name)
        {
            return string.IsNullOrEmpty(mailbox) ? new FolderId(name) : new FolderId(name, new Mailbox(mailbox));
        }

        Folder WellKnown(WellKnownFolderName name)
        {
            try
            {
                return service == null ? null : Folder.Bind(Target(), Id(name));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds or creates each folder of the '\'-separated path under the message root and returns the last, or
        /// null when that fails.
        /// </summary>
        public Folder InitFolderPathID(string folderPath, string folderType)
        {
            try
            {
                Folder folder = Folder.Bind(Target(), Id(WellKnownFolderName.MsgFolderRoot));
                foreach (string name in folderPath.Split(new[] { '\\', Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Folder child = Target().FindFolders(folder.Id, new SearchFilter.IsEqualTo(FolderSchema.DisplayName, name), new FolderView(1)).FirstOrDefault();
                    if (child == null)
                    {
                        child = new Folder(service) { DisplayName = name };
                        child.Save(folder.Id);
                    }
                    folder = child;
                }
                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static string Error(Exception ex)
        {
            return "error -- " + (ex is AggregateException ? ex.InnerException : ex).Message;
        }

        /// <summary>
        /// Saves the message, as MIME, into the folder, marked read and not a draft.
        /// </summary>
        public string ImportMailItems(FolderId folderId, MapiMessage message)
        {
            try
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
                message.Save(path, SaveOptions.DefaultEml);
                byte[] content = File.ReadAllBytes(path);
                File.Delete(path);
                var item = new EmailMessage(Target()) { MimeContent = new MimeContent("UTF-8", content) };
                item.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E07, MapiPropertyType.Integer), 1);
                item.Save(folderId);
                return "success";
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }

        /// <summary>
        /// Saves an appointment from its iCalendar text; exactly "fail" when that can't be done.
        /// </summary>
        public string ImportAppointmentItems(FolderId folderId, string ics)
        {
            try
            {
                new Appointment(Target()) { MimeContent = new MimeContent("UTF-8", System.Text.Encoding.UTF8.GetBytes(ics)) }.Save(folderId, SendInvitationsMode.SendToNone);
                return "success";
            }
            catch (Exception)
            {
                return "fail";
            }
        }

        /// <summary>
        /// Saves an appointment from its fields: subject, body, location, times and attendees.
        /// </summary>
        public string ImportAppointmentItems(FolderId folderId, MapiCalendar calendarItem)
        {
            try
            {
                var item = new Appointment(Target())
                {
                    Subject = calendarItem.Subject,
                    Body = Body(calendarItem.BodyHtml, calendarItem.Body),
                    Location = calendarItem.Location,
                    Start = calendarItem.StartDate,
                    End = calendarItem.EndDate
                };
                foreach (var attendee in calendarItem.Attendees.AppointmentRecipients)
                {
                    (attendee.RecipientType == MapiRecipientType.MAPI_CC ? item.OptionalAttendees : item.RequiredAttendees).Add(attendee.DisplayName, attendee.EmailAddress);
                }
                item.Save(folderId, SendInvitationsMode.SendToNone);
                return "success";
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }

        static MessageBody Body(string html, string text)
        {
            return !string.IsNullOrEmpty(html) ? new MessageBody(BodyType.HTML, html) : string.IsNullOrEmpty(text) ? null : new MessageBody(BodyType.Text, text);
        }

        /// <summary>
        /// Saves a contact from its fields.
        /// </summary>
        public string ImportContactItems(FolderId folderId, MapiContact contactItem)
        {
            try
            {
                var item = new Contact(Target())
                {
                    Subject = contactItem.Subject,
                    Body = Body(null, contactItem.Body),
                    DisplayName = string.IsNullOrEmpty(contactItem.NameInfo.DisplayName)
                        ? string.Join(" ", new[] { contactItem.NameInfo.GivenName, contactItem.NameInfo.Surname }.Where(n => !string.IsNullOrEmpty(n)))
                        : contactItem.NameInfo.DisplayName,
                    GivenName = contactItem.NameInfo.GivenName,
                    MiddleName = contactItem.NameInfo.MiddleName,
                    Surname = contactItem.NameInfo.Surname,
                    Initials = contactItem.NameInfo.Initials,
                    NickName = contactItem.NameInfo.Nickname,
                    CompanyName = contactItem.ProfessionalInfo.CompanyName,
                    JobTitle = contactItem.ProfessionalInfo.Title,
                    Department = contactItem.ProfessionalInfo.DepartmentName,
                    SpouseName = contactItem.PersonalInfo.SpouseName,
                    BusinessHomePage = contactItem.PersonalInfo.PersonalHomePage,
                    Birthday = contactItem.Events.Birthday == DateTime.MinValue ? (DateTime?)null : contactItem.Events.Birthday,
                    WeddingAnniversary = contactItem.Events.WeddingAnniversary == DateTime.MinValue ? (DateTime?)null : contactItem.Events.WeddingAnniversary
                };
                item.EmailAddresses[EmailAddressKey.EmailAddress1] = contactItem.ElectronicAddresses.Email1.EmailAddress;
                item.EmailAddresses[EmailAddressKey.EmailAddress2] = contactItem.ElectronicAddresses.Email2.EmailAddress;
                item.EmailAddresses[EmailAddressKey.EmailAddress3] = contactItem.ElectronicAddresses.Email3.EmailAddress;
                item.PhoneNumbers[PhoneNumberKey.BusinessPhone] = contactItem.Telephones.BusinessTelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = contactItem.Telephones.Business2TelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.HomePhone] = contactItem.Telephones.HomeTelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.MobilePhone] = contactItem.Telephones.MobileTelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.CarPhone] = contactItem.Telephones.CarTelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.Pager] = contactItem.Telephones.PagerTelephoneNumber;
                item.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = contactItem.Telephones.TtyTddPhoneNumber;
                item.PhoneNumbers[PhoneNumberKey.BusinessFax] = contactItem.ElectronicAddresses.BusinessFax.FaxNumber;
                item.PhoneNumbers[PhoneNumberKey.HomeFax] = contactItem.ElectronicAddresses.HomeFax.FaxNumber;
                item.PhysicalAddresses[PhysicalAddressKey.Business] = Address(contactItem.PhysicalAddresses.WorkAddress);
                item.PhysicalAddresses[PhysicalAddressKey.Home] = Address(contactItem.PhysicalAddresses.HomeAddress);
                item.PhysicalAddresses[PhysicalAddressKey.Other] = Address(contactItem.PhysicalAddresses.OtherAddress);
                item.Save(folderId);
                return "success";
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }

        static PhysicalAddressEntry Address(MapiContactPhysicalAddress address)
        {
            if (string.IsNullOrEmpty(address.Street) && string.IsNullOrEmpty(address.City) && string.IsNullOrEmpty(address.PostalCode) && string.IsNullOrEmpty(address.Country))
            {
                return null;
            }
            return new PhysicalAddressEntry { Street = address.Street, City = address.City, State = address.StateOrProvince, PostalCode = address.PostalCode, CountryOrRegion = address.Country };
        }

        /// <summary>
        /// Saves a task from its fields.
        /// </summary>
        public string ImportTaskItems(FolderId folderId, MapiTask taskItem)
        {
            try
            {
                new Task(Target())
                {
                    Subject = taskItem.Subject,
                    Body = Body(null, taskItem.Body),
                    StartDate = taskItem.StartDate == DateTime.MinValue ? (DateTime?)null : taskItem.StartDate,
                    DueDate = taskItem.DueDate == DateTime.MinValue ? (DateTime?)null : taskItem.DueDate
                }.Save(folderId);
                return "success";
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }

        /// <summary>
        /// Saves a sticky note as an IPM.StickyNote item.
        /// </summary>
        public string ImportStickyNoteItems(FolderId folderId, MapiNote noteItem)
        {
            try
            {
                new EmailMessage(Target()) { ItemClass = "IPM.StickyNote", Subject = noteItem.Subject, Body = Body(null, noteItem.Body) }.Save(folderId);
                return "success";
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }
    }
}
