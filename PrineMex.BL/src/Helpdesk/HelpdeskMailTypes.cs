using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using Rebex.Mail;
using Rebex.Net;

namespace PrineMex.BL.Helpdesk;

/// <summary>
/// The send status of a ticket history entry (TkHistory.StatusCode): the console's
/// <c>LS.Enums.HistoryStatus</c> numbers.
/// </summary>
public enum HistoryStatus
{
    New = 1,
    DateSent = 2,
    SendingFailed = 3
}

/// <summary>Ticket state ids the mail processing sets itself (the console's: state 1 is closed).</summary>
public enum TicketState
{
    Closed = 1
}

/// <summary>
/// The kind of mailbox an account is polled through: a mail server (IMAP or POP3, the account's
/// "POP3" settings), Exchange Web Services, or Microsoft Graph (MAPI).
/// </summary>
public enum Protocol
{
    POP3,
    EWS,
    MAPI
}

/// <summary>A ticket the automatic closing handles: which closing mail (1 closing day, 2 reminder), to whom, and whether it goes into the history.</summary>
public class TicketClosingClass(int autoCloseId, int userId, string subject, bool addHistory)
{
    public int AutoCloseId { get; } = autoCloseId;
    public int UserId { get; } = userId;
    public string Subject { get; } = subject ?? string.Empty;
    public bool AddHistory { get; } = addHistory;
}

/// <summary>The message a mail filter check runs on.</summary>
public class MailFilterContext
{
    public MailMessage Message { get; set; }

    public bool MatchesFilter(IMailFilter filter) => (bool)filter.IsMatch(Message);
}

/// <summary>Column names of the ticket rows the mail templates read.</summary>
public static class Frame
{
    public static class RtbTitle
    {
        public static class Table
        {
            public static class Ticket
            {
                public static class Columns
                {
                    public const string UserId = "UserId";
                }
            }

            public static class Tickets
            {
                public static class Columns
                {
                    public const string AgentId = "AgentId";
                    public const string UpdaterId = "UpdaterId";
                }
            }
        }
    }
}

/// <summary>The ticket statements the outgoing mail's result updates.</summary>
public static class SQLProcResource
{
    public const string Helpdesk_TicketUpdate = "UPDATE tblHelpdeskTicket SET Viewed = @viewed WHERE Id = @ticketJID";
    public const string Helpdesk_TicketAttachments_Get = "SELECT TicketState AS State FROM tblHelpdeskTicket WHERE Id = @ticketJID";
    public const string Helpdesk_Ticket_GetAjaxStates = "SELECT replyclosedticket AS State FROM settings_servicedesk WHERE timestamp_deleted IS NULL";
    public const string Helpdesk_Ticket_SetState = "UPDATE tblHelpdeskTicket SET TicketState = @ticketState WHERE Id = @ticketJID";
}

/// <summary>The ticket statements of the history writer.</summary>
public static class Queries
{
    public const string SELECT_TICKET_ID = "SELECT TicketState AS idTicketState, TicketTypeId AS idTicketType, Priority, TeamId AS idTeam, AgentId AS idAgent, FromUserId AS idUser FROM tblHelpdeskTicket WHERE Id = @id";
    public const string UPDATE_TICKET_LAST_UPDATED = "UPDATE tblHelpdeskTicket SET LastUpdated = @lastupdate, LastHistoryId = @historyId WHERE Id = @id";
}

/// <summary>
/// What the polling reads of an account under its protocol's names, and the connections its poll
/// holds open (closed after each folder).
/// </summary>
public static class EmailAccountMailboxExtensions
{
    private sealed class Connections
    {
        public Pop3 Pop;
        public MailProvider SmtpProvider;
        public MailProvider SmtpServer;
        public Ews Exchange;
    }

    private static readonly ConditionalWeakTable<EmailAccount, Connections> open = new();

    extension(EmailAccount account)
    {
        public int Id => account.AccountId;
        public bool Active => !account.NoIncoming;
        public Protocol ProtocolIncoming => account.Protocol switch
        {
            IncomingMailProtocol.IMAP or IncomingMailProtocol.POP => Protocol.POP3,
            IncomingMailProtocol.EWS => Protocol.EWS,
            _ => Protocol.MAPI
        };
        public string POP3IncomingServer => account.ServerIncoming;
        public string POP3UserName => account.UsernameIncoming;
        public int POP3MailPort => account.ServerPortIncoming;
        public IEnumerable<string> POPInbox => account.InboxFolders;
        public IEnumerable<string> POPReceiveFolders => account.InboxFolders;
        public string POPArchiveFolder => account.ArchiveFolder;
        public string POPTrashFolder => account.TrashFolder;

        public Pop3 Pop
        {
            get => open.GetOrCreateValue(account).Pop;
            set => open.GetOrCreateValue(account).Pop = value;
        }

        public MailProvider SmtpProvider
        {
            get => open.GetOrCreateValue(account).SmtpProvider;
            set => open.GetOrCreateValue(account).SmtpProvider = value;
        }

        public MailProvider SmtpServer
        {
            get => open.GetOrCreateValue(account).SmtpServer;
            set => open.GetOrCreateValue(account).SmtpServer = value;
        }

        public Ews Exchange
        {
            get => open.GetOrCreateValue(account).Exchange;
            set => open.GetOrCreateValue(account).Exchange = value;
        }
    }

    /// <summary>Ends the POP3 session the poll holds.</summary>
    public static void Close(this Pop3 pop) => pop.Disconnect();

    /// <summary>Ends the Exchange session the poll holds (its folders are opened per session).</summary>
    public static void CloseContainers(this Ews exchange) => exchange.Disconnect();

    /// <summary>
    /// The folders listed under a receive folder of an account's mailbox share, when the folder
    /// is a path this machine reaches (a mailbox folder name lists nothing).
    /// </summary>
    public static System.Threading.Tasks.Task<IReadOnlyList<string>> GetListedFolders(this Ralvorix.Scanning.IFolderConnecter folderConnecter, int accountId, string folder)
    {
        IReadOnlyList<string> folders = !string.IsNullOrWhiteSpace(folder) && System.IO.Directory.Exists(folder)
            ? System.IO.Directory.GetDirectories(folder)
            : Array.Empty<string>();
        return System.Threading.Tasks.Task.FromResult(folders);
    }
}

/// <summary>Filter checks on single parts of a mail.</summary>
public static class MailFilterExtensions
{
    private sealed class PartInfo(AttachmentBase part) : MessageInfoWrapper
    {
        public override string[] Subject => [];
        public override string[] Body => [];
        public override string[] Attachment => [part.FileName];
        public override string[] Sender => [];
        public override string[] Domain => [];
    }

    /// <summary>Whether the filter matches the part's file name.</summary>
    public static bool MatchesAttachment(this IMailFilter filter, AttachmentBase part) =>
        (bool)filter.IsMatch(new PartInfo(part), part.FileName ?? string.Empty);

    /// <summary>Whether the filter matches the message the alternate view belongs to.</summary>
    public static bool MatchesEmailAlternateView(this IMailFilter filter, IMessageInfoWrapper info) =>
        (bool)filter.IsMatch(info);

    /// <summary>Whether an address is this one (case and surrounding blanks ignored).</summary>
    public static bool CanBeUsedFor(this string address, string other) =>
        !string.IsNullOrWhiteSpace(address) && !string.IsNullOrWhiteSpace(other)
        && string.Equals(address.Trim(), other.Trim(), StringComparison.OrdinalIgnoreCase);

    public static bool IsLinkLocal(this IPAddress address) =>
        address.IsIPv6LinkLocal || (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && address.GetAddressBytes() is [169, 254, ..]);

    public static bool IsLoopback(this IPAddress address) => IPAddress.IsLoopback(address);
}

/// <summary>The account a settings test reads: its address and its Graph application credentials.</summary>
public sealed class MailTestData
{
    public sealed class OAuthCredentials
    {
        public Guid TenantId { get; init; }
        public Guid ClientId { get; init; }
        public string ClientSecret { get; init; }
    }

    public string Email { get; init; }
    public OAuthCredentials OAuth { get; init; }
}

public static class CachedAccountExtensions
{
    extension(ICachedData<int> cached)
    {
        /// <summary>The cached e-mail account as a settings test reads it (null for other cached rows).</summary>
        public MailTestData Data => cached is DatabaseCache.HtblEmailAccountsCachedRow row
            ? new MailTestData
            {
                Email = row.Address,
                OAuth = new MailTestData.OAuthCredentials { TenantId = row.TenantIdOutgoing, ClientId = row.ClientIdOutgoing, ClientSecret = row.ClientSecretOutgoing }
            }
            : null;
    }
}

public static class DbValueExtensions
{
    /// <summary>A database value as text: empty for null or DBNull.</summary>
    public static string FixDbNull(this object o) => o == null || o is DBNull ? string.Empty : o.ToString();

    /// <summary>A column of the row as a number (0 for null or DBNull).</summary>
    public static int FixDbNullInt(this System.Data.DataRow row, string column) => row[column].FixDbNullInt();
}
