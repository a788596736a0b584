// Replacement for Aspose.Email (see MailMessage.cs): the Exchange client types that only dead code names. The
// program migrates to Office 365 through its EWS client instead, so these members are not supported.
using System;
using System.Collections.Generic;

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType
    {
        Calendar,
        Contact,
        Journal,
        Task
    }

    public class ExchangeFolderInfo
    {
        public string DisplayName { get; set; }
        public string Uri { get; set; }
    }

    public class ExchangeFolderInfoCollection : List<ExchangeFolderInfo>
    {
    }

    public class ExchangeMailboxInfo
    {
        public string RootUri { get; set; }
        public string CalendarUri { get; set; }
        public string ContactsUri { get; set; }
        public string JournalUri { get; set; }
        public string TasksUri { get; set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice
    {
        SmtpAddress
    }

    /// <summary>
    /// An Exchange client; no member is supported.
    /// </summary>
    public interface IEWSClient
    {
        void ImpersonateUser(ItemChoice choice, string mailbox);
        ExchangeMailboxInfo GetMailboxInfo(string mailbox);
        ExchangeMailboxInfo MailboxInfo { get; }
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        ExchangeFolderInfoCollection ListSubFolders(ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentUri, string name, ExchangeFolderType type);
    }
}
