/*
 * Records helpdesk activity in the database. One method adds a note to a ticket and links it to a
 * history entry. Another turns a received email into a new ticket with its tasks, subscribers,
 * special-rule results and history. A third writes the history rows that special rules produce.
 * Data goes from the mail message or note arguments into SQL statements through DB.Instance and
 * then into HistoryManager.InsertHistory, whose returned id is used to patch the new history row.
 * Ticket defaults come from the shared helpdeskConfig field, and each history entry is written
 * only after the note or ticket row it points to exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Task = PrineMex.Domain.Helpdesk.Task;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    #region private methods

    /// <summary>
    /// Inserts a note row for ticket parentId, writes a matching history entry and returns the new
    /// note id, or 0 if any step throws. The note type, statechange and closestateusedefault decide
    /// which history type is written and what it carries.
    /// </summary>
    private int InsertNote(int teamId, int parentId, string subject, string body, string clientadress, NoteType type,
        bool statechange, bool assetused, bool closestateusedefault, DateTime? datetime, List<int> fileIds)
    {
        // Any exception from the database or history calls is caught below, logged, and turned
        // into a return value of 0, so callers must treat 0 as failure.
        try
        {
            int resultId;
            // When datetime is given, NoteTime is stored as passed; otherwise the database
            // server's UTC clock (getutcdate) sets it. The Subject column is filled from
            // clientadress; the subject argument is used only for the history row further down.
            if (datetime.HasValue)
                DB.Instance.ExecuteInsert(
                    @"INSERT tblHelpdeskNote (TeamId, TicketId, Subject, Body, Type, NoteTime, IsEdited) VALUES (@TeamId, @TicketId, @Subject, @Body, @Type, @NoteTime, 0)",
                    out resultId,
                    DB.Instance.NewDBParameter("@TicketId", parentId),
                    DB.Instance.NewDBParameter("@TeamId", teamId),
                    DB.Instance.NewDBParameter("@Subject", clientadress),
                    DB.Instance.NewDBParameter("@Body", body),
                    DB.Instance.NewDBParameter("@Type", type),
                    DB.Instance.NewDBParameter("@NoteTime", datetime.Value));
            else
                DB.Instance.ExecuteInsert(
                    @"INSERT tblHelpdeskNote (TeamId, TicketId, Subject, Body, Type, NoteTime, IsEdited) VALUES (@TeamId, @TicketId, @Subject, @Body, @Type, getutcdate(), 0)",
                    out resultId,
                    DB.Instance.NewDBParameter("@TicketId", parentId),
                    DB.Instance.NewDBParameter("@TeamId", teamId),
                    DB.Instance.NewDBParameter("@Subject", clientadress),
                    DB.Instance.NewDBParameter("@Body", body),
                    DB.Instance.NewDBParameter("@Type", type));

            // Reads back the stored NoteTime so the history entry carries the exact value the
            // database kept, which matters in the getutcdate case where the time is not known on
            // the client side.
            var noteTime = Utils.FixDbNullDateTime(DB.Instance.ExecuteScalar(@"SELECT NoteTime FROM tblHelpdeskNote WHERE Id = @Id",
                DB.Instance.NewDBParameter("@Id", resultId)));

            var historyId = 0;
            Logger.LogSection(LogSection._NONE, LogLevel.DEV_ERR, $"Created a note with the id : {resultId}, for the ticket with id : {parentId} and the type : {type}");
            // FILE notes get a bare history row written with direct SQL; every other type goes
            // through HistoryManager with a ticket snapshot.
            if (type != NoteType.FILE)
            {
                // Only the first row of this result is read below, so an empty result throws,
                // which ends in the catch and a return of 0.
                using var TData = DB.Instance.ExecuteDataset(@"SELECT tblUser.Name,tblUser.LastName,tblUser.Picture,tblUser.FromEmail,tblUser.FromEmailPath,tblUser.FromEmailPassword,tblUser.AccountId,tblUser.FromPublicFolder,tblUser.FromAutodiscover,tblUser.LastUpdateHour, tblUser.SMTPServerAddress,tblUser.SMTPServerPort,tblUser.UseSMTP, tblUser.SMTPEncryptedMethod, tblUser.SMTPAuthenticationType , tblUser.OAuthAccessToken, tblUser.OAuthExpiresOnUtc FROM tblUser WHERE tblUser.Id=(SELECT FromUserId FROM tblHelpdeskTicket WHERE Id=@Id)",
                    DB.Instance.NewDBParameter("@Id", parentId));

                // Client replies record TICKET_REOPEN. The two branches differ only in that
                // clientAddress: 1 is passed when closestateusedefault is true.
                if (type == NoteType.CLIENT_REPLY)
                {
                    if (closestateusedefault)
                    {
                        // Each field takes the stored value when it is non-zero and not null, else
                        // a config default. For example, a null Priority cell gives
                        // helpdeskConfig.DefaultPriority. TicketStateId has no config fallback
                        // here: it falls back to the same FixDbNullInt result.
                        var ticket = new Ticket
                        {
                            TeamId = Utils.FixDbNullInt(TData.Rows[0]["TeamId"]) != 0 ? Convert.ToInt32(TData.Rows[0]["TeamId"]) : helpdeskConfig.DefaultTicketTypeTeam,
                            TicketStateId = Utils.FixDbNullInt(TData.Rows[0]["TicketState"]) != 0 ? (int)TData.Rows[0]["TicketState"] : Utils.FixDbNullInt(TData.Rows[0]["TicketState"]),
                            TicketTypeId = Utils.FixDbNullInt(TData.Rows[0]["TicketTypeId"]) != 0 ? (int)TData.Rows[0]["TicketTypeId"] : helpdeskConfig.DefaultTicketType,
                            Priority = Utils.FixDbNullInt(TData.Rows[0]["Priority"]) != 0 ? (int)TData.Rows[0]["Priority"] : helpdeskConfig.DefaultPriority
                        };

                        // The agent is set on the snapshot only when the stored agent is non-zero,
                        // so the history carries no agent rather than agent 0.
                        var agentId = Utils.FixDbNullInt(TData.Rows[0]["AgentId"]) != 0
                            ? TData.Rows[0]["AgentId"]
                            : DBNull.Value;

                        if (agentId != DBNull.Value)
                            ticket.AgentId = (int)agentId;

                        // The note id and note time go into the history dictionary so the reopen
                        // entry can point at this note.
                        historyId = HistoryManager.InsertHistory(HistoryType.TICKET_REOPEN, parentId, HistoryManager.AddHistoryItemsToDictionary(ticket, noteId: resultId, noteTime: noteTime, clientAddress: 1), null, teamId);
                    }
                    else
                    {
                        var ticket = new Ticket
                        {
                            TeamId = Utils.FixDbNullInt(TData.Rows[0]["TeamId"]) != 0 ? (int)TData.Rows[0]["TeamId"] : helpdeskConfig.DefaultTicketTypeTeam,
                            TicketStateId = Utils.FixDbNullInt(TData.Rows[0]["TicketState"]) != 0 ? (int)TData.Rows[0]["TicketState"] : Utils.FixDbNullInt(TData.Rows[0]["TicketState"]),
                            TicketTypeId = Utils.FixDbNullInt(TData.Rows[0]["TicketTypeId"]) != 0 ? (int)TData.Rows[0]["TicketTypeId"] : helpdeskConfig.DefaultTicketType,
                            Priority = Utils.FixDbNullInt(TData.Rows[0]["Priority"]) != 0 ? (int)TData.Rows[0]["Priority"] : helpdeskConfig.DefaultPriority
                        };

                        var agentId = Utils.FixDbNullInt(TData.Rows[0]["AgentId"]) != 0
                            ? TData.Rows[0]["AgentId"]
                            : DBNull.Value;

                        if (agentId != DBNull.Value)
                            ticket.AgentId = (int)agentId;

                        historyId = HistoryManager.InsertHistory(HistoryType.TICKET_REOPEN, parentId, HistoryManager.AddHistoryItemsToDictionary(ticket, noteId: resultId, noteTime: noteTime), null, teamId);
                    }
                }
                else
                {
                    // For notes that are neither client replies nor files, a zero or null stored
                    // state falls back to helpdeskConfig.ClientReplyTicketState instead.
                    var ticket = new Ticket
                    {
                        TeamId = Utils.FixDbNullInt(TData.Rows[0]["TeamId"]) != 0 ? (int)TData.Rows[0]["TeamId"] : helpdeskConfig.DefaultTicketTypeTeam,
                        TicketStateId = Utils.FixDbNullInt(TData.Rows[0]["TicketState"]) != 0 ? (int)TData.Rows[0]["TicketState"] : helpdeskConfig.ClientReplyTicketState,
                        TicketTypeId = Utils.FixDbNullInt(TData.Rows[0]["TicketTypeId"]) != 0 ? (int)TData.Rows[0]["TicketTypeId"] : helpdeskConfig.DefaultTicketType,
                        Priority = Utils.FixDbNullInt(TData.Rows[0]["Priority"]) != 0 ? (int)TData.Rows[0]["Priority"] : helpdeskConfig.DefaultPriority
                    };

                    var agentId = Utils.FixDbNullInt(TData.Rows[0]["AgentId"]) != 0
                        ? TData.Rows[0]["AgentId"]
                        : DBNull.Value;

                    if (agentId != DBNull.Value)
                        ticket.AgentId = (int)agentId;

                    // statechange selects the asset-change reopen type; otherwise the entry is
                    // recorded as a client reply.
                    historyId = HistoryManager.InsertHistory(statechange ? HistoryType.TICKET_REOPEN_STATE_CHANGED_BECAUSE_OF_ASSET_CHANGE : HistoryType.TICKET_CLIENT_REPLY, parentId,
                        HistoryManager.AddHistoryItemsToDictionary(ticket, noteId: resultId, noteTime: noteTime), null, teamId);
                }
            }
            else
            {
                // Only Date, Type and TicketId are written, with type TICKET_ADD_FROM_EMAIL; the
                // note id and subject are added by the shared update below.
                DB.Instance.ExecuteNonQuery("INSERT INTO tblHistoryTicket (Date,Type,TicketId) VALUES (@NoteTime,@Type,@Id)",
                    DB.Instance.NewDBParameter("@NoteId", resultId),
                    DB.Instance.NewDBParameter("@AssetUsed", assetused),
                    DB.Instance.NewDBParameter("@Type", HistoryType.TICKET_ADD_FROM_EMAIL),
                    DB.Instance.NewDBParameter("@NoteTime", noteTime),
                    DB.Instance.NewDBParameter("@Id", parentId));

                // The history id is recovered as the highest history id for this ticket, which
                // relies on the row just inserted being the newest one.
                historyId =
                    Utils.FixDbNullInt(
                        DB.Instance.ExecuteScalar("SELECT MAX(Id) FROM tblHistoryTicket WHERE TicketId=@Id", DB.Instance.NewDBParameter("@Id", parentId)));
            }

            // A history id of 0 leaves nothing to link: the note id is still returned and only a
            // debug line is logged.
            if (historyId != 0)
            {
                // The history row's Body column receives the ticket id (parentId). Subject is
                // written only when a non-blank subject was passed, so a blank subject leaves that
                // column as the history insert left it.
                if (string.IsNullOrWhiteSpace(subject))
                    DB.Instance.ExecuteNonQuery(@"UPDATE tblHistoryTicket SET NoteId=@NoteId,Body=@Body WHERE Id=@Id",
                        DB.Instance.NewDBParameter("@Id", historyId),
                        DB.Instance.NewDBParameter("@NoteId", resultId),
                        DB.Instance.NewDBParameter("@Body", parentId));
                else
                {
                    // A subject over 500 characters is logged in full and then cut by
                    // MyStrings.Left; for example, a 620-character subject is stored as its first
                    // 500 characters.
                    if (subject.Length > 500)
                    {
                        Logger.LogSection(LogSection._NONE, LogLevel.DEV_ERR, "body: " + subject);
                    }
                    DB.Instance.ExecuteNonQuery(@"UPDATE tblHistoryTicket SET NoteId=@NoteId,Subject=@Subject,Body=@Body WHERE Id=@Id",
                        DB.Instance.NewDBParameter("@Id", historyId),
                        DB.Instance.NewDBParameter("@NoteId", resultId),
                        DB.Instance.NewDBParameter("@Subject", MyStrings.Left(subject, 500)),
                        DB.Instance.NewDBParameter("@Body", parentId));
                }
            }
            else
                Logger.DBG("Add History failed, (Ticket:" + resultId);

            return resultId;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Failed to create note");
        }
        return 0;
    }

    /// <summary>
    /// This method is used to parse a rebex mailmessage into a ticket/message.
    /// Checks the message for its To and CC adresses and adds them to a variable.
    /// Then it instantiates a ticket with all needed properties. 
    /// Uses the HTML body of the mailmessage, or else its text body, as the ticket description.
    /// Inserts the ticket together with its tasks and subscribers.
    /// Lastly it generates the history statements.
    /// </summary>
    /// <param name="msg">Rebex mailmessage</param>
    /// <param name="emailAccount">Emailaccount object of the account the mail was received on</param>
    /// <param name="fromUserId">Userid of the client that the email belongs to</param>
    /// <param name="time">Date the mailmessage was received</param>
    /// <param name="fileRepository">Repository used for the automatic assignment of the ticket</param>
    /// <returns>The id of the created ticket</returns>
    private int CreateTicketFromEmail(MailMessage msg, EmailAccount emailAccount, int fromUserId, DateTime time, ISqlRepository fileRepository)
    {
        // A blank subject is replaced on the message object itself, so the caller's msg is changed
        // too.
        if (string.IsNullOrWhiteSpace(msg.Subject))
            msg.Subject = "No subject";
        // Collects recipients from To, then CC, skipping addresses already collected and those
        // with an empty address. For example, To a@x plus CC a@x and b@x gives two entries.
        var addresses = new MailAddressCollection();
        foreach (MailAddress mailAddress in msg.To)
        {
            if (!addresses.Contains(mailAddress) && !string.IsNullOrWhiteSpace(mailAddress.Address))
                addresses.Add(mailAddress);
        }
        foreach (MailAddress mailAddress in msg.CC)
        {
            if (!addresses.Contains(mailAddress) && !string.IsNullOrWhiteSpace(mailAddress.Address))
                addresses.Add(mailAddress);
        }

        if (msg.Subject.Length > 500)
        {
            Logger.LogSection(LogSection._NONE, LogLevel.DEV_ERR, "Subject is >500: " + msg.Subject);
        }
        // Body prefers HTML, then plain text, then an empty string. AliasEmail is the first To
        // address only when it differs case-insensitively from the receiving account's address;
        // with no To addresses, or with a match, it is null. State 2 and Source 2 are fixed
        // values.
        var ticket = new Ticket
        {
            Body = msg.HasBodyHtml
                ? msg.BodyHtml
                : msg.HasBodyText
                    ? msg.BodyText
                    : string.Empty,
            Subject = MyStrings.Left(msg.Subject, 500),
            ReplySubject = MyStrings.Left(msg.Subject, 500),
            Priority = helpdeskConfig.DefaultPriority,
            TicketStateId = 2,
            FromUserId = fromUserId,
            AgentId = null,
            TeamId = helpdeskConfig.DefaultTicketTypeTeam,
            TicketTypeId = helpdeskConfig.DefaultTicketType,
            Source = 2,
            Flagged = false,
            AccountId = emailAccount.AccountId,
            ReplyAddress = msg.ReplyTo.ToString(),
            ToAddresses = addresses,
            ServiceChange = true,
            WebsiteChange = false,
            FlaggedDate = new DateTime(1900, 1, 1),
            TaskList = null,
            AliasEmail = msg.To.Count == 0 ? null : msg.To.First().Address.ToLower() == emailAccount.Address.ToLower() ? null : msg.To.First().Address
        };
        // Loads the sender's user row. fromUser stays null when no row matches, and the special
        // rules receive that null.
        using var sData = DB.Instance.ExecuteDataset(@"SELECT tblUser.Name,tblUser.LastName,tblUser.Picture,tblUser.FromEmail,tblUser.FromEmailPath,tblUser.FromEmailPassword,tblUser.AccountId,tblUser.FromPublicFolder,tblUser.FromAutodiscover,tblUser.LastUpdateHour, tblUser.SMTPServerAddress,tblUser.SMTPServerPort,tblUser.UseSMTP, tblUser.SMTPEncryptedMethod, tblUser.SMTPAuthenticationType , tblUser.OAuthAccessToken, tblUser.OAuthExpiresOnUtc FROM tblUser WHERE tblUser.Id=@FromUserId",
            DB.Instance.NewDBParameter("@FromUserId", fromUserId));

        var fromUser = sData.Rows.Count > 0 ? new User(sData.Rows[0]) : null;

        Logger.LogSection(LogSection._NONE, LogLevel.DEV_INFO, "Adding of ticket");

        // Maps the RuleId of each rule that hit to the changes it made; InsertHistoryGroups turns
        // this map into history later. Dictionary.Add throws if the same RuleId hits twice.
        var specialRuleSettingDictionary = new Dictionary<int, Dictionary<HistoryItem, object>>();
        var forward = false;
        // Rules run in config order and may change the ticket; a hit on a rule with
        // StopDispatching ends the loop, so later rules never see the ticket. The forward flag is
        // shared by ref across all rules.
        foreach (var specialRule in helpdeskConfig.SpecialRules)
        {
            var specialRuleRuleChangesDictionary = new Dictionary<HistoryItem, object>();
            var isRulContentHit = specialRule.Handle(ticket, fromUser, specialRuleRuleChangesDictionary, ref forward, helpdeskConfig.DefaultTicketTypeTeam);
            if (isRulContentHit)
            {
                specialRuleSettingDictionary.Add(specialRule.RuleId, specialRuleRuleChangesDictionary);
            }
            if (isRulContentHit && specialRule.StopDispatching)
            {
                break;
            }
        }
        var ticketId = 0;
        var checkAgent = false;
        Logger.LogSection(LogSection._NONE, LogLevel.DEV_INFO, ticket.AgentId.HasValue ? "Add ticket with predefined agent id" : "Auto assign is " + helpdeskConfig.AutoAssignEnabled);
        // Auto-assignment runs only when no rule set an agent and the feature is enabled. Its
        // result later decides whether an auto-assign history entry is written.
        if (!ticket.AgentId.HasValue && helpdeskConfig.AutoAssignEnabled)
            checkAgent = AutoAssignTicket(ticket, fileRepository);

        var newTicketState = string.Empty;
        // When enabled, the EmailOrigin result is stored in ExtraInformation; otherwise an empty
        // string is stored.
        if (helpdeskConfig.ShouldGetMailIpAdress)
        {
            newTicketState = EmailOrigin(msg);
        }

        var strSql = "INSERT tblHelpdeskTicket (Subject, ReplySubject, Priority,TicketState,FromUserId,AgentId,TicketTypeId,Source,Flagged,AccountId, ReplyEmailAddress, ServiceChange, WebsiteChange, FlaggedDate, [IsPersonal], [TeamId], [ExtraInformation], [AliasEmail]) VALUES (@Subject, @ReplySubject, @Priority,@TicketState,@FromUserId,@AgentId,@TicketTypeId,@Source,@Flagged,@AccountId, @ReplyEmailAddress, @ServiceChange, @WebsiteChange, @FlaggedDate, @IsPersonal, @TeamId, @ExtraInformation, @AliasEmail)";
        // Quotes are stripped after the rules ran. The stripped subject is also passed as
        // ReplySubject in the insert, so the object's ReplySubject value is not the one stored.
        ticket.Subject = StripQuotes(ticket.Subject);

        DB.Instance.ExecuteInsert(strSql, out ticketId,
            DB.Instance.NewDBParameter("@Subject", ticket.Subject),
            DB.Instance.NewDBParameter("@ReplySubject", ticket.Subject),
            DB.Instance.NewDBParameter("@Priority", ticket.Priority),
            DB.Instance.NewDBParameter("@TicketState", ticket.TicketStateId),
            DB.Instance.NewDBParameter("@FromUserId", ticket.FromUserId),
            DB.Instance.NewDBParameter("@AgentId", ticket.AgentId),
            DB.Instance.NewDBParameter("@TicketTypeId", ticket.TicketTypeId),
            DB.Instance.NewDBParameter("@Source", ticket.Source),
            DB.Instance.NewDBParameter("@Flagged", ticket.Flagged),
            DB.Instance.NewDBParameter("@AccountId", ticket.AccountId),
            DB.Instance.NewDBParameter("@ReplyEmailAddress", ticket.ReplyAddress),
            DB.Instance.NewDBParameter("@ServiceChange", ticket.ServiceChange),
            DB.Instance.NewDBParameter("@WebsiteChange", ticket.WebsiteChange),
            DB.Instance.NewDBParameter("@FlaggedDate", ticket.FlaggedDate),
            DB.Instance.NewDBParameter("@IsPersonal", (ticket.IsPersonal)),
            DB.Instance.NewDBParameter("@TeamId", ticket.TeamId),
            DB.Instance.NewDBParameter("@ExtraInformation", newTicketState),
            DB.Instance.NewDBParameter("@AliasEmail", ticket.AliasEmail));

        // TaskList starts as null in the initializer, so tasks are inserted only when a special
        // rule filled it.
        if (ticket.TaskList != null)
        {
            foreach (var task in ticket.TaskList)
            {
                // The booking title gets the ticket id appended; for example, "Call back" on
                // ticket 57 is stored as "Call back (ticket: 57)".
                DB.Instance.ExecuteNonQuery(
                    "INSERT INTO tblCalendarBookings (TicketId, Date,EndDate,Subject,Description,Finished,TaskTypeId,AllDay,ShowToTeam) VALUES (@Id,@Date,@EndDate,@TitleText,@Description,@Finished,@TypeId,@AllDay,@ShowToTeam)",
                    DB.Instance.NewDBParameter("@Id", ticketId), DB.Instance.NewDBParameter("@Date", task.Date),
                    DB.Instance.NewDBParameter("@EndDate", task.EndDate),
                    DB.Instance.NewDBParameter("@TitleText", task.Title + " (ticket: " + ticketId + ")"),
                    DB.Instance.NewDBParameter("@Description", task.Description),
                    DB.Instance.NewDBParameter("@Finished", 0), DB.Instance.NewDBParameter("@TypeId", task.TypeId),
                    DB.Instance.NewDBParameter("@AllDay", task.AllDay), DB.Instance.NewDBParameter("@ShowToTeam", task.ShowToTeam));
                // ExecuteNonQuery gives no id back, so the new booking id is found again by
                // matching every inserted column. The agent and team links below depend on this
                // id.
                var customId =
                    Utils.FixDbNullInt(DB.Instance.ExecuteScalar(
                        @"SELECT Id FROM tblCalendarBookings WHERE TicketId=@Id AND Date=@Date AND EndDate=@EndDate AND Subject=@TitleText AND Description=@Description AND Finished=@Finished AND TaskTypeId=@TypeId AND AllDay=@AllDay AND ShowToTeam=@ShowToTeam",
                        DB.Instance.NewDBParameter("@Id", ticketId), DB.Instance.NewDBParameter("@Date", task.Date),
                        DB.Instance.NewDBParameter("@EndDate", task.EndDate),
                        DB.Instance.NewDBParameter("@TitleText", task.Title + " (ticket: " + ticketId + ")"),
                        DB.Instance.NewDBParameter("@Description", task.Description),
                        DB.Instance.NewDBParameter("@Finished", 0), DB.Instance.NewDBParameter("@TypeId", task.TypeId),
                        DB.Instance.NewDBParameter("@AllDay", task.AllDay), DB.Instance.NewDBParameter("@ShowToTeam", task.ShowToTeam)));
                // ReSharper disable once PossibleMultipleEnumeration
                foreach (var pair in task.AgentDic)
                {
                    // Links each agent to the booking, storing the dictionary value as the
                    // Confirmed flag.
                    DB.Instance.ExecuteNonQuery(
                        "INSERT INTO tblCalendarAgents (TaskId, AgentId,Confirmed) VALUES (@CustomId,@Key,@Value)",
                        DB.Instance.NewDBParameter("@CustomId", customId), DB.Instance.NewDBParameter("@Key", pair.Key),
                        DB.Instance.NewDBParameter("@Value", pair.Value));
                }
                // ReSharper disable once PossibleMultipleEnumeration
                foreach (var pair in task.TeamDic)
                {
                    // Links each team to the booking, storing the dictionary value as the
                    // Confirmed flag.
                    DB.Instance.ExecuteNonQuery(
                        "INSERT INTO tblCalendarTeams (TaskId, TeamId,Confirmed) VALUES (@CustomId,@Key,@Value)",
                        DB.Instance.NewDBParameter("@CustomId", customId), DB.Instance.NewDBParameter("@Key", pair.Key),
                        DB.Instance.NewDBParameter("@Value", pair.Value));
                }
            }
        }
        // Subscribers are never set in the initializer, so they are inserted only when a special
        // rule added them.
        if (ticket.SubscriberIdList != null)
        {
            foreach (var i in ticket.SubscriberIdList)
            {
                DB.Instance.ExecuteNonQuery(
                    @"INSERT INTO tblHelpdeskTicketSubscribers (TicketId, FromUserId) VALUES (@TicketId,@FromUserId)",
                    DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@FromUserId", i));
            }
        }
        var historyId = 0;
        Logger.LogSection(LogSection._NONE, LogLevel.DEV_INFO, $"Insert ticket 0, with type {HistoryType.TICKET_ADD_FROM_EMAIL}.");
        // The creation entry comes first. historyId is overwritten if an auto-assign entry
        // follows, so the Body update below targets the last entry written.
        historyId = HistoryManager.InsertHistory(HistoryType.TICKET_ADD_FROM_EMAIL, ticketId, HistoryManager.AddHistoryItemsToDictionary(ticket), null, fromUserId);
        // The auto-assign entry is written only when AutoAssignTicket returned true and an agent
        // actually ended up on the ticket.
        if (checkAgent)
        {
            if (ticket.AgentId.HasValue)
            {
                historyId = HistoryManager.InsertHistory(HistoryType.TICKET_ASSIGN_AUTO, ticketId,
                    HistoryManager.AddHistoryItemsToDictionary(ticket, fromUserId, null, null, null, true), null, -1);
            }
        }

        // Rule history is written after the creation and assignment entries, stamped with the
        // mail's received time.
        InsertHistoryGroups(specialRuleSettingDictionary, ticketId, forward, time);

        if (historyId != 0)
        {
            // Stores the ticket id in the Body column of the last history entry, as InsertNote
            // does for notes.
            DB.Instance.ExecuteNonQuery(@"UPDATE tblHistoryTicket SET Body = @Body WHERE Id=@Id",
                DB.Instance.NewDBParameter("@Id", historyId), DB.Instance.NewDBParameter("@Body", ticketId));
        }
        // Writes the team again after the history steps; a team id of 0 skips the update.
        if (ticket.TeamId != 0)
        {
            DB.Instance.ExecuteNonQuery(@"UPDATE tblHelpdeskTicket SET TeamId = @TeamId WHERE Id=@Id", DB.Instance.NewDBParameter("@Id", ticketId), DB.Instance.NewDBParameter("@TeamId", ticket.TeamId));
        }

        // Unlike InsertNote, this method has no catch, so database or rule exceptions reach the
        // caller, and no ticket id is returned in that case.
        return ticketId;
    }

    /// <summary>
    /// For each rule that hit, writes one history entry per changed item through WriteHistoryEntry.
    /// When forward is set, it also writes a forward-auto-response entry naming the rule id.
    /// forward is a single flag for the whole mail, so it adds that entry for every rule that hit,
    /// not only the one that set it.
    /// </summary>
    private static void InsertHistoryGroups(Dictionary<int, Dictionary<HistoryItem, object>> specialRuleSettingDictionary, int ticketId, bool forward, DateTime time)
    {
        foreach (var pair in specialRuleSettingDictionary)
        {
            foreach (var item in pair.Value)
            {
                // A fresh dictionary for each item keeps one item's translated values out of the
                // next item's entry.
                var translationDictionary = new Dictionary<HistoryItem, object>();
                WriteHistoryEntry(item, translationDictionary, pair, ticketId, time);
            }
            if (forward)
            {
                // The forward entry carries only the rule id; its user id is -1 and its date is
                // the mail's received time.
                var translationDictionary = new Dictionary<HistoryItem, object>
                    {
                        {HistoryItem.SPECIALRULE, pair.Key}
                    };
                HistoryManager.InsertHistory(HistoryType.TICKET_SPECIAL_RULE_FORWARD_CLIENT_AUTO_RESPONSE, ticketId, translationDictionary, time, -1);
            }
        }
    }
    #endregion
}
