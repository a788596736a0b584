// Replacement for Aspose.Email (see MailMessage.cs): Outlook .msg files, written with MsgKit and read with MsgReader.
using System;
using System.IO;
using System.Linq;
using System.Text;
using MsgKit.Enums;
using Reader = MsgReader.Outlook;

namespace Aspose.Email.Mapi
{
    /// <summary>
    /// Writes and reads .msg files: the message's common fields and the typed item's own.
    /// </summary>
    internal static class MsgFile
    {
        internal static void Write(MapiMessage message, IMapiMessageItem item, string path)
        {
            using (var file = File.Create(path))
            {
                Write(message, item, file);
            }
        }

        internal static void Write(MapiMessage message, IMapiMessageItem item, Stream output)
        {
            var sender = new MsgKit.Sender(message.SenderEmailAddress ?? "", message.SenderName ?? "", AddressType.Smtp, MessageFormat.TextAndHtml, false, false);
            string subject = message.Subject ?? "";
            MsgKit.Email msg;
            if (item is MapiContact contact)
            {
                msg = Contact(sender, subject, contact);
            }
            else if (item is MapiCalendar calendar)
            {
                var appointment = new MsgKit.Appointment(sender, subject, false) { Location = calendar.Location };
                appointment.MeetingStart = calendar.StartDate;
                appointment.MeetingEnd = calendar.EndDate < calendar.StartDate ? calendar.StartDate : calendar.EndDate;
                msg = appointment;
            }
            else if (item is MapiTask task)
            {
                var writer = new MsgKit.Task(sender, subject, false);
                if (task.StartDate != DateTime.MinValue)
                {
                    writer.StartDate = task.StartDate;
                }
                if (task.DueDate != DateTime.MinValue)
                {
                    writer.DueDate = task.DueDate;
                }
                msg = writer;
            }
            else
            {
                msg = new MsgKit.Email(sender, subject, false, false, false);
            }
            using (msg)
            {
                foreach (var recipient in message.Recipients)
                {
                    var type = recipient.RecipientType == MapiRecipientType.MAPI_CC ? RecipientType.Cc : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? RecipientType.Bcc : RecipientType.To;
                    msg.Recipients.AddRecipient(recipient.EmailAddress ?? "", recipient.DisplayName ?? "", AddressType.Smtp, type, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                }
                msg.BodyText = message.Body;
                msg.BodyHtml = message.BodyHtml;
                if (message.ClientSubmitTime != DateTime.MinValue)
                {
                    msg.SentOn = message.ClientSubmitTime;
                }
                if (message.DeliveryTime != DateTime.MinValue)
                {
                    msg.ReceivedOn = message.DeliveryTime;
                }
                if (!string.IsNullOrEmpty(message.InternetMessageId))
                {
                    msg.InternetMessageId = message.InternetMessageId;
                }
                if (message.Received.Count > 0)
                {
                    msg.TransportMessageHeadersText = string.Concat(message.Received.Select(r => "Received: " + r + "\r\n"));
                }
                foreach (var attachment in message.Attachments)
                {
                    msg.Attachments.Add(new MemoryStream(attachment.BinaryData ?? new byte[0]), string.IsNullOrEmpty(attachment.FileName) ? "attachment" : attachment.FileName, -1, false, "");
                }
                // each kind has its own Save, which writes its own properties
                if (msg is MsgKit.Contact contactWriter)
                {
                    contactWriter.Save(output);
                }
                else if (msg is MsgKit.Appointment appointmentWriter)
                {
                    appointmentWriter.Save(output);
                }
                else if (msg is MsgKit.Task taskWriter)
                {
                    taskWriter.Save(output);
                }
                else
                {
                    msg.Save(output);
                }
            }
        }

        static MsgKit.Contact Contact(MsgKit.Sender sender, string subject, MapiContact contact)
        {
            var c = new MsgKit.Contact(sender, subject, false, false)
            {
                GivenName = contact.NameInfo.GivenName,
                SurName = contact.NameInfo.Surname,
                MiddleName = contact.NameInfo.MiddleName,
                Initials = contact.NameInfo.Initials,
                NickName = contact.NameInfo.Nickname,
                Title = contact.ProfessionalInfo.Title,
                DepartmentName = contact.ProfessionalInfo.DepartmentName,
                Profession = contact.ProfessionalInfo.Profession,
                SpouseName = contact.PersonalInfo.SpouseName,
                PersonalHomePage = contact.PersonalInfo.PersonalHomePage,
                CarTelePhoneNumber = contact.Telephones.CarTelephoneNumber,
                MobileTelephoneNumber = contact.Telephones.MobileTelephoneNumber,
                TTYTDDPhoneNumber = contact.Telephones.TtyTddPhoneNumber,
                PagerTelephoneNumber = contact.Telephones.PagerTelephoneNumber,
                OfficeTelephoneNumber = contact.Telephones.Business2TelephoneNumber
            };
            c.CompanyMain = new MsgKit.ContactCompanyMain { Name = contact.ProfessionalInfo.CompanyName };
            c.Business = new MsgKit.ContactBusiness();
            c.Home = new MsgKit.ContactHome();
            c.Other = new MsgKit.ContactOther();
            c.Work = new MsgKit.ContactWork();
            if (contact.PersonalInfo.Children != null)
            {
                c.ChildrensNames = contact.PersonalInfo.Children.ToList();
            }
            c.Business.TelephoneNumber = contact.Telephones.BusinessTelephoneNumber;
            c.Business.FaxNumber = contact.ElectronicAddresses.BusinessFax.FaxNumber;
            c.Home.TelephoneNumber = contact.Telephones.HomeTelephoneNumber;
            c.Home.FaxNumber = contact.ElectronicAddresses.HomeFax.FaxNumber;
            Fill(c.Home, contact.PhysicalAddresses.HomeAddress);
            Fill(c.Business, contact.PhysicalAddresses.WorkAddress);
            Fill(c.Work, contact.PhysicalAddresses.WorkAddress);
            c.Work.Address = contact.PhysicalAddresses.WorkAddress.Address;
            Fill(c.Other, contact.PhysicalAddresses.OtherAddress);
            c.Home.Address = contact.PhysicalAddresses.HomeAddress.Address;
            c.Business.Address = contact.PhysicalAddresses.WorkAddress.Address;
            c.Other.Address = contact.PhysicalAddresses.OtherAddress.Address;
            c.Email1 = Email(contact.ElectronicAddresses.Email1);
            c.Email2 = Email(contact.ElectronicAddresses.Email2);
            c.Email3 = Email(contact.ElectronicAddresses.Email3);
            if (contact.Events.Birthday != DateTime.MinValue)
            {
                c.BirthDay = contact.Events.Birthday;
            }
            if (contact.Events.WeddingAnniversary != DateTime.MinValue)
            {
                c.WeddingAnniversary = contact.Events.WeddingAnniversary;
            }
            return c;
        }

        static void Fill(MsgKit.ContactCommon target, MapiContactPhysicalAddress address)
        {
            target.Street = address.Street;
            target.City = address.City;
            target.PostalCode = address.PostalCode;
            target.Country = address.Country;
            if (target is MsgKit.ContactOther other)
            {
                other.State = address.StateOrProvince;
            }
        }

        static MsgKit.Address Email(MapiContactElectronicAddress address)
        {
            return string.IsNullOrEmpty(address.EmailAddress) ? null : new MsgKit.Address(address.EmailAddress, address.DisplayName ?? address.EmailAddress, AddressType.Smtp);
        }

        internal static MapiMessage Read(string path)
        {
            using (var file = File.OpenRead(path))
            {
                return Read(file);
            }
        }

        internal static MapiMessage Read(Stream input)
        {
            using (var msg = new Reader.Storage.Message(input, FileAccess.Read, false))
            {
                var message = new MapiMessage { Subject = msg.Subject, Body = msg.BodyText, InternetMessageId = msg.Id };
                if (!string.IsNullOrEmpty(msg.BodyHtml))
                {
                    message.SetBodyContent(msg.BodyHtml, BodyContentType.Html);
                }
                if (msg.Sender != null)
                {
                    message.SenderName = msg.Sender.DisplayName;
                    message.SenderEmailAddress = msg.Sender.Email;
                }
                foreach (var recipient in msg.Recipients)
                {
                    var kind = recipient.Type == Reader.RecipientType.Cc ? MapiRecipientType.MAPI_CC : recipient.Type == Reader.RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_TO;
                    message.Recipients.Add(recipient.Email, recipient.DisplayName, kind);
                }
                if (msg.SentOn.HasValue)
                {
                    message.ClientSubmitTime = msg.SentOn.Value.LocalDateTime;
                }
                if (msg.ReceivedOn.HasValue)
                {
                    message.DeliveryTime = msg.ReceivedOn.Value.LocalDateTime;
                }
                if (!string.IsNullOrEmpty(msg.TransportMessageHeaders))
                {
                    var headers = MimeKit.HeaderList.Load(new MemoryStream(Encoding.UTF8.GetBytes(msg.TransportMessageHeaders + "\r\n")));
                    message.Received.AddRange(headers.Where(h => h.Id == MimeKit.HeaderId.Received).Select(h => h.Value));
                }
                foreach (var attachment in msg.Attachments.OfType<Reader.Storage.Attachment>())
                {
                    message.Attachments.Add(attachment.FileName, attachment.Data);
                }
                string type = msg.Type.ToString();
                if (type.StartsWith("Contact"))
                {
                    message.MessageClass = "IPM.Contact";
                    message.Item = Contact(msg.Contact, message);
                }
                else if (type.StartsWith("Appointment"))
                {
                    message.MessageClass = "IPM.Appointment";
                    var calendar = new MapiCalendar { Subject = message.Subject, Body = message.Body, Location = msg.Appointment.Location };
                    if (message.BodyHtml != null)
                    {
                        calendar.SetBodyContent(message.BodyHtml, BodyContentType.Html);
                    }
                    calendar.StartDate = msg.Appointment.Start.HasValue ? msg.Appointment.Start.Value.LocalDateTime : DateTime.MinValue;
                    calendar.EndDate = msg.Appointment.End.HasValue ? msg.Appointment.End.Value.LocalDateTime : DateTime.MinValue;
                    calendar.Attendees.AppointmentRecipients.AddRange(message.Recipients);
                    message.Item = calendar;
                }
                else if (type.StartsWith("Task"))
                {
                    message.MessageClass = "IPM.Task";
                    var task = new MapiTask { Subject = message.Subject, Body = message.Body };
                    task.StartDate = msg.Task.StartDate.HasValue ? msg.Task.StartDate.Value.LocalDateTime : DateTime.MinValue;
                    task.DueDate = msg.Task.DueDate.HasValue ? msg.Task.DueDate.Value.LocalDateTime : DateTime.MinValue;
                    task.Recipients.AddRange(message.Recipients);
                    message.Item = task;
                }
                else if (type.StartsWith("StickyNote"))
                {
                    message.MessageClass = "IPM.StickyNote";
                    message.Item = new MapiNote { Subject = message.Subject, Body = message.Body };
                }
                return message;
            }
        }

        static MapiContact Contact(Reader.Storage.Contact c, MapiMessage message)
        {
            var contact = new MapiContact { Subject = message.Subject, Body = message.Body };
            contact.NameInfo.DisplayName = c.DisplayName;
            contact.NameInfo.GivenName = c.GivenName;
            contact.NameInfo.Surname = c.SurName;
            contact.NameInfo.MiddleName = c.MiddleName;
            contact.NameInfo.Initials = c.Initials;
            contact.ProfessionalInfo.CompanyName = c.Company;
            contact.ProfessionalInfo.Title = c.Function;
            contact.ProfessionalInfo.DepartmentName = c.Department;
            contact.ProfessionalInfo.Profession = c.Profession;
            contact.PersonalInfo.SpouseName = c.SpouseName;
            contact.PersonalInfo.PersonalHomePage = c.BusinessHomePage;
            contact.Telephones.BusinessTelephoneNumber = c.BusinessTelephoneNumber;
            contact.Telephones.Business2TelephoneNumber = c.BusinessTelephoneNumber2;
            contact.Telephones.HomeTelephoneNumber = c.HomeTelephoneNumber;
            contact.Telephones.MobileTelephoneNumber = c.CellularTelephoneNumber;
            contact.Telephones.CarTelephoneNumber = c.CarTelephoneNumber;
            // the TTY/TDD number is read from its own property (0x3A4B); TextTelephone gives the telex number
            contact.Telephones.TtyTddPhoneNumber = c.GetMapiProperty("3A4B") as string;
            contact.Telephones.PagerTelephoneNumber = c.BeeperTelephoneNumber;
            contact.ElectronicAddresses.BusinessFax.FaxNumber = c.BusinessFaxNumber;
            contact.ElectronicAddresses.HomeFax.FaxNumber = c.HomeFaxNumber;
            contact.ElectronicAddresses.Email1 = new MapiContactElectronicAddress { EmailAddress = c.Email1EmailAddress, DisplayName = c.Email1DisplayName };
            contact.ElectronicAddresses.Email2 = new MapiContactElectronicAddress { EmailAddress = c.Email2EmailAddress, DisplayName = c.Email2DisplayName };
            contact.ElectronicAddresses.Email3 = new MapiContactElectronicAddress { EmailAddress = c.Email3EmailAddress, DisplayName = c.Email3DisplayName };
            contact.PhysicalAddresses.HomeAddress = new MapiContactPhysicalAddress { Address = c.HomeAddress, Street = c.HomeAddressStreet, City = c.HomeAddressCity, StateOrProvince = c.HomeAddressState, PostalCode = c.HomeAddressPostalCode, Country = c.HomeAddressCountry };
            contact.PhysicalAddresses.WorkAddress = new MapiContactPhysicalAddress { Address = c.WorkAddress, Street = c.BusinessAddressStreet, City = c.BusinessAddressCity, StateOrProvince = c.BusinessAddressState, PostalCode = c.BusinessAddressPostalCode, Country = c.BusinessAddressCountry };
            contact.PhysicalAddresses.OtherAddress = new MapiContactPhysicalAddress { Address = c.OtherAddress, Street = c.OtherAddressStreet, City = c.OtherAddressCity, StateOrProvince = c.OtherAddressState, PostalCode = c.OtherAddressPostalCode, Country = c.OtherAddressCountry };
            contact.Events.Birthday = c.Birthday.HasValue ? c.Birthday.Value.LocalDateTime.Date : DateTime.MinValue;
            contact.Events.WeddingAnniversary = c.WeddingAnniversary.HasValue ? c.WeddingAnniversary.Value.LocalDateTime.Date : DateTime.MinValue;
            return contact;
        }
    }
}
