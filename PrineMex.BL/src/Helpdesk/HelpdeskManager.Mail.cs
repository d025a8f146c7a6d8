using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using Rebex.Mail;
using Rebex.Mime.Headers;

namespace PrineMex.BL.Helpdesk;

/// <summary>
/// The step that turns a polled mail into a ticket, or into a note on the ticket its subject
/// names ("[prefix + id]"), and the dispatch of each account's mailbox to its reader.
/// </summary>
public partial class HelpdeskManager
{
    /// <summary>The connecter of the running poll, through which a ticket's attachments reach a custom folder.</summary>
    private IFolderConnecter pollFolderConnecter;

    /// <summary>Reads the mailbox of every account the settings hold, each through the reader of its protocol.</summary>
    private async Task ProcessEmailsAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
    {
        pollFolderConnecter = folderConnecter;
        foreach (var account in helpdeskConfig.Accounts.Where(account => account.Active).ToList())
        {
            try
            {
                switch (account.Protocol)
                {
                    case IncomingMailProtocol.IMAP:
                        await InspectEmailsContinueAsync(folderConnecter, dateTimeService, account).ConfigureAwait(false);
                        break;
                    case IncomingMailProtocol.POP:
                        await ExecuteIncomingPop(account, folderConnecter, dateTimeService).ConfigureAwait(false);
                        break;
                    case IncomingMailProtocol.EWS:
                        await InspectEmailsEwsAsync(folderConnecter, dateTimeService, account).ConfigureAwait(false);
                        break;
                    default:
                        await InspectEmailsMsGraphAsync(folderConnecter, dateTimeService, account).ConfigureAwait(false);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, $"Reading the mailbox of {account.Address} failed");
            }
        }
    }

    /// <summary>The name the IMAP and EWS readers use for <see cref="ProcessIncomingMailAsync"/>.</summary>
    private Task<EmailAction> HandleIncomingMailAsync(MailMessage message, EmailAccount account, IFolderConnecter folderConnecter, IDateTimeService dateTimeService) =>
        ProcessIncomingMailAsync(message, account, folderConnecter, dateTimeService);

    /// <summary>
    /// A reply to a known ticket becomes a client note on it; a mail naming an unknown ticket is
    /// dropped when the settings reject unknown ids; any other mail goes through the filters and,
    /// when they let it in, becomes a new ticket. Returns what to do with the mail in its mailbox
    /// (None leaves it there, to be read again).
    /// </summary>
    private async Task<EmailAction> ProcessIncomingMailAsync(MailMessage message, EmailAccount account, IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
    {
        pollFolderConnecter = folderConnecter;
        try
        {
            var ticketId = ParseTicketId(message.Subject ?? string.Empty);
            if (ticketId > 0)
            {
                if (Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT COUNT(*) FROM tblHelpdeskTicket WHERE Id = @Id", DB.Instance.NewDBParameter("@Id", ticketId))) > 0)
                {
                    var noteId = InsertNote(-1, ticketId, message.Subject, MailBody(message), SenderAddress(message), NoteType.CLIENT_REPLY,
                        false, false, false, dateTimeService.GetDatabaseDateTime(), null);
                    if (noteId == 0)
                        return EmailAction.None;
                    SaveParts(dateTimeService, message, ticketId);
                    Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, $"Mail added as note {noteId} to ticket {ticketId}", LoggingType.File);
                    return GetEmailAction(account);
                }

                if (helpdeskConfig.RejectUnknownId)
                {
                    Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, $"Mail for the unknown ticket {ticketId} rejected", LoggingType.File);
                    return GetEmailAction(account);
                }
            }

            var (action, _) = await CheckMailFiltersAsync(message, dateTimeService, account).ConfigureAwait(false);
            return action;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Processing an incoming mail failed");
            return EmailAction.None;
        }
    }

    /// <summary>
    /// Makes a ticket of a mail: on the account it was sent to (else the default account), from
    /// the user its sender is, with the mail's text as its first note and its parts saved.
    /// </summary>
    private Task ProcessMessageAsync(IDateTimeService dateTimeService, MailMessageInfo info)
    {
        var message = info.Message;
        var recipients = message.To.Cast<MailAddress>().Concat(message.CC.Cast<MailAddress>()).Select(a => a.Address).ToList();
        var account = helpdeskConfig.Accounts.FirstOrDefault(a => recipients.Any(r => r.CanBeUsedFor(a.Address) || a.Aliases.Any(alias => alias.CanBeUsedFor(r))))
                      ?? helpdeskConfig.DefaultAccount ?? helpdeskConfig.Accounts.FirstOrDefault();
        if (account == null)
        {
            Logger.Info("No helpdesk mail account for the mail " + message.Subject);
            return Task.CompletedTask;
        }

        var fromUserId = ResolveMailAddressIds(message.From).FirstOrDefault();
        var time = dateTimeService.GetDatabaseDateTime();
        var ticketId = CreateTicketFromEmail(message, account, fromUserId, time, scanConfig.SqlRepository);
        if (ticketId <= 0)
        {
            Logger.Info("The ticket of the mail " + message.Subject + " was not created");
            return Task.CompletedTask;
        }

        InsertNote(-1, ticketId, message.Subject, MailBody(message), SenderAddress(message), NoteType.Mail, false, false, false, time, null);
        SaveParts(dateTimeService, message, ticketId);
        Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, $"Ticket {ticketId} created from the mail {message.Subject}", LoggingType.File);
        return Task.CompletedTask;
    }

    /// <summary>What happens to a handled mail in its mailbox: archived when the account has an archive folder, else removed.</summary>
    private EmailAction GetEmailAction(EmailAccount account) =>
        !string.IsNullOrWhiteSpace(account.ArchiveFolder) ? EmailAction.Archive : RemoveWhenSuccessful(account);

    private void SaveParts(IDateTimeService dateTimeService, MailMessage message, int ticketId)
    {
        try
        {
            SaveMailMessageParts(dateTimeService, message, ticketId, new MailMessageInfo(message), pollFolderConnecter);
        }
        catch (Exception ex)
        {
            Logger.Info(ex, $"Saving the parts of the mail of ticket {ticketId} failed");
        }
    }

    private static string MailBody(MailMessage message) =>
        message.HasBodyHtml ? message.BodyHtml : message.HasBodyText ? message.BodyText : string.Empty;

    private static string SenderAddress(MailMessage message) =>
        message.From.Count > 0 ? message.From[0].Address : string.Empty;
}
