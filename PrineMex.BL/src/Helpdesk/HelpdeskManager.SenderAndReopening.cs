/*
 * Handles incoming helpdesk mail: it finds the outside origin of a message from its headers, picks
 * a sender address, maps senders to a ticket id and reacts when a reply arrives on an existing
 * ticket. GetHelpDeskState loads the ticket's state lists and checks whether any workflow
 * transition leaves the internal states. It then runs the reopening logic and strips quoted
 * earlier mail from the text by cutting at several dividers in turn. Reopening first shifts
 * dtLastClosedAt and then updates idState, both through direct SQL on HelpDesk_Ticket. Several
 * methods report back through ref parameters instead of return values.
 */
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.IDL;
using Rebex.Mail;
using Rebex.Mime.Headers;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    /// <summary>
    /// Joins every header into one "Name:\tValue" text, one header per line. If the text has an
    /// X-OriginatorOrg header, the value inside its parentheses is returned when it passes the
    /// pattern and address checks. Otherwise FindEmailOwner scans the headers instead. Any
    /// exception yields an empty string.
    /// </summary>
    private static string EmailOrigin(MailMessage mailMessage)
    {
        string collectedHeaders;
        int externalReceivedIndex;
        var outsideReceivedHeader = string.Empty;
        try
        {
            var receivedHeaders = new List<string>();
            var searchExternalReceived = false;
            collectedHeaders = string.Empty;
            foreach (var header in mailMessage.Headers) collectedHeaders = string.IsNullOrWhiteSpace(collectedHeaders) ? $"{header.Name}:\t{header.Value}" : $"{collectedHeaders}\n{header.Name}:\t{header.Value}";
            externalReceivedIndex = collectedHeaders.IndexOf("X-OriginatorOrg", StringComparison.InvariantCultureIgnoreCase);
            if (externalReceivedIndex != -1)
            {
                var candidate = collectedHeaders.Substring(collectedHeaders.IndexOf("(", externalReceivedIndex, StringComparison.InvariantCultureIgnoreCase) + 1, collectedHeaders.IndexOf(")", externalReceivedIndex, StringComparison.InvariantCultureIgnoreCase) - collectedHeaders.IndexOf("(", externalReceivedIndex, StringComparison.InvariantCultureIgnoreCase) - 1);
                var scannedOrg = candidate.Trim(['(', '[', ')', ']']);
                if (quotedTextPattern.IsMatch(candidate))
                {
                    var tentativeIP = scannedOrg.ToIpAddress();
                    if (tentativeIP != null && tentativeIP.IsPublic() && tentativeIP.IsLinkLocal() == false && tentativeIP.IsLoopback() == false)
                    {
                        if (IPAddress.TryParse(candidate, out var ip))
                        {
                            if (ip.IsIPv6LinkLocal == false)
                            {
                                outsideReceivedHeader = candidate;
                                searchExternalReceived = true;
                            }
                        }
                    }
                }
            }

            // Only scans further when the X-OriginatorOrg path did not set a value, because
            // FindEmailOwner returns at once when searchExternalReceived is true.
            FindEmailOwner(searchExternalReceived, collectedHeaders, receivedHeaders, ref outsideReceivedHeader);
        }
        catch (Exception)
        {
            // Malformed parentheses or any other failure make the result empty rather than a
            // partial value.
            outsideReceivedHeader = string.Empty;
        }

        return outsideReceivedHeader;
    }

    /// <summary>
    /// Adds every signaturePattern match found inside each replyHeaderPattern match, in header
    /// order, to the list it is given. It then reverses the list and keeps the first trimmed entry
    /// that still matches, which is the match nearest the end of the header text. If nothing
    /// matches, outsideReceivedHeader keeps its incoming value.
    /// </summary>
    private static void FindEmailOwner(bool searchExternalReceived, string collectedHeaders, List<string> receivedHeaders, ref string outsideReceivedHeader)
    {
        if (searchExternalReceived)
            return;

        foreach (System.Text.RegularExpressions.Match headerMatch in replyHeaderPattern.Matches(collectedHeaders))
        {
            var currentHeaderMatch = signaturePattern.Matches(headerMatch.Value);
            var countOfMatches = currentHeaderMatch.Count;
            // Both branches add all matches; the single-match case just indexes the one match
            // directly.
            if (countOfMatches > 1)
                currentHeaderMatch.ForEach(new Action<System.Text.RegularExpressions.Match>(m => receivedHeaders.Add(m.ToString())));
            else if (countOfMatches > 0) receivedHeaders.Add(currentHeaderMatch[0].ToString());
        }

        receivedHeaders.Reverse();
        var tempoutsideEmail = receivedHeaders.Select(x => x.Trim()).FirstOrDefault(x => signaturePattern.IsMatch(x));
        if (!string.IsNullOrEmpty(tempoutsideEmail)) outsideReceivedHeader = tempoutsideEmail;
    }

    /// <summary>
    /// Returns at most one address. It prefers the Return-Path address, with its user part as the
    /// display name, and falls back to Sender, each only if it contains '@'. A failure is logged
    /// and leaves the list empty.
    /// </summary>
    private static List<MailAddress> FindMail(MailMessage mailMessage)
    {
        var emailSenderSA = new List<MailAddress>();
        try
        {
            var ReturnPathCheck = mailMessage.Headers[HeaderName.ReturnPath]?.Value as ReturnPath;
            if (ReturnPathCheck is not null && ReturnPathCheck.Address.Contains('@')) emailSenderSA.Add(new MailAddress(ReturnPathCheck.Address, ReturnPathCheck.User));
            else if (mailMessage.Sender is not null && mailMessage.Sender.Address.Contains('@')) emailSenderSA.Add(mailMessage.Sender);
        }
        catch (Exception x)
        {
            Logger.LogSection(LogSection.HELPDESK, LogLevel.WARNING, x, "First email check failed", LoggingType.FILE);
        }

        return emailSenderSA;
    }

    /// <summary>
    /// IMAP messages are only flagged as deleted; every other protocol gets an outright delete.
    /// </summary>
    private EmailAction RemoveWhenSuccessful(EmailAccount emailAccount)
    {
        return emailAccount.Protocol == IncomingMailProtocol.IMAP ? EmailAction.MARK_DELETED : EmailAction.DELETE;
    }

    /// <summary>
    /// Returns true when the subject equals the fixed text or any attachment is named "auto-reply".
    /// regexString records the subject for the caller, or "malformed subject" if reading the
    /// message throws, in which case the result is false.
    /// </summary>
    private static bool CheckSubjectAndBodyValid(MailMessage mailMessage, ref string regexString)
    {
        try
        {
            regexString = $"subject = {mailMessage.Subject}";
            if (mailMessage.Subject == "The memory could not be written")
                return true;

            if (mailMessage.Attachments.Count > 0)
                foreach (Attachment attachment in mailMessage.Attachments)
                    if (attachment.DisplayName == "auto-reply")
                        return true;
        }
        catch (Exception)
        {
            regexString = "malformed subject";
        }

        return false;
    }

    private int GetTicketIdFromEmails(MailMessage mailMessage)
    {
        // FirstOrDefault yields 0 when no From address resolves, which triggers the fallback
        // below.
        var ticketID = ResolveMailAddressIds(mailMessage.From).FirstOrDefault();
        if (ticketID <= 0)
        {
            Logger.LogSection(LogSection.HELPDESK, LogLevel.WARNING, "FROM check found no results.", LoggingType.FILE);
            var SenderSA = FindMail(mailMessage);
            if (SenderSA.Count > 0)
            {
                Logger.LogSection(LogSection.HELPDESK, LogLevel.WARNING, "Trying Sender if From failed.", LoggingType.FILE);
                // Falls back to the Return-Path or Sender address chosen by FindMail; the result
                // stays 0 or less if that also resolves nothing.
                ticketID = ResolveMailAddressIds(SenderSA).FirstOrDefault();
            }

            if (ticketID > 0) Logger.LogSection(LogSection.HELPDESK, LogLevel.WARNING, "Found ticket with TicketID: " + ticketID, LoggingType.FILE);
        }

        return ticketID;
    }

    /// <summary>
    /// Returns the internal list, the external list and their concatenation.
    /// invalidDefaultTransition is only ever set to true here, never reset, so callers should pass
    /// false.
    /// </summary>
    private (List<int>, List<int>, List<int>) GetHelpDeskState(MailMessage mailMessage, int ticketId, int defaultTransition, ref string tempSubject, ref bool invalidDefaultTransition, ref bool removedExistingEmail)
    {
        var internalHelpDeskStates = LoadRelatedTicketIds(ticketId);
        var externalHelpDeskStates = LoadRelatedUserIds(ticketId);
        var list = new List<int>();
        list.AddRange(internalHelpDeskStates);
        list.AddRange(externalHelpDeskStates);
        if (!list.Contains(defaultTransition))
        {
            invalidDefaultTransition = true;
            Logger.LogSection(LogSection.HELPDESK, LogLevel.WARNING, "Default workflow is not an open or client state", LoggingType.FILE);
        }

        var hasClosedTransitions = false;
        using (var dataset = DB.Instance.ExecuteDataset("pHelpDesk_SelWorkflowTransitions", DB.Instance.NewDBParameter("@IdTicket", ticketId)))
        {
            foreach (DataRow row in dataset.Rows)
            {
                // A transition counts as closing as soon as its idStateMax is outside the internal
                // list; the loop stops at the first such row.
                if (internalHelpDeskStates.Contains(Convert.ToInt32(row["idStateMax"])))
                    continue;

                hasClosedTransitions = true;
                break;
            }
        }

        CheckForReopening(mailMessage, ticketId, hasClosedTransitions, ref removedExistingEmail);
        // Each cut works on the output of the previous one, so the text ends at the earliest
        // divider found. For example, a config divider at 500 and a "from: … sent:" match at 200
        // leave 200 characters.
        tempSubject = CutBodyFromExistingEmail(tempSubject, false, helpdeskConfig.Divider);
        tempSubject = CutBodyFromExistingEmail(tempSubject, true, helpdeskConfig.DividerRegex);
        // Regex cuts match against the lowercased text, so patterns need lowercase letters to
        // match mixed-case input such as "From:".
        tempSubject = CutBodyFromExistingEmail(tempSubject, true, @"from:\s.+(?:\r\n?|\n|.*?)sent:");
        tempSubject = CutBodyFromExistingEmail(tempSubject, false, @"=_alternative\s");
        tempSubject = CutBodyFromExistingEmail(tempSubject, false, "ORIGINAL_MESSAGE_DIVIDER");
        return (internalHelpDeskStates, externalHelpDeskStates, list);
    }

    private void CheckForReopening(MailMessage mailMessage, int ticketId, bool hasClosedTransitions, ref bool removedExistingEmail)
    {
        // The ticket row is read once, before any update, and both steps below see that same
        // snapshot.
        using var ticket = DB.Instance.ExecuteDataset("pHelpDesk_SelStateMaxDataFromTicket", DB.Instance.NewDBParameter("@IdTicket", ticketId));
        ReopeningTicket(ticketId, ticket, hasClosedTransitions);
        ReopeningState(ticketId, ticket, mailMessage, ref removedExistingEmail);
    }

    /// <summary>
    /// Acts only when a closing transition exists and the ticket's idState is 1. It takes the
    /// open-to-closed span of the record from GetTicket and adds it to a base timestamp to set
    /// dtLastClosedAt. For example, a previous span of 3 hours moves dtLastClosedAt to 3 hours
    /// after the base.
    /// </summary>
    private void ReopeningTicket(int ticketId, DataTable ticket, bool hasClosedTransitions)
    {
        if (!hasClosedTransitions) return;

        if (ticket.Rows[0]["idState"].ToString() != 1.ToString()) return;

        // A DBNull value prints as an empty string, so this goes on if either timestamp is set.
        if (ticket.Rows[0]["dtLastClosedAt"].ToString() != string.Empty || ticket.Rows[0]["dtLastCreatedAt"].ToString() != string.Empty)
            using (var lastTicketClose = scanConfig.SqlRepository.GetTicket(DB.Instance, ticketId))
            {
                if (lastTicketClose.Rows.Count <= 0) return;

                var difference = (DateTime)lastTicketClose.Rows[0]["dtClosedAt"] - (DateTime)lastTicketClose.Rows[0]["dtOpenedAt"];
                // TransitionToClosed picks dtLastCreatedAt as the base, otherwise dtLastClosedAt;
                // bool.Parse needs the column text to be True or False and throws on an empty
                // value.
                var baseTime = bool.Parse(ticket.Rows[0]["TransitionToClosed"].ToString()) ? ticket.Rows[0]["dtLastCreatedAt"] : ticket.Rows[0]["dtLastClosedAt"];
                // Stops before the DateTime cast when the chosen base timestamp is null.
                if (baseTime is DBNull) return;
                if (bool.Parse(ticket.Rows[0]["TransitionToClosed"].ToString()))
                    DB.Instance.ExecuteNonQuery(
                        "UPDATE HelpDesk_Ticket SET dtLastClosedAt = @time WHERE idTicket = @idTicket",
                        DB.Instance.NewDBParameter("@time", ((DateTime)ticket.Rows[0]["dtLastCreatedAt"]).Add(difference)),
                        DB.Instance.NewDBParameter("@idTicket", ticketId));
                else
                    DB.Instance.ExecuteNonQuery(
                        "UPDATE HelpDesk_Ticket SET dtLastClosedAt = @time WHERE idTicket = @idTicket",
                        DB.Instance.NewDBParameter("@time", ((DateTime)ticket.Rows[0]["dtLastClosedAt"]).Add(difference)),
                        DB.Instance.NewDBParameter("@idTicket", ticketId));
            }
    }

    /// <summary>
    /// When the workflow names a TransitionTo address, the From-address check decides the new
    /// state. Otherwise idState becomes ClientReplyTicketState unless it already is that or 2, and
    /// removedExistingEmail is left untouched.
    /// </summary>
    private void ReopeningState(int ticketId, DataTable ticket, MailMessage mailMessage, ref bool removedExistingEmail)
    {
        using var workflowStateData = DB.Instance.ExecuteDataset("pHelpDesk_SelWorkflowStateData", DB.Instance.NewDBParameter("@IdTicket", ticketId));
        if (workflowStateData.Rows.Count > 0 && !string.IsNullOrEmpty(workflowStateData.Rows[0]["TransitionTo"].ToString()))
        {
            CheckFromAndClosedAddress(ticketId, ticket, mailMessage, workflowStateData, ref removedExistingEmail);
            return;
        }

        if (ticket.Rows[0]["idState"].ToString() != helpdeskConfig.ClientReplyTicketState.ToString())
            if (ticket.Rows[0]["idState"].ToString() != 2.ToString())
                DB.Instance.ExecuteNonQuery(
                    "UPDATE HelpDesk_Ticket SET idState = @idState WHERE idTicket = @idTicket",
                    DB.Instance.NewDBParameter("@idTicket", ticketId),
                    DB.Instance.NewDBParameter("@idState", helpdeskConfig.ClientReplyTicketState));
    }

    /// <summary>
    /// Compares each From address with TransitionTo using exact, case-sensitive equality. A match
    /// closes the ticket unless idState is 4. A non-match sets the client-reply state unless the
    /// ticket already has it. Every address is judged against the same idState snapshot, so a later
    /// address can overwrite the update made for an earlier one.
    /// </summary>
    private void CheckFromAndClosedAddress(int ticketId, DataTable ticket, MailMessage mailMessage, DataTable workflowStateData, ref bool removedExistingEmail)
    {
        foreach (MailAddress fromAddress in mailMessage.From)
        {
            if (workflowStateData.Rows[0]["TransitionTo"].ToString() == fromAddress.Address && ticket.Rows[0]["idState"].ToString() != 4.ToString())
            {
                DB.Instance.ExecuteNonQuery(
                    "UPDATE HelpDesk_Ticket SET idState = @idState WHERE idTicket = @idTicket",
                    DB.Instance.NewDBParameter("@idTicket", ticketId),
                    DB.Instance.NewDBParameter("@idState", TicketState.Closed));
                removedExistingEmail = true;
                continue;
            }

            if (ticket.Rows[0]["idState"].ToString() != helpdeskConfig.ClientReplyTicketState.ToString())
            {
                DB.Instance.ExecuteNonQuery(
                    "UPDATE HelpDesk_Ticket SET idState = @idState WHERE idTicket = @idTicket",
                    DB.Instance.NewDBParameter("@idTicket", ticketId),
                    DB.Instance.NewDBParameter("@idState", helpdeskConfig.ClientReplyTicketState));
                removedExistingEmail = true;
            }
        }
    }

    /// <summary>
    /// When jiraFound is false, moves the ticket to the first internal state that is not also
    /// external and records the change against the previous idState. Take(1) allows at most one
    /// update, and nothing happens if every internal state is also external.
    /// </summary>
    private void JiraChecking(int ticketId, int idState, bool jiraFound, List<int> internalHelpDeskStates, List<int> externalHelpDeskStates)
    {
        if (jiraFound is false)
            foreach (var item in internalHelpDeskStates.Where(i => !externalHelpDeskStates.Contains(i)).Take(1).ToArray())
            {
                DB.Instance.ExecuteNonQuery("UPDATE HelpDesk_Ticket SET idState = @idState WHERE idTicket = @idTicket", DB.Instance.NewDBParameter("@idTicket", ticketId), DB.Instance.NewDBParameter("@idState", item));
                HistoryManager.InsertHistory(HistoryType.HISTORY_TICKET_STATE_CHANGED, ticketId, new Dictionary<HistoryItem, object?> { { HistoryItem.TICKET_STATE_REQUEST, item } }, null, idState);
            }
    }

    /// <summary>
    /// Always refreshes dtLastContactAt to the current UTC time; dtContactNeededAt is cleared only
    /// when idState is not one of the internal states.
    /// </summary>
    private void ActionsNeeded(int ticketId, int idState, List<int>? internalHelpDeskStates)
    {
        if (internalHelpDeskStates.Count > 0 && internalHelpDeskStates.Contains(idState))
            DB.Instance.ExecuteNonQuery("UPDATE HelpDesk_Ticket SET dtLastContactAt = GETUTCDATE() WHERE idTicket = @idTicket", DB.Instance.NewDBParameter("@idTicket", ticketId));
        else
            DB.Instance.ExecuteNonQuery("UPDATE HelpDesk_Ticket SET dtContactNeededAt = NULL, dtLastContactAt = GETUTCDATE() WHERE idTicket = @idTicket", DB.Instance.NewDBParameter("@idTicket", ticketId));
    }

    /// <summary>
    /// Cuts the text at the first divider match; a match at position 0 counts as none, so text that
    /// starts with the divider comes back whole. For example, "Thanks\n-----Original" with divider
    /// "-----" found at 7 becomes "Thanks\n". A regex search that exceeds 200 ms throws
    /// RegexMatchTimeoutException to the caller.
    /// </summary>
    private static string CutBodyFromExistingEmail(string tempSubject, bool usingRegex, string? divider)
    {
        var tempLength = 0;
        if (!string.IsNullOrWhiteSpace(divider))
        {
            if (usingRegex)
            {
                var match = Regex.Match(tempSubject.ToLowerInvariant(), divider, RegexOptions.Singleline, TimeSpan.FromMilliseconds(200));
                if (match.Success == true) tempLength = match.Index;
            }
            else
            {
                var length = tempSubject.IndexOf(divider, StringComparison.OrdinalIgnoreCase);
                if (length > -1) tempLength = length;
            }
        }

        return (tempLength > 0) ? tempSubject.Remove(tempLength) : tempSubject;
    }

    /// <summary>
    /// Returns body when normalDivider is set; otherwise it returns regexDivider only when useRegex
    /// is true, which may be null, and an empty string in all other cases.
    /// </summary>
    private static string RegexDivider(bool normalDivider, string body, bool? useRegex, string? regexDivider)
    {
        var dividerUsed = string.Empty;
        if (normalDivider)
            dividerUsed = body;
        else if (useRegex is true) dividerUsed = regexDivider;

        return dividerUsed;
    }
}
