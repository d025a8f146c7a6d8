/*
 * Runs the automatic ticket-closing rules stored in TicketsAutoClose. For each rule, it finds
 * tickets of the rule's type and team whose ClosedDateTime has passed one of three cumulative hour
 * thresholds: a closing notice, a follow-up notice, or removal. It records each outcome in
 * EmailCustomResponseDay, ForwardEmailCopy, TicketsLog and the ticket history. Notices are first
 * gathered into a dictionary keyed by ticket id. That dictionary is then drained one entry at a
 * time to build a Rebex MailMessage with history text, an optional interface link, CC users,
 * attachments and the ticket's sending account, and the message is pushed onto emailQueue. Notices
 * and mails are produced only when a default account is configured. Once every rule is done,
 * pending mail is retried.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;

using Attachment = Rebex.Mail.Attachment;
using LinkedResource = Rebex.Mail.LinkedResource;
using MailMessage = Rebex.Mail.MailMessage;


//hide CLS warnings
#pragma warning disable 3008

using Strings = PrineMex.Utilities.Strings;

namespace PrineMex.BL.Helpdesk
{
  /// <summary>
  /// Takes care of tickets.
  /// </summary>
  public partial class HelpdeskManager : IHelpdeskManager
  {
    /// <summary>
    /// Everything except the final retry runs synchronously against DB.Instance. folderConnecter is
    /// used only when attachment rows exist, and dateTimeService supplies the timestamp stored on
    /// each queued mail.
    /// </summary>
    private async System.Threading.Tasks.Task CheckForTicketClosingCondition(IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
    {
      Logger.LogSection(LogSection.Helpdesk, LogLevel.Info, @"CheckForTicketClosingCondition()", LoggingType.General);
      // Declared outside the rule loop, so the same dictionary is shared by every rule. The send
      // loop empties it for each rule, but only when a default account is configured.
      // Dictionary.Add throws if a ticket id is already in it. That could happen if a ticket stays
      // in the dictionary from an earlier rule; a ticket matching both queries is stored once, by key.
      Dictionary <int, TicketClosingClass> autoCloseTicketIds = new Dictionary<int, TicketClosingClass>();
      // Each row is one rule, scoped by TicketTypeId and TeamId. A rule runs its queries,
      // deletions and mail sending before the next row is read.
      foreach (DataRow item in DB.Instance.ExecuteDataset("SELECT TicketsAutoClose.*  FROM  TicketsAutoClose ").Rows)
      {
        int ticketTypeId = Utils.FixDbNullInt(item["TicketTypeId"]);
        int teamId = Utils.FixDbNullInt(item["TeamId"]);
        bool email = Utils.FixDbNull<bool>(item["Email"]);
        bool noteEmail = Utils.FixDbNull<bool>(item["NoteEmail"]);

        bool usecustomresponsedayemail = false;
        bool usecustomresponsenotedayemail = false;

        // Each period is stored as a count plus a flag, and a set flag multiplies the count by 24.
        // For example, ClosingDays 3 gives 72 when IsClosingDaysHours is true and 3 when it is
        // false.
        var dayIn = (Convert.ToInt32(item["ClosingDays"]) * (Convert.ToBoolean(item["IsClosingDaysHours"]) ? 24 : 1));
        var warningIn = (Convert.ToInt32(item["WarningDays"])) * (Convert.ToBoolean(item["IsWarningDaysHours"]) ? 24 : 1);
        var deleteIn = (Convert.ToInt32(item["DeleteDays"])) * (Convert.ToBoolean(item["IsDeleteDaysHours"]) ? 24 : 1);
        var hours = dayIn;
        // The thresholds are cumulative. With closing 72, warning 24 and delete 48, a first notice
        // is due at 72 hours after ClosedDateTime, a follow-up from 96 hours, and removal from 144
        // hours.
        var lookUpHoursCloseDay = hours + warningIn;
        var lookUpHoursDeleteDay = hours + warningIn + deleteIn;
        // Picks tickets of this type and team whose state is not 3 and whose ClosedDateTime is at
        // least @LookUpHourCloseDay hours before the current UTC time. ISNULL maps a missing team
        // to 0, so a rule with TeamId 0 matches tickets without a team.
        var queryCloseTicket =
          @"SELECT DISTINCT EmailCustomResponseDay.TicketId, Tickets.UserId, EmailCustomResponseDay.Email, EmailCustomResponseDay.EmailAddress FROM EmailCustomResponseDay, Tickets WHERE EmailCustomResponseDay.TicketId = Tickets.TicketId AND Tickets.TicketTypeId = @TicketTypeId AND Tickets.TicketStateId <> 3 AND Tickets.ClosedDateTime <= DATEADD(HOUR, -@LookUpHourCloseDay, GETUTCDATE()) AND ISNULL(Tickets.TeamId, 0) = @TeamId";
        // The upper bound is added only when deleteIn is positive, so tickets already past the
        // removal threshold get no follow-up notice. With deleteIn 0 the window has no end.
        var queryInformUser =
          @"SELECT DISTINCT EmailCustomResponseDay.TicketId, Tickets.UserId, EmailCustomResponseDay.Email, EmailCustomResponseDay.EmailAddress FROM EmailCustomResponseDay, Tickets WHERE EmailCustomResponseDay.TicketId = Tickets.TicketId AND Tickets.TicketTypeId = @TicketTypeId AND Tickets.TicketStateId <> 3 AND Tickets.ClosedDateTime <= DATEADD(HOUR, -@LookUpHourInformUser, GETUTCDATE()) AND ISNULL(Tickets.TeamId, 0) = @TeamId"
          + (deleteIn > 0 ? " AND Tickets.ClosedDateTime > DATEADD(HOUR, -@LookUpHourDeleteDay, GETUTCDATE())" : string.Empty);
        // Uses the same filters with the full cumulative threshold and returns only ticket ids,
        // because removal needs no recipient.
        var queryDeleteTicket =
          "SELECT DISTINCT EmailCustomResponseDay.TicketId FROM EmailCustomResponseDay, Tickets WHERE EmailCustomResponseDay.TicketId = Tickets.TicketId AND Tickets.TicketTypeId = @TicketTypeId AND Tickets.TicketStateId <> 3 AND Tickets.ClosedDateTime <= DATEADD(HOUR, -@LookUpHourDeleteDay, GETUTCDATE()) AND ISNULL(Tickets.TeamId, 0) = @TeamId";

        //CloseTicket
        if (helpdeskConfig.DefaultAccount != null)
        {
          // A rule with Email set produces the first notice. Sent is set to 1 in
          // EmailCustomResponseDay before the ticket is queued. The recipient is the Email column,
          // or EmailAddress when Email is blank.
          if (email)
          {
            foreach (DataRow row in DB.Instance.ExecuteDataset(queryCloseTicket, DB.Instance.NewDBParameter("@TicketTypeId", ticketTypeId), DB.Instance.NewDBParameter("@LookUpHourCloseDay", hours), DB.Instance.NewDBParameter("@LookUpHourInformUser", lookUpHoursCloseDay), DB.Instance.NewDBParameter("@TeamId", teamId)).Rows)
            {
              var ticketId = Utils.FixDbNullInt(row["TicketId"]);
              DB.Instance.ExecuteNonQuery("UPDATE EmailCustomResponseDay SET EmailCustomResponseDay.Sent = @UpdateOperation WHERE EmailCustomResponseDay.TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 1));
              autoCloseTicketIds.Add(ticketId, new TicketClosingClass(1, Utils.FixDbNullInt(row["UserId"]), string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(row["Email"])) ? Utils.FixDbNull<string>(row["EmailAddress"]) : Utils.FixDbNull<string>(row["Email"]), usecustomresponsedayemail));
            }
          }
          // A rule with NoteEmail set produces the follow-up notice, and Sent becomes 2.
          if (noteEmail)
          {
            foreach (DataRow row in DB.Instance.ExecuteDataset(queryInformUser, DB.Instance.NewDBParameter("@TicketTypeId", ticketTypeId), DB.Instance.NewDBParameter("@LookUpHourInformUser", lookUpHoursCloseDay), DB.Instance.NewDBParameter("@LookUpHourDeleteDay", lookUpHoursDeleteDay), DB.Instance.NewDBParameter("@TeamId", teamId)).Rows)
            {
              var ticketId = Utils.FixDbNullInt(row["TicketId"]);
              DB.Instance.ExecuteNonQuery("UPDATE EmailCustomResponseDay SET EmailCustomResponseDay.Sent = @UpdateOperation WHERE EmailCustomResponseDay.TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 2));
              // The indexer replaces any entry already stored for this ticket in this rule, so a
              // ticket matching both queries ends with one mode-2 entry and gets one mail.
              autoCloseTicketIds[ticketId] = new TicketClosingClass(2, Utils.FixDbNullInt(row["UserId"]), string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(row["Email"])) ? Utils.FixDbNull<string>(row["EmailAddress"]) : Utils.FixDbNull<string>(row["Email"]), usecustomresponsenotedayemail);
            }
          }
        }
        //DeleteTicket
        foreach (DataRow delete in DB.Instance.ExecuteDataset(queryDeleteTicket, DB.Instance.NewDBParameter("@TicketTypeId", ticketTypeId), DB.Instance.NewDBParameter("@LookUpHourDeleteDay", lookUpHoursDeleteDay), DB.Instance.NewDBParameter("@TeamId", teamId)).Rows)
        {
          // updateEmailCheckId stays 0 unless a history row is inserted below, and 0 is read as
          // "no history row" when choosing the follow-up write.
          var ticketId = Utils.FixDbNullInt(delete["TicketId"]);
          var updateEmailCheckId = 0;
          var monitorHasEmail = false;
          // The scan stops at the first ForwardEmailCopy address that IsRecipientEligible accepts,
          // so a single eligible address is enough to treat the ticket as monitored.
          foreach (DataRow dataRow1 in DB.Instance.ExecuteDataset("SELECT Email FROM ForwardEmailCopy WHERE Email IS NOT NULL AND TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId)).Rows)
          {
            if (IsRecipientEligible(dataRow1))
            {
              monitorHasEmail = true;
              break;
            }
          }
          if (monitorHasEmail)
          {
            // Monitored tickets get a TicketsLog entry with reason -1, subject "Auto ticket close"
            // and operation 2 before the history row is written.
            DB.Instance.ExecuteNonQuery("INSERT INTO TicketsLog (TicketId, Reason, Subject, UpdateOperation) values (@TicketId, @Reason, @Subject, @UpdateOperation)", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@Reason", -1), DB.Instance.NewDBParameter("@UserEmail", null), DB.Instance.NewDBParameter("@Subject", "Auto ticket close"), DB.Instance.NewDBParameter("@UpdateOperation", 2));
          }
          // Row 0 of the ticket history supplies priority, team and agent. A zero priority falls
          // back to DefaultPriority, and a zero team falls back to DefaultTicketTypeTeam.
          using (var ticketDtbl = scanConfig.SqlRepository.GetHistoryForTicket(DB.Instance, ticketId))
          {
            Ticket ticket = new Ticket
                            {
                              TicketStateId = 1,
                              TicketTypeId = ticketTypeId,
                              Priority = (Utils.FixDbNullInt(ticketDtbl.Rows[0]["Priority"]) != 0) ? (int)ticketDtbl.Rows[0]["Priority"] : helpdeskConfig.DefaultPriority,
                              TeamId = Utils.FixDbNullInt(ticketDtbl.Rows[0]["TeamId"]) != 0 ? Convert.ToInt32(ticketDtbl.Rows[0]["TeamId"]) : helpdeskConfig.DefaultTicketTypeTeam
                            };
            // The agent is copied into the ticket only when the stored AgentId is non-zero.
            // Otherwise AgentId is left at its default.
            object agent = Utils.FixDbNullInt(ticketDtbl.Rows[0]["AgentId"]) != 0 ? ticketDtbl.Rows[0]["AgentId"] : DBNull.Value;
            if (agent != DBNull.Value)
            {
              ticket.AgentId = (int)agent;
            }
            // The history type depends on whether a monitor address qualified. The returned id
            // decides which of the three writes below runs.
            updateEmailCheckId = HistoryManager.InsertHistory((monitorHasEmail ? HistoryType.AutoTicketCloseDeleteTicketMonitorOptionIsON : HistoryType.AutoTicketCloseDeleteTicket), ticketId, HistoryManager.AddHistoryItemsToDictionary(ticket));
          }
          // Outcome table. Monitored with history: the ticket's ForwardEmailCopy rows are linked
          // to the new history id. Not monitored with history: a new ForwardEmailCopy row with
          // operation 3 is inserted. No history row, monitored or not: Sent is set to 3.
          if (monitorHasEmail)
          {
            if (updateEmailCheckId != 0)
            {
              DB.Instance.ExecuteNonQuery("UPDATE ForwardEmailCopy SET HistoryId = @HistoryId WHERE TicketId = @TicketId AND Email IS NOT NULL", DB.Instance.NewDBParameter("@HistoryId", updateEmailCheckId), DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 3));
            }
            else
            {
              DB.Instance.ExecuteNonQuery("UPDATE EmailCustomResponseDay SET EmailCustomResponseDay.Sent = @UpdateOperation WHERE EmailCustomResponseDay.TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 3));
            }
          }
          else if (updateEmailCheckId != 0)
          {
            DB.Instance.ExecuteNonQuery("INSERT INTO ForwardEmailCopy (HistoryId, TicketId, UpdateOperation) values (@HistoryId, @TicketId, @UpdateOperation)", DB.Instance.NewDBParameter("@HistoryId", updateEmailCheckId), DB.Instance.NewDBParameter("@TeamId", 1), DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 3));
          }
          else
          {
            DB.Instance.ExecuteNonQuery("UPDATE EmailCustomResponseDay SET EmailCustomResponseDay.Sent = @UpdateOperation WHERE EmailCustomResponseDay.TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@UpdateOperation", 3));
          }
        }
        //End
        if (helpdeskConfig.DefaultAccount != null)
        {
          // The count is read once, because each pass removes the first entry. Three queued
          // tickets give three passes and leave the dictionary empty.
          int count = autoCloseTicketIds.Count;
          for (int i = 0; i < count; i++)
          {
            MailMessage message = new MailMessage();
            string plRep = string.Empty, htmlRep = string.Empty;
            string htmlBody = string.Empty, plBody = string.Empty;
            string reason = string.Empty, plRepReason = string.Empty;
            string htmlRepResp = string.Empty, plRepResp = string.Empty;
            string msgId = string.Empty;

            // The templates default to the rule row's texts. Users with a language other than 0 or
            // 1 get the Lang table's texts instead, when a row for that language exists.
            htmlRepResp = item["EmailCustomResponse"].ToString();
            plRepResp = item["PlainTextEmailResponse"].ToString();

            KeyValuePair<int, TicketClosingClass> cur = autoCloseTicketIds.First();
            autoCloseTicketIds.Remove(cur.Key);
            int closingMode = cur.Value.AutoCloseId;
            // A subject over 500 characters is logged and then cut to its first 500 characters by
            // Left.
            if (cur.Value.Subject.Length > 500)
              Logger.LogSection(LogSection.Helpdesk, LogLevel.EmergencyError, "Error ticket subject is too long.. blankid. " + cur.Value.Subject, LoggingType.General);
            string subject = Strings.MyStrings.Left(cur.Value.Subject, 500);
            int userId = cur.Value.UserId;

            int ticketId = cur.Key;

            bool addToHistory = cur.Value.AddHistory;

            // A user with no row or no language yields 0, which keeps the rule's templates.
            int ticketReasonLanguage = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT Users.Language FROM Users WHERE Users.UserId = @UserId", DB.Instance.NewDBParameter("@UserId", userId)));

            if ((ticketReasonLanguage != 1) && (ticketReasonLanguage != 0))
            {
              using (var languageTable = DB.Instance.ExecuteDataset("SELECT lang_id, lang_email_teamtickets_long AS EmailCustomResponse, lang_email_teamtickets_short AS PlainTextEmailResponse FROM dbo.Lang WHERE  lang_id = @langID", DB.Instance.NewDBParameter("@langID", ticketReasonLanguage)))
              {
                if (languageTable.Rows.Count > 0)
                {
                  htmlRepResp = languageTable.Rows[0]["EmailCustomResponse"].ToString();
                  plRepResp = languageTable.Rows[0]["PlainTextEmailResponse"].ToString();
                }
              }
            }
            // The Minimal, Compact and Custom styles skip this block, so their messages get no
            // body, subject or InReplyTo here. Only the default style builds the text below.
            switch (helpdeskConfig.EmailStyle)
            {
              case EmailStyle.Minimal:
              case EmailStyle.Compact:
              case EmailStyle.Custom:
                break;
              default:
                // The HTML part starts with a CDATA opener and the configured divider. The plain
                // part starts with the divider alone.
                htmlRep = "<![CDATA[" + helpdeskConfig.Divider + "<br />";
                plRep = helpdeskConfig.Divider;
                if (addToHistory)
                {
                  // Notes of type MonitorHasNotEmail are left out. Rows come in HistoryId order,
                  // and each text is prepended, so the newest note appears first: notes A then B
                  // give "B…A".
                  var ticketHistory = DB.Instance.ExecuteDataset("SELECT HistoryId, NoteTypeId, Text, EmailTo, EmailCc FROM vTicketHistory WHERE TicketId = @TicketId AND NoteTypeId <> @NoteTypeId ORDER BY HistoryId", DB.Instance.NewDBParameter("@TicketId", ticketId), DB.Instance.NewDBParameter("@NoteTypeId", (int)NoteType.MonitorHasNotEmail));
                  foreach (DataRow history in ticketHistory.Rows)
                  {
                    var htmlTemp = Utils.FixDbNull<string>(history["Text"]);
                    string plTemp = string.Empty;
                    // The three break-tag spellings become "&#xA;" before CleanMessageBody runs,
                    // so line breaks survive as newline entities in the plain reason.
                    reason = CleanMessageBody(htmlTemp.Replace("<br />", "&#xA;").Replace("<br><br>", "&#xA;").Replace("<br/>", "&#xA;")).Trim() + reason;

                    plTemp = htmlTemp;

                    // Each loop re-trims and cuts characters off the front while the trimmed text
                    // still starts with that break tag. The three loops that follow do the same at
                    // the tail.
                    while (plTemp.Trim().StartsWith("<br/>", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(4, plTemp.Trim().Length - 4);
                    while (plTemp.Trim().StartsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(5, plTemp.Trim().Length - 5);
                    while (plTemp.Trim().StartsWith("<br><br>", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(6, plTemp.Trim().Length - 6);

                    while (plTemp.Trim().EndsWith("<br/>", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(0, plTemp.Trim().Length - 4);
                    while (plTemp.Trim().EndsWith("<br />", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(0, plTemp.Trim().Length - 5);
                    while (plTemp.Trim().EndsWith("<br><br>", StringComparison.InvariantCultureIgnoreCase))
                      plTemp = plTemp.Trim().Substring(0, plTemp.Trim().Length - 6);


                    // Each note is wrapped with a leading "<b>" and a trailing asterisk separator,
                    // then prepended to the HTML history.
                    plRepReason = "<b>" + plTemp + "*************" + plRepReason;


                    // msgId ends as the last non-blank EmailTo in HistoryId order and becomes the
                    // message's InReplyTo.
                    var eTo = Utils.FixDbNull<string>(history["EmailTo"]);
                    if (!string.IsNullOrWhiteSpace(eTo))
                      msgId = eTo;
                  }
                  reason += "&#xA;";
                  plRepReason += "<br />";
                }

                // Mode 1 builds both bodies from htmlRepResp, and mode 2 builds them from
                // plRepResp. {DaysLeft} becomes FormatDuration(warningIn), and the HTML body also
                // replaces {DefaultTicketDelete} with FormatDuration(deleteIn).
                if (closingMode == 1)
                {
                  plBody = htmlRepResp.Replace("{DaysLeft}", FormatDuration(warningIn)) + "&#xA;" + reason + (!string.IsNullOrWhiteSpace(helpdeskConfig.EmailFooter) ? "&#xA;" + helpdeskConfig.EmailFooter : string.Empty);
                  htmlBody = "<b>" + htmlRepResp.Replace("{DaysLeft}", FormatDuration(warningIn)).Replace("{DefaultTicketDelete}", FormatDuration(deleteIn)).Replace("&#xA;", "<br />") + "</b>" + plRepReason + (!string.IsNullOrWhiteSpace(helpdeskConfig.EmailFooter) ? "<br />" + helpdeskConfig.EmailFooter : string.Empty);
                }
                else if (closingMode == 2)
                {
                  // The plain-text {DefaultTicketDelete} here is the raw hour count, so deleteIn
                  // 48 appears as "48".
                  plBody = plRepResp.Replace("{DaysLeft}", FormatDuration(warningIn)).Replace("{DefaultTicketDelete}", deleteIn.ToString()) + "&#xA;" + reason + (!string.IsNullOrWhiteSpace(helpdeskConfig.EmailFooter) ? "&#xA;" + helpdeskConfig.EmailFooter : string.Empty);
                  htmlBody = "<b>" + plRepResp.Replace("{DaysLeft}", FormatDuration(warningIn)).Replace("{DefaultTicketDelete}", FormatDuration(deleteIn)).Replace("&#xA;", "<br />") + "</b>" + plRepReason + (!string.IsNullOrWhiteSpace(helpdeskConfig.EmailFooter) ? "<br />" + helpdeskConfig.EmailFooter : string.Empty);
                }
                // The edit link is added only when links are enabled and a host name is set. The
                // ticket id is passed in the query string.
                if (helpdeskConfig.ShowInterfaceLinks && !string.IsNullOrEmpty(helpdeskConfig.InterfaceLinkHostName))
                {
                  htmlRep = string.Format("{0}<a href=\"{1}/help/myrequests.aspx?id={2}\">Edit ticket</a>", htmlRep, helpdeskConfig.InterfaceLinkHostName, ticketId);
                  plRep = string.Format("{0}&#xA;{1}/help/myrequests.aspx?id={2}", plRep, helpdeskConfig.InterfaceLinkHostName, ticketId);
                }

                htmlBody = htmlRep + htmlBody;
                plBody = plRep + plBody;

                message.BodyHtml = "<html>" + "<head>" + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\"><title></title></head><body>" + htmlBody + "</body></html>";

                message.BodyText = plBody;
                // The subject is prefix, space, ticket id, space, trimmed subject. For example,
                // prefix "T", ticket 42 and subject "Printer" give "T 42 Printer".
                message.Subject = helpdeskConfig.TicketIdPrefix + " " + ticketId + " " + subject;
                message.InReplyTo = msgId;
                break;
            }

            //dtbl with recipients to CC
            var ccRecipientsDt = DB.Instance.ExecuteDataset("SELECT EmailAddress, Data FROM HelpdeskTeamUsers Where UserId = @UserId AND CcUser = 1", DB.Instance.NewDBParameter("@UserId", userId));
            // Team users flagged CcUser are added to the To list, and Contains skips an address
            // already present.
            if (ccRecipientsDt != null && ccRecipientsDt.Rows.Count > 0)
            {
              foreach (DataRow row in ccRecipientsDt.Rows)
              {
                var emailAddress = Utils.FixDbNull<string>(row["EmailAddress"]);
                var dataField = Utils.FixDbNull<string>(row["Data"]);
                if (!string.IsNullOrWhiteSpace(emailAddress))
                {
                  if (!message.To.Contains(new Rebex.Mime.Headers.MailAddress(emailAddress, dataField)))
                  {
                    message.To.Add(new Rebex.Mime.Headers.MailAddress(emailAddress, dataField));
                  }
                }
              }
            }

            List<Attachment> attachmentList = new List<Attachment>();

            List<LinkedResource> inlineList = new List<LinkedResource>();

            var dtbl = DB.Instance.ExecuteDataset("SELECT TicketsAttachment.*, 1 AS Used FROM TicketsAttachment WHERE TicketId IS null");
            if (dtbl.Rows.Count > 0)
            {
              int returnCheckValue = 0;
              // The custom folder login is used only when the feature is on and both login and
              // password are non-blank. Otherwise returnCheckValue stays 0 and the attachments are
              // read under the service's own access.
              bool useCustomFolderFeature = helpdeskConfig.UseCustomFolder && !string.IsNullOrWhiteSpace(helpdeskConfig.FolderLogin) && !string.IsNullOrWhiteSpace(Strings.MyStrings.SecureStringToString(helpdeskConfig.FolderPass));
              try
              {
                if (useCustomFolderFeature)
                {
                  returnCheckValue = folderConnecter.Connect(helpdeskConfig.AttachmentsFolder, helpdeskConfig.FolderLogin, helpdeskConfig.FolderPass, scanConfig.ThisServer);
                }
                // Attachments are added for results 0 and 1219. Any other result skips them, and
                // the finally block logs it.
                if (returnCheckValue == 0 || returnCheckValue == 1219)
                {
                  AddTicketAttachments(ticketId, dtbl, plBody, htmlBody, inlineList, attachmentList, true);
                }
              }
              finally
              {
                // The connection is disposed only when this pass connected with result 0. Any code
                // other than 0 or 1219 is logged with its Win32Exception message.
                if (useCustomFolderFeature && returnCheckValue == 0)
                {
                  folderConnecter.Dispose(helpdeskConfig.AttachmentsFolder);
                }
                else
                {
                  switch (returnCheckValue)
                  {
                    case 0:
                    case 1219:
                      break;
                    default:
                      Logger.Info("Problems with connecting to folder. Could not connect to '" + helpdeskConfig.FolderLogin + "'. Trying to connect as the service! " + new System.ComponentModel.Win32Exception(returnCheckValue).Message);
                      break;
                  }
                }
              }
            }

            if (attachmentList.Count > 0)
              message.Attachments.AddRange(attachmentList);

            if (inlineList.Count > 0)
              message.Resources.AddRange(inlineList);

            AddMailHeaders(message);

            // The sending account is the one whose Id matches the ticket's AccountId, falling back
            // to DefaultAccount when the ticket row or the account is missing.
            var dtTicketAccount = DB.Instance.ExecuteDataset("SELECT Tickets.AccountId, Tickets.AliasEmail FROM Tickets WHERE TicketId = @TicketId", DB.Instance.NewDBParameter("@TicketId", ticketId));
            var account = helpdeskConfig.DefaultAccount;
            if (dtTicketAccount.Rows.Count > 0)
            {
              int accountId = Utils.FixDbNullInt(dtTicketAccount.Rows[0]["AccountId"]);
              account = helpdeskConfig.Accounts.FirstOrDefault(a => a.Id == accountId) ?? helpdeskConfig.DefaultAccount;
              // AliasEmail is compared case-insensitively through ToLower. A matching alias
              // replaces the account's address, display name and outgoing username before From is
              // set.
              if (!string.IsNullOrEmpty(dtTicketAccount.Rows[0]["AliasEmail"].ToString()) && account.Aliases.Any(a => a.Email.ToLower() == dtTicketAccount.Rows[0]["AliasEmail"].ToString().ToLower()))
              {
                var alias = account.Aliases.First(a => a.Email.ToLower() == dtTicketAccount.Rows[0]["AliasEmail"].ToString().ToLower());
                if (alias != null)
                {
                  account.Address = alias.Email;
                  account.DisplayName = alias.Displayname;
                  account.UsernameOutgoing = alias.Email;

                }
              }
            }
            message.From.Add(new Rebex.Mime.Headers.MailAddress(account.Address, account.DisplayName));
            // The mail is queued with the database's current time and the account's outgoing
            // protocol rather than sent directly.
            emailQueue.PushMailItem(new TicketMail(account, message, ticketId, 0, false, false, dateTimeService.GetDatabaseDateTime(), 0, null, account.ProtocolOutgoing));
          }
        }
      }
      // The pending-mail retry runs once, after every rule has been handled.
      await RetryPendingMailAsync(dateTimeService);
    }
  }
}
