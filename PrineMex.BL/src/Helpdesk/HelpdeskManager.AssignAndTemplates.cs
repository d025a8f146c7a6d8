/*
 * Holds the helper half of the helpdesk manager that turns ticket events into history rows, picks
 * an agent for a new ticket, fills notification templates and prepares outgoing mail and account
 * settings. Ticket data flows from a database row through GetTicketReplaceData into a
 * ReplaceClass, which ReplaceTemplateTokens then uses to substitute placeholders in template text.
 * AutoAssignTicket reads and updates the shared helpdeskConfig, including the last round-robin
 * agent, so successive calls depend on each other. Mail assembly combines CleanMessageBody,
 * AddTicketAttachments and AddMailHeaders, while MapEmailAccount builds an EmailAccount from a
 * cached row and then resolves its Graph user id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

using PrineMex.Logging;
using Rebex.Mail;
using Rebex.Mime.Headers;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    /// <summary>
    /// Maps one history event to a HistoryType, adds the event's data to the caller's dictionary
    /// and writes it through HistoryManager.InsertHistory. The dictionary is changed in place and
    /// filled with Dictionary.Add, so a key it already holds (for example TicketId) throws
    /// ArgumentException. Only ticketInfo.Key, the ticket id, is used here.
    /// </summary>
    private static void WriteHistoryEntry(KeyValuePair<HistoryItem, object> history, Dictionary<HistoryItem, object> data, KeyValuePair<int, Dictionary<HistoryItem, object>> ticketInfo, int updater, DateTime tstamp)
    {
        // Keys with no case below, such as UpdateColor, keep this default HistoryType.
        HistoryType type = default;
        switch (history.Key)
        {
            case HistoryItem.Solved:
                type = HistoryType.Assigned;
                break;
            case HistoryItem.Closed:
                type = HistoryType.Closed;
                break;
            case HistoryItem.OpenedForUser:
                type = HistoryType.New;
                break;
            case HistoryItem.OpenedForAgent:
                type = HistoryType.Replied;
                break;
            // Stores the event value under AgentId here; the general branch below also stores it
            // under TeamAssigned, so the row gets both keys.
            case HistoryItem.TeamAssigned:
                {
                    type = HistoryType.Waiting;
                    data.Add(HistoryItem.AgentId, history.Value);
                    break;
                }
            case HistoryItem.UserReplied:
                type = HistoryType.WaitingForAssignment;
                break;
            // For this key the value must be a KeyValuePair<HistoryType, int>, or the cast throws
            // InvalidCastException. Its Key becomes the history type and its Value is stored under
            // a key that depends on that type.
            case HistoryItem.WaitingForAgentRmAgentId:
                type = ((KeyValuePair<HistoryType, int>)history.Value).Key;

                switch (type)
                {
                    case HistoryType.WaitingForAgent:
                        data.Add(HistoryItem.UserReplied, 1);
                        data.Add(history.Key, ((KeyValuePair<HistoryType, int>)history.Value).Value);
                        break;
                    case HistoryType.WaitingForUser:
                        data.Add(HistoryItem.WaitingForAgentRmAgentId, 1);
                        data.Add(HistoryItem.AgentId, ((KeyValuePair<HistoryType, int>)history.Value).Value);
                        break;
                }
                break;
            case HistoryItem.UpdateColor:
                break;
        }

        // For UserReplied the value must be a List<string>. One history row is written per group
        // name, and the dictionary is cleared before each row so rows share no entries; an empty
        // list writes nothing.
        if (history.Key == HistoryItem.UserReplied)
        {
            foreach (string groupname in (List<string>)history.Value)
            {
                if (data.Count > 0) { data.Clear(); }

                data.Add(history.Key, groupname);
                data.Add(HistoryItem.TicketId, ticketInfo.Key);
                HistoryManager.InsertHistory(type, updater, data, tstamp, -1);
            }
        }
        else
        {
            // This key's value has already been split into entries above, so the raw pair is not
            // stored again.
            if (history.Key != HistoryItem.WaitingForAgentRmAgentId)
            {
                data.Add(history.Key, history.Value);
            }

            data.Add(HistoryItem.TicketId, ticketInfo.Key);
            HistoryManager.InsertHistory(type, updater, data, tstamp, -1);
        }
    }

    /// <summary>
    /// Tries to set ticket.AgentId using the strategy in helpdeskConfig.AutoAssignType and returns
    /// whether the ticket ends up with an agent. The return value also counts an AgentId that was
    /// set before the call, because the None case, a null exclusion list and a failed lookup all
    /// leave it unchanged.
    /// </summary>
    private bool AutoAssignTicket(Ticket ticket, ISqlRepository sqlRepository)
    {
        // Index of the first excluded-agent parameter in the Rotating query, after its three fixed
        // parameters; it also sets the array size and goes up by one per exclusion.
        var typeParameter = 3;
        // Same role for the MostRecentWork query, which has two fixed parameters.
        var typeTeamParameter = 2;

        var inString = string.Empty;
        var agentId = -1;

        switch (helpdeskConfig.AutoAssignType)
        {
            case AutoAssignTypeEnum.None:
                break;
            case AutoAssignTypeEnum.Quickest:
                {
                    // FixDbNullInt turns a DB null scalar into an int, and any result of zero or
                    // less means no candidate and ends this case.
                    agentId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(Constants.Helpdesk.Queries.HauMagBarWa, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TTypeId, ticket.TicketTypeId), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.CheckShow, 1)));

                    if (agentId <= 0)
                        break;

                    var exclusions = new AssignExclusions().Exclude(ticket);

                    // When Exclude returns null the candidate is dropped and AgentId stays as it
                    // was. An excluded candidate clears AgentId to null rather than picking
                    // another agent.
                    if (exclusions != null)
                    {
                        ticket.AgentId = !exclusions.Contains(agentId) ? agentId : null;
                    }

                    break;
                }
            case AutoAssignTypeEnum.Rotating:
                {
                    var exclude = new AssignExclusions().Exclude(ticket);

                    if (exclude != null)
                    {
                        // Array length is the exclusion count plus the three fixed slots. With two
                        // excluded agents the length is 5: the fixed parameters fill 0 to 2 and
                        // the exclusions fill 3 and 4.
                        IDbDataParameter[] parameters = new IDbDataParameter[exclude.Count + typeParameter];

                        parameters[0] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.LastRRAgentId, helpdeskConfig.AutoAssignLastRoundRobinAgent);
                        parameters[1] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.CheckShow, 1);
                        parameters[2] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TeamId, ticket.TeamId);

                        if (exclude.Count != 0)
                        {
                            foreach (var exid in exclude)
                            {
                                // Each exclusion adds a text fragment that carries its parameter
                                // index, and the same index is put into that parameter's name, so
                                // the SQL text and the parameter array stay in step.
                                inString += ", ," + typeParameter;

                                parameters[typeParameter] =
                                    DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.ExAgentParameter + typeParameter, exid);
                                
                                typeParameter++;
                            }
                        }

                        // inString is spliced into two places in the assembled query, so every
                        // excluded id is applied to both parts.
                        agentId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(Constants.Helpdesk.Queries.HaRaRr + inString + Constants.Helpdesk.Queries.Hamr + inString + Constants.Helpdesk.Queries.Haamr, parameters));

                        // The round-robin position in helpdeskConfig moves only when an agent was
                        // found, so the next Rotating call continues from this agent.
                        if (agentId > 0)
                        {
                            helpdeskConfig.AutoAssignLastRoundRobinAgent = agentId;
                            ticket.AgentId = agentId;
                        }
                    }

                    break;
                }
            case AutoAssignTypeEnum.MostRecentWork:
                {
                    var exclude = new AssignExclusions().Exclude(ticket);
                    if (exclude != null)
                    {
                        // Same layout as the Rotating case with two fixed slots; with one
                        // exclusion the array has length 3 and the excluded id sits at index 2.
                        IDbDataParameter[] parameters = new IDbDataParameter[exclude.Count + typeTeamParameter];

                        parameters[0] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.CheckShow, 1);
                        parameters[1] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TeamId, ticket.TeamId);

                        if (exclude.Count != 0)
                        {
                            foreach (var exid in exclude)
                            {
                                inString += ", ," + typeTeamParameter;
                                parameters[typeTeamParameter] = DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.ExAgentParameter + typeTeamParameter, exid);
                                typeTeamParameter++;
                            }
                        }

                        // This is the only strategy that uses the passed sqlRepository; it
                        // receives the fragment text and parameters and returns the agent id.
                        agentId = sqlRepository.GetAgentId(DB.Instance, inString, parameters);

                        if (agentId > 0)
                        {
                            ticket.AgentId = agentId;
                        }
                    }

                    break;
                }
        }

        return ticket.AgentId != null;
    }

    /// <summary>
    /// Substitutes ticket placeholders in one template line with values from replaceClass and
    /// returns the new line. Blank agent fields are first filled with a localized default label,
    /// and these defaults are written back into replaceClass.
    /// </summary>
    private static string ReplaceTemplateTokens(string linestring, ReplaceClass replaceClass)
    {
        // Agent name and email get the default only when TicketAgentId is also empty, which is the
        // case of a ticket with no agent. This block must run before the TicketAgentId block below
        // fills that field, or it could never trigger.
        if (string.IsNullOrEmpty(replaceClass.AgentName) && string.IsNullOrEmpty(replaceClass.TicketAgentId))
        {
            // Language ids 1, 24, 30 and 34 choose the English, Swedish, German and French label;
            // any other id gets the English one.
            switch (replaceClass.LanguageId)
            {
                case 1:
                    replaceClass.AgentName = Constants.Helpdesk.Labels.AgentName;
                    break;
                case 24:
                    replaceClass.AgentName = Constants.Helpdesk.Labels.AgentNameSwedish;
                    break;
                case 30:
                    replaceClass.AgentName = Constants.Helpdesk.Labels.AgentNameGerman;
                    break;
                case 34:
                    replaceClass.AgentName = Constants.Helpdesk.Labels.AgentNameFrench;
                    break;
                default:
                    replaceClass.AgentName = Constants.Helpdesk.Labels.AgentName;
                    break;
            }
        }

        // Uses the same language switch and the same agent-name labels as the block above.
        if (string.IsNullOrEmpty(replaceClass.Agentemail) && string.IsNullOrEmpty(replaceClass.TicketAgentId))
        {
            switch (replaceClass.LanguageId)
            {
                case 1:
                    replaceClass.Agentemail = Constants.Helpdesk.Labels.AgentName;
                    break;
                case 24:
                    replaceClass.Agentemail = Constants.Helpdesk.Labels.AgentNameSwedish;
                    break;
                case 30:
                    replaceClass.Agentemail = Constants.Helpdesk.Labels.AgentNameGerman;
                    break;
                case 34:
                    replaceClass.Agentemail = Constants.Helpdesk.Labels.AgentNameFrench;
                    break;
                default:
                    replaceClass.Agentemail = Constants.Helpdesk.Labels.AgentName;
                    break;
            }
        }

        if (string.IsNullOrEmpty(replaceClass.TicketAgentId))
        {
            switch (replaceClass.LanguageId)
            {
                case 1:
                    replaceClass.TicketAgentId = Constants.Helpdesk.Labels.AgentName;
                    break;
                case 24:
                    replaceClass.TicketAgentId = Constants.Helpdesk.Labels.AgentNameSwedish;
                    break;
                case 30:
                    replaceClass.TicketAgentId = Constants.Helpdesk.Labels.AgentNameGerman;
                    break;
                case 34:
                    replaceClass.TicketAgentId = Constants.Helpdesk.Labels.AgentNameFrench;
                    break;
                default:
                    replaceClass.TicketAgentId = Constants.Helpdesk.Labels.AgentName;
                    break;
            }
        }

        var rxOptions = RegexOptions.IgnoreCase;
        // Each Replace call throws RegexMatchTimeoutException if matching takes more than 200 ms;
        // nothing here catches it.
        var rxTimeout = TimeSpan.FromMilliseconds(200);

        // Patterns run in this fixed order over text already changed by earlier ones. Each value
        // must be non-null, because Regex.Replace throws ArgumentNullException for a null
        // replacement.
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.UserName, replaceClass.UserName, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.AgentName, replaceClass.AgentName, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.UpdatorName, replaceClass.Updatername, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.UserEmail, replaceClass.Useremail, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.Agentemail, replaceClass.Agentemail, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.UpdatorEmail, replaceClass.Updateremail, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketUserId, replaceClass.TicketUserId, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketAgentId, replaceClass.TicketAgentId, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketUpdaterId, replaceClass.TicketUpdaterId, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketNo, replaceClass.TicketId.ToString(), rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketStatus, replaceClass.TicketState, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.TicketType, replaceClass.TicketType, rxOptions, rxTimeout);
        linestring = Regex.Replace(linestring, Constants.Helpdesk.Regex.Replace.Subject, replaceClass.Subject, rxOptions, rxTimeout);

        return linestring;
    }

    /// <summary>
    /// Loads one ticket's row and turns it into a ReplaceClass for template substitution, picking
    /// agent-side or user-side columns and, when asked, localized type and state names. If the
    /// query returns no rows, a new ReplaceClass with no fields set is returned.
    /// </summary>
    private ReplaceClass GetTicketReplaceData(int id, UserType userType, int languageId, bool replaceLanguageId_1)
    {
        var replaceClass = new ReplaceClass();

        using var table = scanConfig.SqlRepository.GetDataForTicket(DB.Instance, id);

        if (table.Rows.Count <= 0) return replaceClass;

        var row = table.Rows[0];

        // The agent column is used when the checked column is blank or the reader is an agent;
        // otherwise the user-facing column is used. The same rule holds for the next three values.
        var tickettype = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row[Constants.Helpdesk.ColumnNames.Username].ToString()) || userType == UserType.Agent ? row[Constants.Helpdesk.ColumnNames.TicketTypeAgentName] : row[Constants.Helpdesk.ColumnNames.TicketTypeName]).ToString()!);
        var ticketstate = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row[Constants.Helpdesk.ColumnNames.UpdatorName].ToString()) || userType == UserType.Agent ? row[Constants.Helpdesk.ColumnNames.StateAgentName] : row[Constants.Helpdesk.ColumnNames.StateName]).ToString()!);
        var username = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row[Constants.Helpdesk.ColumnNames.Username].ToString()) || userType == UserType.Agent ? row[Constants.Helpdesk.ColumnNames.TechAgentName] : row[Constants.Helpdesk.ColumnNames.Username]).ToString()!);
        var ticketemail = Utils.FixDbNull<string>((string.IsNullOrWhiteSpace(row[Constants.Helpdesk.ColumnNames.UpdatorName].ToString()) || userType == UserType.Agent ? row[Constants.Helpdesk.ColumnNames.TechEmail] : row[Constants.Helpdesk.ColumnNames.UpdatorName]).ToString()!);

        // Lookups run only for a language other than 1 when replaceLanguageId_1 is false.
        // Non-short-circuit & evaluates both sides, which gives the same result here because
        // neither side has side effects.
        if (languageId != 1 & !replaceLanguageId_1)
        {
            var rd1 =  DB.Instance.ExecuteDataset(Constants.Helpdesk.Queries.Rd1, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TicketTypeNameParameter, tickettype), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.Language, languageId));
            try
            {
                // Only the first result row is read, and a blank local text keeps the untranslated
                // name.
                if (rd1.Rows.Count > 0)
                {
                    var localText = Utils.FixDbNull<string>(rd1.Rows[0][Constants.Helpdesk.Columns.LocalText].ToString());
                    tickettype = string.IsNullOrWhiteSpace(localText) ? tickettype : localText;
                }
            }
            finally
            {
                if (rd1 != null) ((IDisposable)rd1).Dispose();
            }

            // Same lookup for the state name, keyed by the value chosen above.
            var rd2 =  DB.Instance.ExecuteDataset(Constants.Helpdesk.Queries.Rd2, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TicketStateTranslatedName, ticketstate), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.Language, languageId));
            try
            {
                if (rd2.Rows.Count > 0)
                {
                    var localText = Utils.FixDbNull<string>(rd2.Rows[0][Constants.Helpdesk.Columns.StateLocalText].ToString());
                    ticketstate = string.IsNullOrWhiteSpace(localText) ? ticketstate : localText;
                }
            }
            finally
            {
                if (rd2 != null) ((IDisposable)rd2).Dispose();
            }
        }

        replaceClass.TicketType = tickettype!;
        replaceClass.TicketState = ticketstate!;
        replaceClass.Subject = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.Subject].ToString());
        replaceClass.TicketUserId = Utils.FixDbNull<string>(row[Frame.RtbTitle.Table.Ticket.Columns.UserId].ToString());
        replaceClass.UserName = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.UserName].ToString());
        replaceClass.Useremail = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.Email].ToString());
        replaceClass.TicketAgentId = Utils.FixDbNull<string>(row[Frame.RtbTitle.Table.Tickets.Columns.AgentId].ToString());
        replaceClass.AgentName = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.TechAgentName].ToString());
        replaceClass.Agentemail = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.TechEmail].ToString());
        replaceClass.TicketUpdaterId = Utils.FixDbNull<string>(row[Frame.RtbTitle.Table.Tickets.Columns.UpdaterId].ToString());
        replaceClass.Updatername = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.UpdaterName].ToString());
        replaceClass.Updateremail = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.UpdaterEmail].ToString());
        replaceClass.TicketId = id;
        // With replaceLanguageId_1 the stored language is forced to 1, so ReplaceTemplateTokens
        // later picks the English fallback labels.
        replaceClass.LanguageId = replaceLanguageId_1 ? 1 : languageId;

        return replaceClass;
    }

    /// <summary>
    /// Decides whether a notification recipient row should get a message. It checks the row's own
    /// flags first, then recurses into the root-group rows and then into the parent-group rows,
    /// returning true at the first match. A failed cast or bool.Parse on any row is logged at Info
    /// level and the result is false.
    /// </summary>
    private bool IsRecipientEligible(DataRow row)
    {
        try
        {
            bool eligible;

            // Rows whose RecipientType is not 3 count only with no parent group; type 3 also
            // accepts the default group name as parent. Either way, NotifyEnabled or
            // NotifyOverride must parse as true.
            if ((int)row[Constants.Helpdesk.Columns.RecipientType] != 3)
            {
                eligible = (bool.Parse(row[Constants.Helpdesk.Columns.NotifyEnabled].ToString()!) || bool.Parse(row[Constants.Helpdesk.Columns.NotifyOverride].ToString()!)) && row[Constants.Helpdesk.Columns.ParentGroup].ToString() == string.Empty;
            }
            else
            {
                eligible = (bool.Parse(row[Constants.Helpdesk.Columns.NotifyEnabled].ToString()!) || bool.Parse(row[Constants.Helpdesk.Columns.NotifyOverride].ToString()!)) && (row[Constants.Helpdesk.Columns.ParentGroup].ToString() == string.Empty || row[Constants.Helpdesk.Columns.ParentGroup].ToString() == Constants.Helpdesk.DefaultGroupName);
            }

            if (eligible)
                return true;

            // Root-group rows are queried only for rows that name a parent group.
            if (row[Constants.Helpdesk.Columns.ParentGroup].ToString() != string.Empty)
            {
                using var rootRows = DB.Instance.ExecuteDataset(Constants.Helpdesk.Queries.RecipientRootGroup, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.Group, Constants.Helpdesk.RootGroupName), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.NotificationId, row[Constants.Helpdesk.Columns.NotificationId].ToString()), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.EventType, row[Constants.Helpdesk.Columns.EventType].ToString()), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TypeId, row[Constants.Helpdesk.Columns.TypeId].ToString()));

                foreach (DataRow rootRow in rootRows.Rows)
                {
                    if (IsRecipientEligible(rootRow))
                        return true;
                }
            }

            // This query runs even when ParentGroup is empty, in which case it passes an empty
            // group name.
            using var parentRows = DB.Instance.ExecuteDataset(Constants.Helpdesk.Queries.RecipientParentGroup, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.Group, row[Constants.Helpdesk.Columns.ParentGroup].ToString()), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.NotificationId, row[Constants.Helpdesk.Columns.NotificationId].ToString()), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.EventType, row[Constants.Helpdesk.Columns.EventType].ToString()), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.TypeId, row[Constants.Helpdesk.Columns.TypeId].ToString()));

            foreach (DataRow parentRow in parentRows.Rows)
            {
                if (IsRecipientEligible(parentRow))
                    return true;
            }
        }
        catch (Exception exc)
        {
            Logging.Logger.Info(exc, Constants.Helpdesk.LogRecipientCheckError);
        }

        return false;
    }

    /// <summary>
    /// Removes one pair of surrounding double quotes, so "abc" in quotes becomes abc and two quotes
    /// alone become an empty string. A lone quote character is left as it is because its length is
    /// 1, and null or empty input is returned as given.
    /// </summary>
    private static string StripQuotes(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        var length = text.Length;

        if (length > 1 && text[0] == '"' && text[length - 1] == '"')
        {
            text = text.Substring(1, length - 2);
        }

        return text;
    }

    /// <summary>
    /// Adds each attachment row to the outgoing mail lists, as inline linked resources when inline
    /// is true and as normal attachments otherwise. Each row has its own try, so a missing file or
    /// bad value skips and logs only that row.
    /// </summary>
    private void AddTicketAttachments(int ticketId, DataTable attachmentTable, string htmlBody, string textBody, List<LinkedResource> linkedResources, List<Attachment> attachments, bool inline)
    {
        foreach (DataRow row in attachmentTable.Rows)
        {
            try
            {
                var contentId = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.AttContentId]);
                // The folder and stored file name are joined by plain concatenation, so
                // AttachmentsFolder must end with a path separator.
                var filename = helpdeskConfig.AttachmentsFolder + Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.RealFilename]);
                var displayName = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.AttDescription]);
                var mediaType = Utils.FixDbNull<string>(row[Constants.Helpdesk.Columns.AttMediaType]);

                if (inline)
                {
                    // An inline file is attached only when its content id appears in the HTML or
                    // text body; rows not referenced there are skipped.
                    if (htmlBody.Contains(contentId) || textBody.Contains(contentId))
                    {
                        // The FileStream is opened here and passed to the LinkedResource, so it
                        // stays open after this method returns.
                        var resource = new LinkedResource(new FileStream(filename, FileMode.Open, FileAccess.Read), displayName, mediaType);
                        resource.ContentId = new MessageId(contentId);
                        linkedResources.Add(resource);
                    }
                }
                else
                {
                    attachments.Add(new Attachment(filename, displayName));
                }
            }
            catch (Exception exc)
            {
                Logging.Logger.DBG(exc + Constants.Helpdesk.LogAttachmentTicket + ticketId);
            }
        }
    }

    /// <summary>
    /// Removes attributes matched by the RemoveAttributes pattern, trims the result, and strips the
    /// two body tag constants. On any exception, including a regex timeout after 200 ms, it logs
    /// and returns the input unchanged.
    /// </summary>
    private static string CleanMessageBody(string msg)
    {
        try
        {
            var result = Regex.Replace(msg, Constants.Helpdesk.Regex.RemoveAttributes, string.Empty, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Trim().Replace(Constants.Helpdesk.EmailBodyTag, string.Empty).Replace(Constants.Helpdesk.StartEndEmailBodyTag, string.Empty);
            return result;
        }
        catch (Exception exc)
        {
            Logging.Logger.DBG(Constants.Helpdesk.StripHtmlAttributesError + exc);
        }

        return msg;
    }

    /// <summary>
    /// Adds four fixed headers whose names and values come from constants; AutoForwarded is added
    /// with an empty value.
    /// </summary>
    private static void AddMailHeaders(Rebex.Mail.MailMessage mail)
    {
        mail.Headers.Add(Constants.Helpdesk.Headers.Precedence, Constants.Helpdesk.PrecedenceBulk);
        mail.Headers.Add(Constants.Helpdesk.Headers.AutoReplied, Constants.Helpdesk.AutoReplied);
        mail.Headers.Add(Constants.Helpdesk.Headers.Importance, Constants.Helpdesk.HeaderImportance);
        
        mail.Headers.Add(Constants.Helpdesk.Headers.AutoForwarded, string.Empty);
    }

    /// <summary>
    /// Copies a cached account row into a new EmailAccount, trimming the server and username
    /// fields, and attaches the given last errors. UsernameOutgoingReal starts equal to the trimmed
    /// outgoing username. The Azure id steps run only after the object is fully built.
    /// </summary>
    private EmailAccount MapEmailAccount(HtblEmailAccountsCachedRow row, EmailError incomingError, EmailError outgoingError)
    {
        var account = new EmailAccount
        {
            AccountId = row.Id,
            ServerIncoming = row.ServerIncoming.Trim(),
            Address = row.Address,
            SslIncoming = row.SslIncoming,
            SslOutgoing = row.SslOutgoing,
            AuthenticationIncoming = row.AuthenticationIncoming,
            AuthenticationOutgoing = row.AuthenticationOutgoing,
            UsernameIncoming = row.UsernameIncoming.Trim(),
            UsernameOutgoing = row.UsernameOutgoing.Trim(),
            UsernameOutgoingReal = row.UsernameOutgoing.Trim(),
            PasswordOutgoing = row.PasswordOutgoing,
            PasswordIncoming = row.PasswordIncoming,
            ServerOutgoing = row.ServerOutgoing.Trim(),
            ServerPortOutgoing = row.ServerPortOutgoing,
            ServerPortIncoming = row.ServerPortIncoming,
            Protocol = row.ProtocolIncoming,
            ProtocolOutgoing = row.ProtocolOutgoing,
            NoIncoming = row.NoIncoming,
            NoOutgoing = row.NoOutgoing,
            LastIncomingError = incomingError,
            LastOutgoingError = outgoingError,
            DisplayName = row.DisplayName,
            Aliases = row.Aliases,
            InboxFolders = row.InboxFolders,
            ArchiveFolder = row.ArchiveFolder,
            TrashFolder = row.TrashFolder,
            ClientIdIncoming = row.ClientIdIncoming,
            ClientSecretIncoming = row.ClientSecretIncoming,
            TenantIdIncoming = row.TenantIdIncoming,
            AzureUserIdIncoming = row.AzureUserIdIncoming,
            ClientIdOutgoing = row.ClientIdOutgoing,
            ClientSecretOutgoing = row.ClientSecretOutgoing,
            TenantIdOutgoing = row.TenantIdOutgoing,
            AzureUserIdOutgoing = row.AzureUserIdOutgoing,
            GraphEndpointIncoming = row.GraphEndpointIncoming,
            GraphEndpointOutgoing = row.GraphEndpointOutgoing
        };

        ResolveAzureUserId(row, account);
        SyncOutgoingAzureUser(row, account);

        return account;
    }

    /// <summary>
    /// For Graph API incoming accounts, looks up the mailbox user and stores its id as
    /// AzureUserIdIncoming. The async call is waited on synchronously. A failure, including the
    /// InvalidOperationException from casting a null client or tenant id, is logged and recorded as
    /// CouldNotObtainAzureUserId on the account row with the current database time.
    /// </summary>
    private void ResolveAzureUserId(HtblEmailAccountsCachedRow row, EmailAccount account)
    {
        if (row.ProtocolIncoming == IncomingMailProtocol.GraphApi)
        {
            Microsoft.Graph.User? user = null;
            try
            {
                user = msGraphMailing.GetUserByEmailAsync((Guid)account.ClientIdIncoming!, (Guid)account.TenantIdIncoming!, account.ClientSecretIncoming, account.Address, (ExchangeEnvironmentName)account.GraphEndpointIncoming.GetValueOrDefault()).GetAwaiter().GetResult();
            }
            catch (Exception exc)
            {
                Logging.Logger.Error(Constants.Helpdesk.LogErrorSetCacheIncoming, exc);
                DB.Instance.ExecuteNonQuery(Constants.Helpdesk.Queries.UpdateIncomingErrorStart + scanConfig.SqlRepository.GetCurrentDateSql + Constants.Helpdesk.Queries.UpdateIncomingErrorEnd, DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.LastError, EmailError.CouldNotObtainAzureUserId), DB.Instance.NewDBParameter(Constants.Helpdesk.QueryParameters.AccountId, account.AccountId));
            }

            // When the lookup failed, the id copied from the cached row stays as it was. A
            // returned user whose id does not parse as a Guid sets the field to null.
            if (user is not null)
            {
                account.AzureUserIdIncoming = Guid.TryParse(user.Id, out var uid) ? uid : null;
            }
        }
    }
}
