using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helpdesk.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.Helpdesk
{
    public partial class HelpdeskManager : IHelpdeskManager
    {
        private void SyncOutgoingAzureUser(HtblEmailAccountsCachedRow row, EmailAccount account)
        {
            if (row.ProtocolOutgoing == OutgoingMailProtocol.MsGraph)
            {
                Microsoft.Graph.User user = null;
                try
                {
                    user = msGraphMailing.GetUserByEmailAsync(account.ClientIdOutgoing.Value, account.TenantIdOutgoing.Value, account.ClientSecretOutgoing, account.Address, (ExchangeEnvironmentName)account.GraphEndpointOutgoing.GetValueOrDefault()).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    Logger.Info(StringTable.Get(1317077371));
                    DB.Instance.ExecuteNonQuery(StringTable.Get(1317018948) + scanConfig.SqlRepository.GetCurrentDateSql + StringTable.Get(1317077272), new IDbDataParameter[]
                    {
                        DB.Instance.NewDBParameter(StringTable.Get(1317019055), EmailError.GraphUserNotFound),
                        DB.Instance.NewDBParameter(StringTable.Get(1317018211), account.AccountId)
                    });
                }
                if (user != null)
                {
                    Guid userId;
                    account.AzureUserIdOutgoing = Guid.TryParse(user.Id, out userId) ? userId : (Guid?)null;
                }
            }
        }

        private bool IsPersonalAddress(EmailAccountAlias alias)
        {
            return helpdeskConfig.PersonalAccount.Address.ToLowerInvariant() == alias.Email.ToLowerInvariant();
        }

        private AttachmentMatch<Rebex.Mail.Attachment, int> MatchAttachment(Rebex.Mail.Attachment attachment)
        {
            return new AttachmentMatch<Rebex.Mail.Attachment, int>(attachment, ParseTicketId(attachment.FileName));
        }

        private async Task<(EmailAction, bool)> ProcessMailAsync(Rebex.Mail.MailMessage message, int ticketId, EmailAccount email, IDateTimeService dateTimeService)
        {
            MailFilterContext context = new MailFilterContext();
            context.Message = message;
            EmailAction action = EmailAction.None;
            bool processed = false;
            if ((int)DB.Instance.ExecuteScalar(StringTable.Get(1317120179), new object[] { DB.Instance.NewDBParameter(StringTable.Get(1317120370), ticketId) }) > 0)
            {
                return (action, processed);
            }
            using (DataTable records = DB.Instance.ExecuteDataset(StringTable.Get(1317120354), new object[] { DB.Instance.NewDBParameter(StringTable.Get(1317120370), ticketId) }))
            {
                if (records.Rows.Count > 0)
                {
                    int mergedId = Utils.FixDbNullInt(records.Rows[0][StringTable.Get(1317120303)]);
                    if (mergedId != 0)
                    {
                        ticketId = mergedId;
                        Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, $"{StringTable.Get(1317120274)}{mergedId}{StringTable.Get(1317120504)}{ticketId}", LoggingType.File);
                    }
                }
                else if (helpdeskConfig.RejectUnknownId)
                {
                    Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, StringTable.Get(1317120467), LoggingType.File);
                    action = GetEmailAction(email);
                }
                else
                {
                    TriState isMatch = (TriState)helpdeskConfig.BlacklistFilters.Any(context.MatchesFilter)
                        || helpdeskConfig.CombinedEmailFilter.IsMatch(context.Message, (AddNewClientType)helpdeskConfig.AddNewClient, helpdeskConfig.DomainFilters);
                    if (isMatch)
                    {
                        await ProcessMessageAsync(dateTimeService, new MailMessageInfo(context.Message)).ConfigureAwait(false);
                        Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, StringTable.Get(1317120416), LoggingType.File);
                        action = GetEmailAction(email);
                    }
                    else
                    {
                        processed = true;
                    }
                }
            }
            return (action, processed);
        }

        private async System.Threading.Tasks.Task ProcessTicketMailAsync(TicketMail mail, IDateTimeService dateTimeService)
        {
            try
            {
                int accountId = mail.Email.AccountId;
                string username = mail.Email.UsernameOutgoing;
                try
                {
                    mail = emailQueue.PopMailItem(accountId, username);
                    try
                    {
                        try
                        {
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Debug, string.Concat(StringTable.Get(1317126344), mail.HistId.ToString()), LoggingType.File);
                            Microsoft.Graph.Message graphMessage = MsGraphRebexMapper.MapToMsGraphMessage(mail.MailMessage);
                            EmailAccount account = mail.Email;
                            if (account.ClientIdIncoming.HasValue && account.TenantIdIncoming.HasValue && account.AzureUserIdIncoming.HasValue)
                            {
                                await msGraphMailing.SendEmailAsync(mail.Email.ClientIdIncoming.Value, mail.Email.TenantIdIncoming.Value, mail.Email.ClientSecretIncoming, mail.Email.AzureUserIdIncoming.Value, graphMessage, (ExchangeEnvironmentName)mail.Email.GraphEndpointIncoming.GetValueOrDefault()).ConfigureAwait(false);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Debug, ex, StringTable.Get(1317126304), LoggingType.File);
                        }
                        helpdeskLogging.LogEmailError(mail.Email.AccountId, EmailError.None, false, null);
                        if (mail.UpdateTicket)
                        {
                            DB.Instance.ExecuteNonQuery(StringTable.Get(1317126273), new IDbDataParameter[]
                            {
                                DB.Instance.NewDBParameter(StringTable.Get(1317118206), mail.TicketId),
                                DB.Instance.NewDBParameter(StringTable.Get(1317118190), 0)
                            });
                        }
                        if (mail.UpdateHistory)
                        {
                            UpdateHistoryStatus(mail.HistId, mail.TicketId, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        bool forceReply = false;
                        if (string.Equals(ex.Message, StringTable.Get(1317057912), StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (mail.Retries <= 3)
                            {
                                mail.Error = ex.Message;
                                TrackFailedEmail(mail);
                            }
                        }
                        else if (mail.TicketId != 0)
                        {
                            forceReply = true;
                            mail.Error = StringTable.Get(1317126432);
                            Logger.DBG(StringTable.Get(1317126604) + ex);
                        }
                        else
                        {
                            InsertNote(-1, mail.TicketId, string.Empty, mail.Error, string.Empty, NoteType.System, false, false, true, null, null);
                            Logger.Info(StringTable.Get(1317126560) + ex);
                        }
                        if (mail.TicketId != 0 && (mail.Retries >= 3 || forceReply))
                        {
                            using (DataTable ticket = DB.Instance.ExecuteDataset(StringTable.Get(1317126752), new object[] { DB.Instance.NewDBParameter(StringTable.Get(1317120370), mail.TicketId) }))
                            {
                                DataRow settings = DB.Instance.ExecuteDataset(StringTable.Get(1317130667), Array.Empty<object>()).Rows[0];
                                foreach (DataRow row in ticket.Rows)
                                {
                                    if (row[StringTable.Get(1317015884)].ToString() != Utils.FixDbNull<string>(settings[StringTable.Get(1317015884)]))
                                    {
                                        DB.Instance.ExecuteNonQuery(StringTable.Get(1317126702), new IDbDataParameter[]
                                        {
                                            DB.Instance.NewDBParameter(StringTable.Get(1317118206), mail.TicketId),
                                            DB.Instance.NewDBParameter(StringTable.Get(1317126851), helpdeskConfig.ClientReplyTicketState)
                                        });
                                    }
                                }
                            }
                            if (!string.IsNullOrWhiteSpace(mail.Error))
                            {
                                InsertNote(-1, mail.TicketId, string.Empty, mail.Error, string.Empty, NoteType.System, false, false, true, null, null);
                            }
                        }
                        if (mail != null && mail.UpdateHistory && mail.Retries >= 3)
                        {
                            UpdateHistoryStatus(mail.HistId, mail.TicketId, false);
                        }
                    }
                }
                catch (Exception)
                {
                    if (mail.UpdateHistory)
                    {
                        UpdateHistoryStatus(mail.HistId, mail.TicketId, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, StringTable.Get(1317126821));
            }
            finally
            {
                Thread.Sleep(50);
            }
            RetryFailedEmails(dateTimeService);
        }
    }
}
