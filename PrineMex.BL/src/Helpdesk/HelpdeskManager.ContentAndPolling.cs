/*
 * Builds the plain and HTML bodies of helpdesk emails from a ticket's note rows, and polls the
 * active mail accounts. BuildEmailContent walks the rows of a caller-supplied query. It turns each
 * note into a sender header, a cleaned body and an agent footer (through GetAgentFooter and
 * ReplaceIdPlaceholders), and chains the results into two strings. PollingThread loads the
 * settings, then runs ProcessAccountAsync for each active account; each account first retries
 * failed sends and then walks its receive folders by its incoming protocol. Failed sends live in
 * the shared emailQueue.FailedEmails list: TrackFailedEmail adds them, and RetryFailedEmails
 * requeues them or marks them failed through UpdateHistoryStatus.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

using Microsoft.Graph;

using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;

#nullable enable

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    #region Private voids
    /// <summary>
    /// All out values are set before the loop. With an empty query, or a query that returns no
    /// rows, the strings stay empty, agentId stays 0 and clientIsTechnician stays false. Each later
    /// row overwrites agentId, and overwrites bold when its value is non-blank.
    /// </summary>
    private void BuildEmailContent(string sqlCcQuery, UserType curType, EmailInfo ei, string subject, bool baseSubject,
        out string sCc, out string sBaseSubject, out string bold, out int agentId, out bool clientIsTechnician, int historyStatusFilter)
    {
        // An empty query skips the database and yields an empty table, so the loop never runs.
        // UpdateTime is the change time plus one second, so 10:00:00 is passed as 10:00:01.
        using var dtCc = string.IsNullOrEmpty(sqlCcQuery)
            ? new DataTable()
            : DB.Instance.ExecuteDataset(sqlCcQuery,
                DB.Instance.NewDBParameter("UpdateTime", ei.DateChanged.AddSeconds(1)),
                DB.Instance.NewDBParameter("TicketId", ei.TicketId),
                DB.Instance.NewDBParameter("NoteType", NoteType.Reply),
                DB.Instance.NewDBParameter("HistoryStatusFilter", historyStatusFilter));

        sCc = string.Empty;
        sBaseSubject = string.Empty;
        bold = string.Empty;
        agentId = 0;
        // True only while the first row is handled. That row's output starts the chain, and every
        // later row puts its own text in front of what earlier rows built.
        var mailMessage = true;
        // Counts rows so the last one can be recognised by comparing with Rows.Count.
        var counter = 0;

        clientIsTechnician = false;
        // The account whose address matches the sender, else the default account. It can still be
        // null, which the name and email lookups below check for.
        var account = helpdeskConfig.Accounts.FirstOrDefault(e => e.Address == ei.EmailFrom) ?? helpdeskConfig.DefaultAccount;
        foreach (DataRow dr in dtCc.Rows)
        {
            // Once any row's sender matches the client user, the flag stays true for the rest of
            // the loop.
            if (ei.ClientUserId == Utils.FixDbNullInt(dr["CcSenderUserId"])) clientIsTechnician = true;
            var sCcEmailAddress = Utils.FixDbNull<string>(dr["CcUserEmail"]);
            // The column name comes from StringTable.bfa, as do the header and separator strings
            // used below.
            var noteText = Utils.FixDbNull<string>(dr[StringTable.bfa(1317119821)]);
            var ccUserType = Utils.FixDbNullInt(dr["CcUserType"]);

            var ccUpdateTime = Utils.FixDbNullDateTime(dr["CcUpdatetime"]);
            var CcSender = Utils.FixDbNullInt(dr["CcSenderUserId"]);
            var rowAgentId = Utils.FixDbNullInt(dr["AgentId"]);
            var CcUserId = Utils.FixDbNullInt(dr["CcUserId"]);
            var userEmailAddress = Utils.FixDbNull<string>(dr["SenderEmail"]);
            var agentName = account == null ? string.Empty : account.DisplayName;
            var agentEmail = account == null ? string.Empty : account.Address;

            // For personal emails, or rows with no agent (AgentId 0), the sender's email address
            // is shown as the name. The Cc user's email becomes the shown address when there is no
            // agent, or when that email is one of the account's aliases.
            if (ei.IsPersonal || rowAgentId == 0)
            {
                agentName = userEmailAddress;
                if (rowAgentId == 0 || ((!string.IsNullOrWhiteSpace(userEmailAddress)) && (!string.IsNullOrEmpty(sCcEmailAddress)) && account.Aliases.Any(d => d.Email == sCcEmailAddress)))
                {
                    agentEmail = sCcEmailAddress!;
                }
            }
            else if (!string.IsNullOrEmpty(ei.AliasEmail) && account is not null)
            {
                // When the email was sent through an alias that the account lists, the alias
                // display name and address replace the account's own.
                if (account.Aliases.Any(e => e.Email == ei.AliasEmail))
                {
                    var emailAccountAlias = account.Aliases.First(e => e.Email == ei.AliasEmail);
                    if (emailAccountAlias is not null)
                    {
                        agentName = emailAccountAlias.Displayname;
                        agentEmail = emailAccountAlias.Email;
                    }
                }
            }

            var isLast = false;
            var ccHeaderText = string.Empty;
            var ccHeaderHtml = string.Empty;
            // The counter is incremented before the check, so with three rows the third row gives
            // counter 3 and is the last one.
            counter++;
            if (counter == dtCc.Rows.Count)
            {
                isLast = true;
            }

            // For a personal email the last row sets the shared helpdeskConfig.PersonalAccount.
            // The Cc address is used as the address and the sender email as the display name.
            if (isLast && ei.IsPersonal)
            {
                helpdeskConfig.PersonalAccount = new MailAddress(sCcEmailAddress, Utils.FixDbNull<string>(dr["SenderEmail"]));
            }

            // Rows whose Cc user id is 2 get an extra prefix in front of the header.
            var ccPrefix = CcUserId == 2 ? StringTable.bfa(1317139852) : string.Empty;
            // User types above 2, personal emails and rows with no agent show name and address.
            // Otherwise an agent missing from AllAgentList is shown only by the account's display
            // name.
            if ((int)curType > 2 || ei.IsPersonal || rowAgentId == 0)
            {
                ccHeaderText = ccPrefix + agentName + " (" + agentEmail + ")";
                ccHeaderHtml = ccPrefix + agentName + StringTable.bfa(1317140073) + agentEmail + StringTable.bfa(1317140061);
            }
            else
            {
                ccHeaderText = ccPrefix + (!ei.AllAgentList.Contains(rowAgentId) ? account.DisplayName : agentName + " (" + agentEmail + ")");
                ccHeaderHtml = ccPrefix + (!ei.AllAgentList.Contains(rowAgentId) ? account.DisplayName : agentName + StringTable.bfa(1317140073) + agentEmail + StringTable.bfa(1317140061));
            }

            var noteBody = string.Empty;
            var trimmedNote = string.Empty;
            var headerPrefix = string.Empty;
            var subjectText = string.Empty;
            // With these three styles neither branch below adds anything, so sCc and sBaseSubject
            // stay empty for every row.
            var skippedStyle = ei.Style is EmailStyle.EmailBox or EmailStyle.EmailClientOnly or EmailStyle.EmailAgentOnly;
            // Forwards and auto-replies get no agent footers.
            var skipFooter = ei.Type == HistoryType.Forward || ei.Type == HistoryType.AutoReply;

            // The last row with a non-blank subject leads with the subject. Any other row is added
            // only when the subject is blank or baseSubject is set, so a non-blank subject with
            // baseSubject false drops every row except the last.
            if (isLast && !string.IsNullOrWhiteSpace(subject))
            {
                if (!skippedStyle)
                {
                    // div and br tags are turned into <br> before CleanMessageBody, giving the
                    // plain-style text. The subject is closed with a rule.
                    subjectText = CleanMessageBody(subject.Replace("<div>", "<br>").Replace("</div>", "<br>").Replace("<br />", "<br>")).Trim() + "<hr />";
                    noteBody = CleanMessageBody(noteText.Replace("<div>", "<br>").Replace("</div>", "<br>").Replace("<br />", "<br>")).Trim();
                    // If the last row is also the first, nothing older is appended. Otherwise the
                    // text built by earlier rows follows this one.
                    sCc = subjectText + StringTable.bfa(1317139714) + ccHeaderText + StringTable.bfa(1317140038) + ccUpdateTime.ToString("G") + "<hr />" + noteBody +
                          (skipFooter ? string.Empty : GetAgentFooter(CcSender, true, ei, ei.TicketId)) + "<br>" +
                          (mailMessage ? string.Empty : sCc);

                    trimmedNote = noteText;
                    // Strips whitespace, then whole leading and trailing tags, one per pass and
                    // one tag kind after another. "<br /><div>Hi</div>" becomes "<div>Hi</div>",
                    // then "Hi</div>", then "Hi". With "<div><br />Hi" the <br /> loop has already
                    // finished when <div> is removed, so "<br />Hi" remains.
                    while (trimmedNote.Trim().StartsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(6, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().StartsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(5, trimmedNote.Trim().Length - 5);
                    }
                    while (trimmedNote.Trim().StartsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(6, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().EndsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().EndsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 5);
                    }
                    while (trimmedNote.Trim().EndsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 6);
                    }

                    // The HTML-style string uses the raw trimmed note, not CleanMessageBody, with
                    // the HTML form of the sender header.
                    sBaseSubject = "<hr />" + subject.Trim() + StringTable.bfa(1317140206) + ccHeaderHtml + StringTable.bfa(1317140213) + ccUpdateTime.ToString("G") + "<hr />" + trimmedNote +
                                   (skipFooter ? string.Empty : GetAgentFooter(CcSender, false, ei, ei.TicketId)) + "</div>" +
                                   (mailMessage ? string.Empty : "<hr />" + sBaseSubject);
                }
            }
            else if (string.IsNullOrWhiteSpace(subject) || baseSubject)
            {
                // Rows whose note is blank or only whitespace add nothing.
                if (!string.IsNullOrWhiteSpace(noteText.Trim()) && !skippedStyle)
                {
                    noteBody = CleanMessageBody(noteText.Replace("<div>", "<br>").Replace("</div>", "<br>").Replace("<br />", "<br>")).Trim();
                    // Only rows before the last get a header with sender and time; the last row's
                    // note is added bare.
                    if (!isLast)
                    {
                        headerPrefix = StringTable.bfa(1317139714) + ccHeaderText + StringTable.bfa(1317140038) + ccUpdateTime.ToString("G") + "<hr />";
                    }
                    // The footer is also left out for rows with no agent.
                    sCc = headerPrefix + noteBody +
                          (skipFooter || rowAgentId == 0 ? string.Empty : GetAgentFooter(CcSender, true, ei, ei.TicketId)) + "<br>" +
                          (mailMessage ? string.Empty : sCc);

                    // Same tag stripping as in the subject branch: leading <br />, <div>, </div>,
                    // then trailing ones.
                    trimmedNote = noteText;
                    while (trimmedNote.Trim().StartsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(6, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().StartsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(5, trimmedNote.Trim().Length - 5);
                    }
                    while (trimmedNote.Trim().StartsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(6, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().EndsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 6);
                    }
                    while (trimmedNote.Trim().EndsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 5);
                    }
                    while (trimmedNote.Trim().EndsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        trimmedNote = trimmedNote.Trim().Substring(0, trimmedNote.Trim().Length - 6);
                    }

                    // The HTML header here starts with a different string from the one in the
                    // subject branch.
                    if (!isLast)
                    {
                        headerPrefix = StringTable.bfa(1317139993) + ccHeaderHtml + StringTable.bfa(1317140213) + ccUpdateTime.ToString("G") + "<hr />";
                    }
                    // The newest row goes first. When the row is not the first, an extra string
                    // from the table is inserted before the closing string and the earlier
                    // sBaseSubject.
                    sBaseSubject = "<hr />" + headerPrefix + trimmedNote +
                                   (skipFooter || rowAgentId == 0 ? string.Empty : GetAgentFooter(CcSender, false, ei, ei.TicketId)) +
                                   (mailMessage ? string.Empty : StringTable.bfa(1317140455)) + StringTable.bfa(1317119773) + sBaseSubject;
                }
            }

            // From the second row on, every row's text is chained in front of the earlier rows'
            // text.
            if (mailMessage)
            {
                mailMessage = false;
            }

            // Ends as the sender of the last row.
            agentId = CcSender;
            // Column name from the string table; the last non-blank value becomes bold.
            var mailAgentId = Utils.FixDbNull<string>(dr[StringTable.bfa(1317119744)]);
            if (!string.IsNullOrWhiteSpace(mailAgentId)) bold = mailAgentId;
        }
    }
    #endregion

    /// <summary>
    /// Tab HelpdeskConfiguration, tests the outgoing email settings of an account.
    /// </summary>
    /// <param name="testData"></param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task TestEmailSettings(ICachedData<int> testData)
    {
        // Expects the account's OAuth settings to be present. Any failure while connecting,
        // drafting or sending reaches the caller as an exception.
        var email = testData.Data;

        var options = new ConnectionOptions(email.OAuth!.TenantId, email.OAuth.ClientId, email.OAuth.ClientSecret);
        // Connects, creates a draft for the account's email with the access token read from
        // options after connecting, and sends it. The provider is disposed when the method ends.
        using var provider = new MailProvider();

        await provider.ConnectAsyncMailed(options, email);

        await provider.CreateDraft(email.Email!, options.AccessToken);
        await provider.SendDraft(options.AccessToken);
    }

    /// <summary>
    /// Runs at the start of every account's processing, so a polling pass with several accounts
    /// calls it once per account.
    /// </summary>
    private void RetryFailedEmails(IDateTimeService dateTimeService)
    {
        // Verify any emails that failed to send.
        var itemsToStay = new List<TicketMail>();
        // A mail at 3 retries is marked SendingFailed and dropped. A mail past its due time is
        // requeued and dropped from this list. Anything else stays.
        foreach (var failedEmail in emailQueue.FailedEmails)
        {
            // If we've retried this mail three times and it's still failing, we need to remove the item.
            if (failedEmail.Retries == 3)
            {
                UpdateHistoryStatus(failedEmail.HistId, failedEmail.TicketId, false);
            }
            else if (dateTimeService.GetDatabaseDateTime() > failedEmail.Date)
            {
                // Example: Retries 2, due 10:00, database time 10:01. It gets Date 10:06 and
                // Retries 3 and is pushed again. If it fails again and is tracked, the next pass
                // marks it failed.
                failedEmail.Date = dateTimeService.GetDatabaseDateTime().AddMinutes(5);
                failedEmail.Retries++;
                emailQueue.PushMailItem(new TicketMail(failedEmail.Email,failedEmail.MailMessage,failedEmail.TicketId,failedEmail.HistId,
                    true,true,failedEmail.Date,failedEmail.Retries,null,failedEmail.Email.ProtocolOutgoing));
            }
            else
            {
                itemsToStay.Add(failedEmail);
            }
        }
        // The list is rebuilt after the loop instead of removing items while enumerating it.
        emailQueue.FailedEmails.Clear();
        emailQueue.FailedEmails.AddRange(itemsToStay);
    }

    /// <summary>
    /// Matches on HistId, so the same history entry is never tracked twice. A later failure of a
    /// tracked mail leaves the existing entry and its retry count as they are.
    /// </summary>
    private void TrackFailedEmail(TicketMail ticketMail)
    {
        // If we haven't seen this mail before in the list of failedTickets; add it to the list.
        if (emailQueue.FailedEmails.All(e => e.HistId != ticketMail.HistId)) emailQueue.FailedEmails.Add(ticketMail);
    }
    /// <summary>
    /// Writes DateSent or SendingFailed to the history row, then runs HistoryUpdate for the ticket
    /// after that status is stored.
    /// </summary>
    private static void UpdateHistoryStatus(int histId, int ticketId, bool success)
    {
        DB.Instance.ExecuteNonQuery(@"
        UPDATE TkHistory
        SET    StatusCode = @StatusCode
        WHERE  HistId = @HistId",
            DB.Instance.NewDBParameter("StatusCode",success ? HistoryStatus.DateSent : HistoryStatus.SendingFailed),
            DB.Instance.NewDBParameter("HistId",histId));

        DB.Instance.ExecuteNonQuery("exec HistoryUpdate @TicketId",
            DB.Instance.NewDBParameter("TicketId",ticketId));
    }


    #region Polling

    /// <summary>
    /// Inactive accounts are skipped.
    /// </summary>
    public async System.Threading.Tasks.Task PollingThread(
        IFolderConnecter folderConnecter,
        IMemoryHelper memoryHelper,
        IDateTimeService dateTimeService
    )
    {
        // Exceptions from loading settings or from any account's task are logged and swallowed, so
        // the caller never sees them.
        try
        {
            // Loads the helpdesk settings and accounts and reads the accounts' mailboxes.
            await StartSettingsAsync(folderConnecter, dateTimeService);

            // Get Email Accounts
            var emailAccounts = helpdeskConfig.Accounts.Where(account => account.Active)
                .ToList();

            // Process each individual email account
            var tasks = emailAccounts.Select(account => ProcessAccountAsync(folderConnecter, dateTimeService, account));
            // Waits for every account; if any fail, the exception it rethrows lands in the catch
            // below.
            await System.Threading.Tasks.Task.WhenAll(tasks);
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Failed to process Polling for the Helpdesk");
        }
    }

    private async System.Threading.Tasks.Task ProcessAccountAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount account)
    {
        // An unknown protocol throws, which ends up in PollingThread's log.
        switch (account.ProtocolIncoming)
        {
            case Protocol.MAPI:
                Logger.Debug($"MAPI Email account: {account.Address}");
                // Failed emails are retried before the mailbox is read, for each protocol alike.
                RetryFailedEmails(dateTimeService);
                await ProcessMailboxAsync(folderConnecter, dateTimeService, account);
                break;
            case Protocol.POP3:
                Logger.Debug($"POP3 Email account: {account.Address}");
                RetryFailedEmails(dateTimeService);
                await PollPop3AccountAsync(folderConnecter, dateTimeService, account);
                break;
            case Protocol.EWS:
                Logger.Debug($"EWS Email account: {account.Address}");
                RetryFailedEmails(dateTimeService);
                await PollEwsAccountAsync(folderConnecter, dateTimeService, account);
                break;
            default:
                throw new ArgumentOutOfRangeException();

        }

    }
    #endregion

    #region POP3 IMPLEMENTATION

    private async System.Threading.Tasks.Task PollPop3AccountAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount account)
    {
        // Folder names are lowercased, trimmed and deduplicated, so "Inbox " and "inbox" are
        // polled once.
        foreach (var receiveFolder in account.POPInbox.Select(e => e.ToLower().Trim())
                     .Distinct().ToList())
        {
            try
            {
                // Sanity checking
                if (account.POP3IncomingServer == null
                    || account.POPReceiveFolders == null
                    || account.POPArchiveFolder == null
                    || account.POPTrashFolder == null) continue;

                // Looks up the folder for this account and receive folder name.
                var folderClass = await folderConnecter.GetListedFolders(account.AccountId, receiveFolder);
            }
            catch (Exception ex)
            {
                // Logs the account's POP3 settings and moves on to the next folder.
                Logger.Info(ex, $"Email account= {account.Address}. POP3 receive folder;{receiveFolder}, POP3 :{account.POP3IncomingServer}, POP3 Archive :{account.POPArchiveFolder}," +
                                $" POP3 Trash :{account.POPTrashFolder}, POP3 Username {account.POP3UserName}, POP3 Mail Port :{account.POP3MailPort}");
                continue;
            }
            finally
            {
                // Runs for every folder, also after continue or an exception. An authorized POP
                // session is closed, then the SMTP provider is disconnected if it is connected,
                // otherwise the SMTP server if one is set.
                if (account.Pop is not null && account.Pop.State == Rebex.Net.Pop3State.Authorized)
                {
                    account.Pop.Close();

                    if (account.SmtpProvider is not null && account.SmtpProvider.State != MailProviderState.Disconnected)
                    {
                        await account.SmtpProvider.DisconnectAsync();
                    } else if (account.SmtpServer is not null)
                    {
                        await account.SmtpServer.DisconnectAsync();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Archive and Delete both delete the message by sequence number, and both log it as archived.
    /// Other actions do nothing. Errors are logged, not thrown.
    /// </summary>
    private static void DeletePop3Message(EmailAction emailAction, Pop3 conn, Pop3MessageInfo info,
        MailMessage msg)
    {
        try
        {
            if (emailAction == EmailAction.Archive || emailAction == EmailAction.Delete)
            {
                conn.Delete(info.SequenceNumber);
                Logger.LogSection(LogSection.Email, LogLevel.DEBUG_HIGH, "Successfully Archived - " + msg.Subject);
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Unable to Archive - " + msg.Subject);
        }
    }
    #endregion



    #region EWS IMPLEMENTATION
    /// <summary>
    /// Works like the POP3 loop, but without the incoming-server check.
    /// </summary>
    private async System.Threading.Tasks.Task PollEwsAccountAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount account)
    {
        foreach (var receiveFolder in account.POPInbox.Select(e => e.ToLower().Trim())
                     .Distinct().ToList())
        {
            // Folder names are normalised and deduplicated as in the POP3 loop.
            Logger.Debug($"Polling directory {receiveFolder} with EWS");
            try
            {
                // Sanity checking
                if (account.POPReceiveFolders == null || account.POPArchiveFolder == null || account.POPTrashFolder == null) continue;
                var folderClass = await folderConnecter.GetListedFolders(account.AccountId, receiveFolder);
            }
            catch (Exception ex)
            {
                Logger.Info(ex, $"Email account= {account.Address}. POP3 receive folder;{receiveFolder}, POP3 :{account.POP3IncomingServer}, POP3 Archive :{account.POPArchiveFolder}," +
                                $" POP3 Trash :{account.POPTrashFolder}, POP3 Username {account.POP3UserName}, POP3 Mail Port :{account.POP3MailPort}");
                continue;
            }
            finally
            {
                // Exchange containers are closed after each folder, whether the lookup succeeded
                // or not.
                if (account.Exchange is not null)
                {
                    account.Exchange.CloseContainers();
                }
            }

        }
    }

    /// <summary>
    /// Archive moves the item to the archive folder, Delete deletes it, and any other action moves
    /// it to trash. The success message is logged before the attempt.
    /// </summary>
    private static void MoveOrDeleteEwsItem(EmailAction emailAction, EwsMessageInfo info, Ews exchange, EwsFolderClass folderClass)
    {
        if (emailAction == EmailAction.Archive)
        {
            Logger.LogSection(LogSection.Email, LogLevel.DEBUG_HIGH, @$"Successfully Archived - {info.Subject}");
            try
            {
                exchange.MoveItem(info.Id, folderClass.ArchiveId);
            }
            // Could be a timeout too quick succession
            catch (Exception)
            {
                // Blocks the thread for 10 seconds and tries once more; a second failure
                // propagates to the caller.
                Thread.Sleep(10 * 1000);
                exchange.MoveItem(info.Id, folderClass.ArchiveId);
            }

        }
        else
        {
            Logger.LogSection(LogSection.Email, LogLevel.DEBUG_HIGH, @$"Successfully Trashed - {info.Subject}");
            try
            {
                if (emailAction == EmailAction.Delete)
                {
                    exchange.DeleteItem(info.Id);
                }
                else
                {
                    exchange.MoveItem(info.Id, folderClass.TrashId);
                }
            }
            // Could be a timeout too quick succession
            catch (Exception)
            {
                // Same single retry after 10 seconds for delete and trash.
                Thread.Sleep(10 * 1000);
                if (emailAction == EmailAction.Delete)
                {
                    exchange.DeleteItem(info.Id);
                }
                else
                {
                    exchange.MoveItem(info.Id, folderClass.TrashId);
                }
            }
        }
    }
    #endregion


    #region GRAPH IMPLEMENTATION

    /// <summary>
    /// Graph-region reader for accounts whose incoming protocol is MAPI, looping over the same
    /// normalised folder list.
    /// </summary>
    private async System.Threading.Tasks.Task ProcessMailboxAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService, EmailAccount account)
    {
        foreach (var receiveFolder in account.POPInbox.Select(e => e.ToLower().Trim())
                     .Distinct().ToList())
        {
            Logger.Debug($"Polling directory {receiveFolder}");
            try
            {
                // Sanity checking
                if (account.POPReceiveFolders == null || account.POPArchiveFolder == null || account.POPTrashFolder == null) continue;
                var folderClass = await folderConnecter.GetListedFolders(account.AccountId, receiveFolder);
            }
            catch (ServiceException ex)
            {

                // Graph service errors are logged with their Error detail, and the next folder is
                // tried.
                Logger.Info(ex, $"Failed to parse the GRAPH responses: \n Error:{ex.Error}");
                continue;

            }
            catch (Exception ex)
            {
                // Any other error is logged with the account's settings.
                Logger.Info(ex, $"Email account= {account.Address}. POP3 receive folder;{receiveFolder}, POP3 :{account.POP3IncomingServer}, POP3 Archive :{account.POPArchiveFolder}," +
                                $" POP3 Trash :{account.POPTrashFolder}, POP3 Username {account.POP3UserName}, POP3 Mail Port :{account.POP3MailPort}");
                continue;
            }
        }
    }

    #endregion


    #region Private voids
    /// <summary>
    /// Returns the footer for the agent who wrote a note, or an empty string if there is none or an
    /// error occurs. The fourth argument is placed into {TICKETID}, and BuildEmailContent passes
    /// the ticket id here.
    /// </summary>
    private string GetAgentFooter(int agentId, bool plainText, EmailInfo emailInfo, int ticketId)
    {
        try
        {
            // A user who is both a client and a Cc client, and not a related agent, gets no
            // footer.
            if (emailInfo.AllClientsUserId.Contains(agentId) &&
                emailInfo.AllCcClientsUserId.Contains(agentId) &&
                !emailInfo.AllRelatedAgentsUserId.Contains(agentId)) return string.Empty;
            var footerTemp = string.Empty;
            // Cached options for the agent; null when none are cached.
            var dataCacheRow = scanConfig.HtblAgentOptions.GetData(agentId);
            // TimeAndWorkedHours uses the agent's own footer, which is empty without a cached row.
            // PersonsOnly on a personal email uses the agent's footer unless it is blank or only
            // <br /> tags, in which case the configured footer is used. Every other case uses the
            // configured footer.
            if (helpdeskConfig.FooterType == FooterTypeEnum.TimeAndWorkedHours)
            {
                footerTemp = dataCacheRow == null ? string.Empty : dataCacheRow.Footer;
            }
            else if (helpdeskConfig.FooterType == FooterTypeEnum.PersonsOnly && emailInfo.IsPersonal)
            {
                if (dataCacheRow is null || string.IsNullOrWhiteSpace(dataCacheRow.Footer) ||
                    string.IsNullOrWhiteSpace(dataCacheRow.Footer.Replace("<br />", string.Empty)
                    .Trim()))
                {
                    footerTemp = helpdeskConfig.EmailFooter;
                }
                else
                {
                    footerTemp = dataCacheRow.Footer;
                }
            }
            else
            {
                footerTemp = helpdeskConfig.EmailFooter;
            }

            if (string.IsNullOrWhiteSpace(footerTemp)) return string.Empty;
            // The plain branch maps div and br tags to <br> and strips leading and trailing <br>
            // four characters at a time. "<div>Regards</div>" becomes "<br>Regards<br>" and then
            // "Regards".
            if (plainText)
            {
                footerTemp = footerTemp.Replace("<div>", "<br>").Replace("</div>", "<br>").Replace("<br />", "<br>");
                while (footerTemp.Trim().StartsWith("<br>", StringComparison.InvariantCultureIgnoreCase))
                {
                    footerTemp = footerTemp.Trim().Substring(4, footerTemp.Trim().Length - 4);
                }
                while (footerTemp.Trim().EndsWith("<br>", StringComparison.InvariantCultureIgnoreCase))
                {
                    footerTemp = footerTemp.Trim().Substring(0, footerTemp.Trim().Length - 4);
                }
                // Placeholders are filled before CleanMessageBody runs; the HTML result below is
                // not cleaned.
                return "<hr />" + CleanMessageBody(ReplaceIdPlaceholders(footerTemp, emailInfo.TicketId, ticketId));
            }

            // In the HTML branch, each pass removes one whole tag of the length it checked for.
            while (footerTemp.Trim().StartsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(6, footerTemp.Trim().Length - 6);
            }
            while (footerTemp.Trim().StartsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(5, footerTemp.Trim().Length - 5);
            }
            while (footerTemp.Trim().StartsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(6, footerTemp.Trim().Length - 6);
            }
            while (footerTemp.Trim().EndsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(0, footerTemp.Trim().Length - 6);
            }
            while (footerTemp.Trim().EndsWith("<div>", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(0, footerTemp.Trim().Length - 5);
            }
            while (footerTemp.Trim().EndsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
            {
                footerTemp = footerTemp.Trim().Substring(0, footerTemp.Trim().Length - 6);
            }
            return "<hr />" + ReplaceIdPlaceholders(footerTemp, emailInfo.TicketId, ticketId);
        }
        catch (Exception ex)
        {
            // Errors are logged and an empty footer is returned.
            Logger.DBG(ex, "Failed to retrieve the email footer: ");
        }

        return string.Empty;
    }
    /// <summary>
    /// Fills {TICKETNR} with ticketNumber and {TICKETID} with ticketId. Given 42, "Ticket
    /// {TICKETNR}" becomes "Ticket 42". On an exception the text is returned as far as it was
    /// replaced.
    /// </summary>
    private static string ReplaceIdPlaceholders(string txtIn, int ticketNumber, int ticketId)
    {
        try
        {
            txtIn = txtIn.Replace("{TICKETNR}", ticketNumber.ToString());
            txtIn = txtIn.Replace("{TICKETID}", ticketId.ToString());
        }
        catch (Exception ex)
        {
            Logger.DBG("[HELPDESK] Failed to replace ticket info: " + ex.ToString());
        }

        return txtIn;
    }
    private int ParseTicketId(string subject)
    {
        // Matches "[" + prefix + digits + "]", ignoring case, with a 200 ms timeout. The prefix
        // goes into the pattern as is, so any regex characters in it work as pattern syntax. With
        // prefix "TK", "Re: [TK1234] help" gives 1234. No match, or digits too large for an int,
        // gives 0. A timeout throws RegexMatchTimeoutException.
        return int.TryParse(Regex.Match(subject, @"(\[)" + helpdeskConfig.TicketIdPrefix + @"(\d+)(\])",
            RegexOptions.IgnoreCase,
            TimeSpan.FromMilliseconds(200)).Groups[2].Value, out var ticketId) ? ticketId : 0;
    }

    #endregion
}
