#pragma warning disable CS8620
#pragma warning disable CS8618
#pragma warning disable CS8602
#pragma warning disable CS8603
#pragma warning disable CS8604

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralvorix.Scanning;
using PrineMex.BL.Helpdesk.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.IDL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using Rebex.Mail;
using Rebex.Net;

namespace PrineMex.BL.Helpdesk;

/// <summary>
///     Handles all Helpdesk related methods and backend actions.
/// </summary>
public partial class HelpdeskManager : IHelpdeskManager
{
    /// <summary>
    ///     Reads all messages of a POP3 mailbox and processes them one by one.
    /// </summary>
    /// <param name="emailAccount">The email account to read.</param>
    /// <param name="connecter">The folder connecter.</param>
    /// <param name="dateTimeService">The date time service.</param>
    private async System.Threading.Tasks.Task ExecuteIncomingPop(EmailAccount emailAccount, IFolderConnecter connecter, IDateTimeService dateTimeService)
    {
        using Pop3? pop3 = traditionalMailing.IncomingPop(emailAccount);
        if (pop3 == null)
        {
            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "No connection to the incoming POP3 server.");
            return;
        }

        // The outer try exists only so Disconnect runs on every path, including a failure of the
        // listing itself.
        try
        {
            try
            {
                foreach (Pop3MessageInfo messageInfo in pop3.GetMessageList(Pop3ListFields.SequenceNumber))
                {
                    MailMessage message;
                    // A message that cannot be fetched is skipped so one bad message does not stop
                    // the rest of the mailbox.
                    try
                    {
                        message = pop3.GetMailMessage(messageInfo.SequenceNumber);
                    }
                    catch (Exception ex)
                    {
                        Logger.Info("Could not retrieve a POP3 message: " + ex?.ToString());
                        continue;
                    }

                    // Processing decides the outcome; deletion follows it so a message is only
                    // removed after it has been handled.
                    EmailAction action = await ProcessIncomingMailAsync(message, emailAccount, connecter, dateTimeService).ConfigureAwait(false);
                    DeletePop3Message(action, pop3, messageInfo, message);
                }
            }
            catch (Exception ex)
            {
                helpdeskLogging.LogEmailError(emailAccount.AccountId, EmailError.IncomingConnection_GenericFailure, true);
                Logger.Info(ex, "Something went wrong when reading the incoming POP3 mailbox.");
            }
        }
        finally
        {
            pop3.Disconnect();
        }
    }
}

public static partial class HistoryManager
{
    /// <summary>
    /// Returns the new history id. The caller's dictionary is changed in place, and Add throws on a
    /// key that is already present, so callers must not pass IntermediateResponse, HistoryType,
    /// ChangedBy, Ticket (when ticketID is non-zero) or HistoryDate (when historyDate is given).
    /// </summary>
    public static int InsertHistory(HistoryType historyType, int ticketID, Dictionary<HistoryItem, object> items, DateTime? historyDate = null, int userID = -1)
    {
        using DataTable? dt = DB.Instance.ExecuteDataset(Queries.SELECT_TICKET_ID, DB.Instance.NewDBParameter("id", ticketID));
        // The flag is derived from the history type, never taken from the caller.
        items.Add(HistoryItem.IntermediateResponse, GetIntermediateResponseTypes().Contains(historyType));
        if (historyDate is not null)
        {
            items.Add(HistoryItem.HistoryDate, historyDate.Value);
        }

        // Values the caller left out are copied from the ticket's current row, so each history row
        // holds a full snapshot; with no matching ticket they stay absent and take the column
        // defaults.
        if (dt!.Rows.Count > 0)
        {
            if (!items.ContainsKey(HistoryItem.TicketState))
            {
                items.Add(HistoryItem.TicketState, dt.Rows[0]["idTicketState"]);
            }

            if (!items.ContainsKey(HistoryItem.TicketType))
            {
                items.Add(HistoryItem.TicketType, dt.Rows[0]["idTicketType"]);
            }

            if (!items.ContainsKey(HistoryItem.Priority))
            {
                items.Add(HistoryItem.Priority, dt.Rows[0]["Priority"]);
            }

            if (!items.ContainsKey(HistoryItem.Team))
            {
                items.Add(HistoryItem.Team, dt.Rows[0]["idTeam"]);
            }

            if (!items.ContainsKey(HistoryItem.Agent))
            {
                items.Add(HistoryItem.Agent, dt.Rows[0]["idAgent"]);
            }

            if (!items.ContainsKey(HistoryItem.User))
            {
                items.Add(HistoryItem.User, dt.Rows[0]["idUser"]);
            }
        }

        StringBuilder sb = new();
        StringBuilder sb1 = new();
        List<IDbDataParameter> paramList = new();
        items.Add(HistoryItem.HistoryType, historyType);
        // A ticket id of 0 leaves the Ticket column unset, yet the last-updated update below still
        // runs with id 0.
        if (ticketID != 0)
        {
            items.Add(HistoryItem.Ticket, ticketID);
        }

        items.Add(HistoryItem.ChangedBy, userID);
        // Column and parameter names come from the enum names, so each HistoryItem name must match
        // a History column exactly; the values travel as parameters, not as text in the statement.
        foreach (KeyValuePair<HistoryItem, object?> keyValuePair in items)
        {
            string param = "@" + keyValuePair.Key;
            sb.Append("[" + keyValuePair.Key + "], ");
            sb1.Append(param + ", ");
            paramList.Add(DB.Instance.NewDBParameter("@" + keyValuePair.Key, keyValuePair.Value ?? DBNull.Value));
        }

        // Trims the trailing ", " left by the loop, e.g. "TicketState, Priority, " becomes
        // "TicketState, Priority".
        string keys = sb.ToString().TrimEnd(' ', ',');
        string values = sb1.ToString().TrimEnd(' ', ',');

        DB.Instance.ExecuteInsert("INSERT INTO History (" + keys + ") VALUES (" + values + ");", out int intResult, paramList.ToArray());
        // The timestamp comes from the database clock, not the local machine, and is stored
        // together with the new history id.
        DateTime now = DB.Instance.GetDBDate();
        DB.Instance.ExecuteNonQuery(Queries.UPDATE_TICKET_LAST_UPDATED, DB.Instance.NewDBParameter("lastupdate", now), DB.Instance.NewDBParameter("id", ticketID), DB.Instance.NewDBParameter("historyId", intResult));
        return intResult;
    }

    /// <summary>
    /// Builds the base snapshot from the ticket; optional values are added only when not null, so
    /// InsertHistory fills User from the ticket row when userId2 is null.
    /// </summary>
    public static Dictionary<HistoryItem, object> AddHistoryItemsToDictionary(Ticket t, int? userId2, int? noteId, DateTime? date, int? status, bool fillAgentId2 = false)
    {
        Dictionary<HistoryItem, object> items = new()
        {
            {
                HistoryItem.TicketState, t.TicketStateId
            },
            {
                HistoryItem.TicketType, t.TicketTypeId
            },
            {
                HistoryItem.Priority, t.Priority
            },
            {
                HistoryItem.Team, t.TeamId
            },
            {
                HistoryItem.Agent, t.AgentId
            }
        };

        // ProcessedBy is set to the ticket's current agent, not to a separate argument.
        if (fillAgentId2)
        {
            items.Add(HistoryItem.ProcessedBy, t.AgentId);
        }

        if (userId2 != null)
        {
            items.Add(HistoryItem.User, userId2);
        }

        if (noteId != null)
        {
            items.Add(HistoryItem.Note, noteId);
        }

        if (date != null)
        {
            items.Add(HistoryItem.HistoryDate, date);
        }

        if (status != null)
        {
            items.Add(HistoryItem.Status, status);
        }

        return items;
    }

    /// <summary>
    ///     Get the ticket history types that count as an intermediate response.
    /// </summary>
    /// <returns>
    ///     A list of ticket history types that are flagged as an intermediate response in the history.
    /// </returns>
    private static List<HistoryType> GetIntermediateResponseTypes()
    {
        // A new list is built on every call; membership decides the IntermediateResponse flag
        // stored in each history row.
        return new()
        {
            HistoryType.PublicMessageChangedToNote,
            HistoryType.PublicMessageRemoved,
            HistoryType.PublicMessageChanged,
            HistoryType.IntermediateResponse,
            HistoryType.AutomaticClosingSoon,
            HistoryType.ResolutionNoteChanged,
            HistoryType.TicketReopened,
            HistoryType.AgentAssigned,
            HistoryType.TeamAssigned,
            HistoryType.ApprovalAdded,
            HistoryType.ApprovalModified,
            HistoryType.ApprovalResponseAdded,
            HistoryType.PriorityChanged,
            HistoryType.TicketMerged,
            HistoryType.TicketUnmerged,
            HistoryType.ApprovalRemoved,
            HistoryType.ApprovalResponseModified,
            HistoryType.ApprovalResponseRemoved,
        };
    }
}

/// <summary>Filter based on a regex on a <see cref="Rebex.Mail.MailMessage">MailMessage</see>.</summary>
/// <remarks><para>Extended by MailFilterRegex.</para></remarks>
public abstract class MailFilter : IMailFilter
{
    /// <summary><see cref="MailFilter" /> constructor is used to initialize MailFilter instances.</summary>
    protected MailFilter()
    {
    }

    /// <summary>
    ///     Determines whether the <see cref="MailMessage">message</see> is within the restrictions defined by
    ///     the Sender,
    ///     Subject, Body or Attachments of the message.
    /// </summary>
    /// <param name="info"> The message that needs to be matched.</param>
    /// <param name="singleString">
    ///     If defined the IsMatch method will apply the MethodRegex to the defined string instead of the message.
    /// </param>
    /// <returns>True if the message or string matches to the regex, otherwise false. Null if an error occured.</returns>
    public TriState IsMatch(MailMessage? info, string singleString = "")
    {
        // Null is reported as TriState.Null, not false, so callers can tell "no message" apart
        // from "no match".
        if (info == null)
        {
            return TriState.Null;
        }

        return IsMatch(new MailMessageInfo(info), singleString);
    }

    /// <summary>
    ///     Determines whether the <see cref="IMessageInfoWrapper">message</see> is within the restrictions defined by
    ///     the Sender, Subject, Body or Attachments of the message.
    /// </summary>
    /// <param name="info"> The message that needs to be matched.</param>
    /// <param name="singleString">
    ///     If defined the IsMatch method will apply the MethodRegex to the defined string instead of the message.
    /// </param>
    /// <returns>True if the message or string matches to the regex, otherwise false. Null if an error occured.</returns>
    public abstract TriState IsMatch(IMessageInfoWrapper? info, string singleString = "");
}

/// <summary>Filter based on a regex on a MessageInfo.</summary>
/// <remarks>
///     <para>Extends <see cref="MailFilter" />.</para>
/// </remarks>
public class MailFilterRegex : MailFilter
{
    private readonly string _regex;

    private readonly FilterType _type;

    /// <summary>
    ///     <see cref="MailFilterRegex">MailFilterRegex</see> constructor is used to initialize new
    ///     <see cref="MailFilterRegex">MailFilterRegex</see>
    ///     instances.
    /// </summary>
    /// <param name="regex"> The regex that will be used for this mailFilter.</param>
    /// <param name="type"> The part of the message the regex is applied to.</param>
    public MailFilterRegex(string regex, FilterType type)
    {
        _regex = regex;
        _type = type;
    }

    /// <summary>
    ///     Determines whether the <see cref="IMessageInfoWrapper">message</see> is within the restrictions defined by
    ///     the Sender,
    ///     Subject, Body or Attachments of the message.
    /// </summary>
    /// <param name="info">The message that needs to be matched.</param>
    /// <param name="singleString">
    ///     If defined the IsMatch method will apply the MethodRegex to the defined string instead of the message.
    /// </param>
    /// <returns>True if the message or string matches to the regex, otherwise false. Null if an error occured.</returns>
    public override TriState IsMatch(IMessageInfoWrapper info, string singleString = "")
    {
        if (info == null)
        {
            Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Invalid message to match.");

            return TriState.Null;
        }

        // With no singleString the filter matches the part of the message picked by the filter
        // type; otherwise it matches only that string.
        if (string.IsNullOrWhiteSpace(singleString))
        {
            Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Argument provided, doing a sum match");

            string[] subjectMatch = null;

            // A filter type not listed here leaves subjectMatch null and the result is
            // TriState.Null.
            switch (_type)
            {
                case FilterType.Subject:
                    subjectMatch = info.Subject;

                    break;
                case FilterType.Body:
                    subjectMatch = info.Body;

                    break;
                case FilterType.Attachment:
                    subjectMatch = info.Attachment;

                    break;
                case FilterType.Sender:
                    subjectMatch = info.Sender;

                    break;
                case FilterType.Domain:
                    subjectMatch = info.Domain;

                    break;
            }

            if (subjectMatch == null)
            {
                Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Invalid message to match, most likely empty or null.");
            }

            if (string.IsNullOrWhiteSpace(_regex))
            {
                Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Could not get regex from list should not happen.");
            }

            // A missing message part or an empty pattern gives Null, not false.
            if (subjectMatch == null || string.IsNullOrWhiteSpace(_regex))
            {
                return TriState.Null;
            }

            foreach (string nextSubjectMatch in subjectMatch)
            {
                Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Regex filter filtering on " + _type + ": " + nextSubjectMatch + " against regex " + _regex);
            }

            // True if any one value matches, e.g. any sender of several. Null entries are skipped.
            // Matching ignores case and times out after 200 ms, in which case Regex throws
            // RegexMatchTimeoutException to the caller.
            return (TriState)subjectMatch.Any(s => s != null && Regex.IsMatch(s, _regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)));
        }

        if (string.IsNullOrWhiteSpace(_regex))
        {
            Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Could not get regex from list should not happen.");
            return TriState.Null;
        }

        Logger.LogSection(LogSection.HelpdeskMailFilter, LogLevel.Debug, "Regex filtering on " + singleString + " against regex " + _regex);

        // Same case-insensitive, 200 ms rule as the message match.
        return (TriState)Regex.IsMatch(singleString, _regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200));
    }
}
