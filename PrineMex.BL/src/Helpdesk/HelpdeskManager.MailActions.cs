/*
 * Handles the mail side of helpdesk processing over Microsoft Graph. It turns a fetched Graph
 * message into a Rebex MailMessage, merging in any embedded messages, and passes it to
 * incoming-mail processing. It then archives, deletes or trashes the source mail according to the
 * action that processing returns. It also drains the outgoing mail queue, sending each item by
 * SMTP or Graph. Every Graph call uses the account's incoming client, tenant, endpoint, secret and
 * user values, and the `!.Value` reads require those nullable fields to hold values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    /// <summary>
    /// Maps the action onto one Graph call for the message identified by message.MessageId.Id.
    /// ReadOnly moves the message to the account's archive folder, Delete removes it, and any other
    /// action moves it to the trash folder.
    /// </summary>
    private async Task ApplyMailActionAsync(PrineMex.Domain.Helpdesk.Enums.EmailAction action, Rebex.Mail.MailMessage message, PrineMex.Domain.Helpdesk.EmailAccount account)
    {
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.HelpdeskProcessIncomingEmails, PrineMex.Logging.LogLevel.Info, "Processing email " + message.Subject + " & " + action, PrineMex.Logging.LoggingType.File);
        if (action == PrineMex.Domain.Helpdesk.Enums.EmailAction.ReadOnly)
        {
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.HelpdeskProcessIncomingEmails, PrineMex.Logging.LogLevel.Debug, "Setting message as read: " + message.Subject, PrineMex.Logging.LoggingType.File);
            string archiveFolder = account.ArchiveFolder;
            PrineMex.BL.Helpdesk.Mailing.MsGraphMailing graphMailing = this.msGraphMailing;
            System.Guid clientId = account.ClientIdIncoming!.Value;
            System.Guid tenantId = account.TenantIdIncoming!.Value;
            // A missing endpoint falls back to 0 before being cast to ExchangeEnvironmentName.
            int graphEndpoint = account.GraphEndpointIncoming ?? 0;
            string clientSecret = account.ClientSecretIncoming;
            System.Guid azureUserId = account.AzureUserIdIncoming!.Value;
            await graphMailing.MoveEmailAsync(clientId, tenantId, (PrineMex.Utilities.BaseClasses.ExchangeEnvironmentName)graphEndpoint, clientSecret, azureUserId, message.MessageId.Id, archiveFolder).ConfigureAwait(false);
            return;
        }
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.HelpdeskProcessIncomingEmails, PrineMex.Logging.LogLevel.Debug, "Deleting message: " + message.Subject, PrineMex.Logging.LoggingType.File);
        // The debug line above is written for every action except ReadOnly, including the
        // move-to-trash branch below.
        if (action == PrineMex.Domain.Helpdesk.Enums.EmailAction.Delete)
        {
            await this.msGraphMailing.DeleteMailAsync(account.ClientIdIncoming!.Value, account.TenantIdIncoming!.Value, (PrineMex.Utilities.BaseClasses.ExchangeEnvironmentName)(account.GraphEndpointIncoming ?? 0), account.ClientSecretIncoming, account.AzureUserIdIncoming!.Value, message.MessageId.Id).ConfigureAwait(false);
        }
        else
        {
            string trashFolder = account.TrashFolder;
            PrineMex.BL.Helpdesk.Mailing.MsGraphMailing graphMailing = this.msGraphMailing;
            System.Guid clientId = account.ClientIdIncoming!.Value;
            System.Guid tenantId = account.TenantIdIncoming!.Value;
            int graphEndpoint = account.GraphEndpointIncoming ?? 0;
            string clientSecret = account.ClientSecretIncoming;
            System.Guid azureUserId = account.AzureUserIdIncoming!.Value;
            await graphMailing.MoveEmailAsync(clientId, tenantId, (PrineMex.Utilities.BaseClasses.ExchangeEnvironmentName)graphEndpoint, clientSecret, azureUserId, message.MessageId.Id, trashFolder).ConfigureAwait(false);
        }
    }
    /// <summary>
    /// Sends queued outgoing mail one item at a time. The FailedEmails count only takes part in the
    /// outer check; with 0 outgoing and 3 failed items the check passes, but the while body never
    /// runs.
    /// </summary>
    private async Task RetryPendingMailAsync(IDateTimeService dateTimeService)
    {
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.HelpdeskProcessOutgoingEmails, PrineMex.Logging.LogLevel.Debug, "Processing outgoing mail", PrineMex.Logging.LoggingType.File);
        if ((this.emailQueue.OutgoingEmails.Count > 0) || (this.emailQueue.FailedEmails.Count > 0))
        {
            // The loop ends only once OutgoingEmails.Count reaches zero, so it depends on taking
            // or sending an item shrinking that collection.
            while (this.emailQueue.OutgoingEmails.Count > 0)
            {
                PrineMex.Domain.Helpdesk.TicketMail mail = this.emailQueue.GetNextMailItem(-1, string.Empty);
                switch (mail.Protocol)
                {
                    // Any protocol other than MicrosoftGraph, including unlisted values, goes
                    // through SMTP, and that send is not awaited.
                    default:
                        this.SendSmtpMail(mail, dateTimeService);
                        break;
                    case PrineMex.Domain.Helpdesk.Enums.OutgoingMailProtocol.SMTP:
                        this.SendSmtpMail(mail, dateTimeService);
                        break;
                    case PrineMex.Domain.Helpdesk.Enums.OutgoingMailProtocol.MicrosoftGraph:
                        await this.ProcessTicketMailAsync(mail, dateTimeService);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Converts one fetched Graph message into a Rebex message, lets incoming processing decide its
    /// fate, then applies that decision to the mailbox copy.
    /// </summary>
    private async Task ProcessGraphMessageAsync(Ralvorix.Scanning.IFolderConnecter folderConnecter, IDateTimeService dateTimeService, PrineMex.Domain.Helpdesk.EmailAccount account, Microsoft.Graph.Message graphMessage)
    {
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.HelpdeskProcessIncomingEmails, PrineMex.Logging.LogLevel.Info, "Reading mail: " + graphMessage.Subject, PrineMex.Logging.LoggingType.File);
        (Rebex.Mail.MailMessage mailMessage, System.Collections.Generic.List<Microsoft.Graph.ItemAttachment> itemAttachments) = PrineMex.BL.Helpdesk.Mailing.MsGraphRebexMapper.MapToMailMessage(graphMessage);
        // The mapper returns item attachments only as references, so each one is fetched again by
        // id to get its full item.
        foreach (string id in itemAttachments.Select(static x => x.Id))
        {
            Microsoft.Graph.OutlookItem attachment = (await this.msGraphMailing.GetItemAttachmentAsync(account.ClientIdIncoming!.Value, account.TenantIdIncoming!.Value, (PrineMex.Utilities.BaseClasses.ExchangeEnvironmentName)account.GraphEndpointIncoming.GetValueOrDefault(), account.ClientSecretIncoming, account.AzureUserIdIncoming!.Value, graphMessage.Id, id).ConfigureAwait(false)).Item;
            // Only items that are Graph Messages are merged; other Outlook item types are skipped.
            if ((attachment as Microsoft.Graph.Message) is { } message)
            {
                // When the fetched message carries no Id, the attachment id is used so the linked
                // email still has an identifier.
                if (string.IsNullOrEmpty(message.Id))
                {
                    message.Id = id;
                }
                // The returned message replaces mailMessage, so each further embedded message is
                // added on top of the previous result.
                mailMessage = PrineMex.BL.Helpdesk.Mailing.MsGraphRebexMapper.MapToLinkedEmail(mailMessage, message);
            }
        }
        PrineMex.Domain.Helpdesk.Enums.EmailAction action = await this.ProcessIncomingMailAsync(mailMessage, account, folderConnecter, dateTimeService).ConfigureAwait(false);
        await this.ApplyMailActionAsync(action, mailMessage, account).ConfigureAwait(false);
    }
}
