/*
 * Wraps a Graph mailing agent with helpdesk mail operations: sending, fetching per folder,
 * reading, creating, moving and deleting messages, and looking up folders and users. Most methods
 * pass the same app credentials (client, tenant, secret, user, environment) straight to the agent.
 * They then run the raw response through EnsureSuccessResponse before deserializing its JSON
 * content into a Graph model, so a failed status surfaces as an exception rather than a
 * half-parsed object. Folder-targeted writes go through GetGraphFolderAsync, which creates a
 * missing folder by display name, while GetEmailsAsync requires its folders to exist. The test
 * send is the only method that catches failures, turning them into a logged email error and a
 * false result.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Domain.Http;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using Microsoft.Graph;
using BodyType = Microsoft.Graph.BodyType;
using PrineMex.Domain.Helpdesk;
using PrineMex.SA;

namespace PrineMex.BL.Helpdesk.Mailing
{
    [CLSCompliant(false)]
    public class MsGraphMailing
    {
        private readonly IHelpdeskLogging helpdeskLogging;
        /// <summary>
        /// Performs every Graph HTTP call; this class adds only validation, folder resolution and
        /// deserialization on top.
        /// </summary>
        private readonly MsGraphMailingAgent msGraphMailingAgent;

        public MsGraphMailing(IHelpdeskLogging helpdeskLogging, MsGraphMailingAgent msGraphMailingAgent)
        {
            this.helpdeskLogging = helpdeskLogging;
            this.msGraphMailingAgent = msGraphMailingAgent;
        }

        /// <summary>
        /// Sends a one-recipient test message from the account's outgoing Graph identity to the
        /// account's own address, returning true on success and otherwise logging and returning
        /// false without rethrowing.
        /// </summary>
        public async Task<bool> TestOutgoingMsGraphEmailSettingsAsync(EmailAccount emailAccount)
        {
            try
            {
                var message = new Microsoft.Graph.Message
                {
                    Subject = @"Helpdesk test mail",
                    Attachments = new MessageAttachmentsCollectionPage(),
                    Body = new ItemBody
                    {
                        ContentType = BodyType.Html,
                        Content = @"This is a test email from the Ralvorix Helpdesk."
                    },
                    ToRecipients = new List<Recipient>
                    {
                        new ()
                        {
                            EmailAddress = new EmailAddress
                            {
                                Address = emailAccount.Address
                            }
                        }
                    },
                    CcRecipients = new List<Recipient>()
                };

                // Client, tenant and user ids must have values: if any is null, .Value throws
                // InvalidOperationException, which the catch below records as InvalidSettings. A
                // missing endpoint falls back to the enum's zero value instead.
                await SendEmailAsync(
                    emailAccount.ClientIdOutgoing!.Value,
                    emailAccount.TenantIdOutgoing!.Value,
                    emailAccount.ClientSecretOutgoing,
                    emailAccount.AzureUserIdOutgoing!.Value,
                    message,
                    (ExchangeEnvironmentName)emailAccount.GraphEndpointOutgoing.GetValueOrDefault()).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Matches on text because failures from EnsureSuccessResponse carry the Graph
                // response body in their message, so an error code in that body reaches this
                // check; any other failure, including connection or credential errors, is logged
                // as invalid settings.
                if (e.Message.Contains("ErrorInvalidUser"))
                {
                    Logger.Info("The Ms Graph Authentication email address does not exist. Please update this address in the Helpdesk email settings.");
                    this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.UserDoesntExist); //Log email error
                }
                else
                {
                    Logger.DBG(e, "Problems while testing outgoing Ms Graph email settings");
                    this.helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.InvalidSettings);
                }

                return false;
            }

            return true;
        }

        

        /// <summary>
        /// Success is signalled only by the absence of an exception, since a failed response throws
        /// and nothing is returned.
        /// </summary>
        [CLSCompliant(false)]
        public async System.Threading.Tasks.Task SendEmailAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, Microsoft.Graph.Message msGraphMessage, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            var lsHttpResponse = await this.msGraphMailingAgent.SendEmailAsync(clientId, tenantId, clientSecret, userId, msGraphMessage, exchangeEnvironmentName).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);
        }


        /// <summary>
        /// Collects messages from every named folder into one list, in the order the folders are
        /// given; an empty folder list yields an empty list. Folders are resolved by display name
        /// and never created here, so an unknown name throws and discards the messages already
        /// gathered from earlier folders.
        /// </summary>
        [CLSCompliant(false)]
        public async Task<IList<Microsoft.Graph.Message>> GetEmailsAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, IEnumerable<string> inboxFolders, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            Logger.LogSection(LogSection.Helpdesk, LogLevel.Debug, @"Getting messages", LoggingType.File);
            var messages = new List<Microsoft.Graph.Message>();

            foreach (var folder in inboxFolders)
            {
                Logger.LogSection(LogSection.Helpdesk, LogLevel.Debug, @"Getting messages of folder: " + folder, LoggingType.File);

                var graphFolder = await msGraphMailingAgent.GetMailFolderByDisplayNameAsync(
                    clientId,
                    tenantId,
                    clientSecret,
                    userId,
                    folder,
                    exchangeEnvironmentName
                ).ConfigureAwait(false);

                // A null lookup means no folder with that display name exists for the user, so the
                // whole fetch is aborted.
                if (graphFolder is null)
                    throw new Exception(@"Error retrieving the delta link for folder: " + EnumHelper.GetDescription(EmailError.ReceivingEmailFailed) + @", folder: " + folder);

                // Messages are fetched by folder id, so the id from the lookup above is what ties
                // the two calls together.
                var retrievedMessages = await msGraphMailingAgent.GetEmailsAsync(clientId, tenantId, clientSecret, userId, graphFolder.Id, exchangeEnvironmentName).ConfigureAwait(false);
                messages.AddRange(retrievedMessages);
            }

            return messages;
        }

        

        /// <summary>
        /// Delete a mail from the server.
        /// </summary>
        public async System.Threading.Tasks.Task DeleteMailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId)
        {
            // Note the argument order: the environment comes before the client secret in the
            // delete, move, get, create, folder-create and attachment calls, while send, folder
            // lookup and user lookup take it last.
            var lsHttpResponse = await msGraphMailingAgent.DeleteEmailAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, messageId).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);
        }

        /// <summary>
        /// Move a mail from the server.
        /// </summary>
        [CLSCompliant(false)]
        public async Task<Microsoft.Graph.Message> MoveEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId, string folderName)
        {
            // The target folder is created by display name when missing, so moving into a new
            // folder costs an extra lookup and create call before the move.
            var graphFolder = await GetGraphFolderAsync(clientId, tenantId, clientSecret, userId, exchangeEnvironmentName, folderName).ConfigureAwait(false);
            var lsHttpResponse = await msGraphMailingAgent.MoveEmailAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, graphFolder.Id, messageId).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);
            // Returns the message parsed from the move response rather than the input, so callers
            // get whatever id and folder Graph reports after the move.
            return JsonSerializer.Deserialize<Microsoft.Graph.Message>(lsHttpResponse.Content);
        }

        /// <summary>
        /// Looks the folder up by display name and creates it when the lookup returns null. The
        /// created folder is read from the create response, so its Id is usable at once by
        /// MoveEmailAsync and CreateEmailAsync.
        /// </summary>
        private async Task<MailFolder> GetGraphFolderAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, ExchangeEnvironmentName exchangeEnvironmentName, string folderName)
        {
            var graphFolder = await msGraphMailingAgent.GetMailFolderByDisplayNameAsync(clientId, tenantId, clientSecret, userId, folderName, exchangeEnvironmentName).ConfigureAwait(false);
            if (graphFolder == null)
            {
                var lsHttpResponse = await msGraphMailingAgent.CreateEmailFolderAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, folderName).ConfigureAwait(false);

                EnsureSuccessResponse(lsHttpResponse);
                graphFolder = JsonSerializer.Deserialize<MailFolder>(lsHttpResponse.Content);
            }

            return graphFolder;
        }

        /// <summary>
        /// Reads a single message by id; checking the response first means an error body is never
        /// parsed as a Message.
        /// </summary>
        [CLSCompliant(false)]
        public async Task<Microsoft.Graph.Message> GetEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId)
        {
            var lsHttpResponse = await msGraphMailingAgent.GetEmailAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, messageId).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);
            return JsonSerializer.Deserialize<Microsoft.Graph.Message>(lsHttpResponse.Content);
        }

        [CLSCompliant(false)]
        public async Task<Microsoft.Graph.Message> CreateEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, Microsoft.Graph.Message message, string folderName)
        {
            // Unlike the fetch path, a missing target folder is created first, so saving into a
            // new folder name succeeds.
            var graphFolder = await GetGraphFolderAsync(clientId, tenantId, clientSecret, userId, exchangeEnvironmentName, folderName).ConfigureAwait(false);
            // The message is created inside the resolved folder's id, and the returned Message is
            // read from the response, not copied from the input.
            var lsHttpResponse = await msGraphMailingAgent.CreateEmailAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, graphFolder.Id, message).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);
            return JsonSerializer.Deserialize<Microsoft.Graph.Message>(lsHttpResponse.Content);
        }

        /// <summary>
        /// Pass-through with no creation and no response check; callers get null when no folder
        /// matches, unlike GetGraphFolderAsync.
        /// </summary>
        [CLSCompliant(false)]
        public async Task<MailFolder> GetMailFolderByDisplayNameAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, string displayName, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            return await msGraphMailingAgent.GetMailFolderByDisplayNameAsync(clientId, tenantId, clientSecret, userId, displayName, exchangeEnvironmentName).ConfigureAwait(false);
        }

        /// <summary>
        /// Looks up a directory user by email address using only the app credentials, without the
        /// mailbox user id the other calls need.
        /// </summary>
        [CLSCompliant(false)]

        public async Task<Microsoft.Graph.User> GetUserByEmailAsync(Guid clientId, Guid tenantId, string clientSecret, string email, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            var lsHttpResponse = await msGraphMailingAgent.GetUserByEmailAddressAsync(
                clientId,
                tenantId,
                clientSecret,
                email,
                exchangeEnvironmentName
            ).ConfigureAwait(false);

            EnsureSuccessResponse(lsHttpResponse);

            return JsonSerializer.Deserialize<Microsoft.Graph.User>(lsHttpResponse.Content);
        }

        /// <summary>
        /// Fetches one attachment of a message and parses it as an ItemAttachment; the result is a
        /// ValueTask, so it should be awaited only once.
        /// </summary>
        [CLSCompliant(false)]
        public async ValueTask<ItemAttachment> GetItemAttachmentAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId, string attachmentId)
        {
            var lsHttpResponse = await msGraphMailingAgent.GetItemAttachmentAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, userId, messageId, attachmentId);

            EnsureSuccessResponse(lsHttpResponse);
            return JsonSerializer.Deserialize<ItemAttachment>(lsHttpResponse.Content);
        }

        /// <summary>
        /// Shared guard for every LsHttpResponse in this class: a failed status becomes a plain
        /// Exception whose message holds the status code and the raw response body. That body text
        /// is what the ErrorInvalidUser check in the test send relies on.
        /// </summary>
        private static void EnsureSuccessResponse(LsHttpResponse lsHttpResponse)
        {
            if (!lsHttpResponse.IsSuccess)
            {
                throw new Exception($"Microsoft Graph request failed with status code {lsHttpResponse.StatusCode}: {lsHttpResponse.Content}");
            }
        }
    }
}
