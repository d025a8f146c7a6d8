/*
 * Sends queued helpdesk ticket mail through either an EWS client or an SMTP client, and records
 * the outcome on the ticket, its history and the account's mail error log. Both send methods
 * follow the same path: connect and log in with the account settings from the passed item, then
 * pop the next queued item for that account and sender from the shared email queue and send that
 * item. On success, the ticket and history are updated. On failure, the error is classified and
 * the item is either tracked for retry or, once retries run out, finalized with a ticket state
 * change, a note and a failed history status. After a completed attempt, each method calls
 * RetryFailedEmails, but connection and login failures return before reaching it.
 */
using PrineMex.BL.Helpdesk.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace PrineMex.BL.Helpdesk {
    [CLSCompliant(false)]
    public partial class HelpdeskManager : IHelpdeskManager {

        private readonly IHelpdeskConfig helpdeskConfig;
        private readonly IHelpdeskLogging helpdeskLogging;
        private int activeSendCount;
        private readonly IScanConfig scanConfig;
        private readonly EwsMailing ewsMailing;
        private readonly MsGraphMailing msGraphMailing;
        private readonly TraditionalMailing traditionalMailing;
        private readonly IEmailQueue emailQueue;

        /// <summary>
        /// Stores the injected configuration, logging, mail-queue and mailing collaborators so they
        /// can be shared by every send.
        /// </summary>
        public HelpdeskManager(IHelpdeskConfig helpdeskConfig, IHelpdeskLogging helpdeskLogging, IScanConfig scanConfig,
            EwsMailing ewsMailing, MsGraphMailing msGraphMailing, TraditionalMailing traditionalMailing, IEmailQueue emailQueue) {
            this.helpdeskConfig = helpdeskConfig;
            this.helpdeskLogging = helpdeskLogging;
            this.scanConfig = scanConfig;
            this.msGraphMailing = msGraphMailing;
            this.traditionalMailing = traditionalMailing;
            this.emailQueue = emailQueue;
            this.ewsMailing = ewsMailing;
        }

        /// <summary>
        /// The 100 ms timeout bounds each match, so a pathological input throws a
        /// RegexMatchTimeoutException instead of blocking. Singleline lets the dot also match
        /// newlines inside a tag.
        /// </summary>
        private static readonly Regex replyHeaderPattern = new Regex(@"^<img[^>].*src\="".*[^=""]""[^>].*$", RegexOptions.Singleline,
            TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// Splits a src attribute into three groups: the text before the literal ":450:", that
        /// marker itself, and the remainder up to the final non-quote character.
        /// </summary>
        private static readonly Regex signaturePattern = new Regex(@"(src\="".*)(\:450\:)(.*[^""])", RegexOptions.None, TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// Captures an underscore followed by digits inside a src attribute value, with the digits
        /// in group 3 and the extension-like tail in group 4.
        /// </summary>
        private static readonly Regex quotedTextPattern = new Regex(@"(src\="".*)(_)(\d+)(\..*[^""])", RegexOptions.None,
            TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// Sends one queued ticket mail over EWS. The passed item supplies only the connection and
        /// login settings; the message actually sent is the item popped from the queue for the same
        /// account and sender.
        /// </summary>
        private void SendEwsMail(TicketMail e, IDateTimeService dateTimeService)
        {
            // Created outside the try block so that the finally block can disconnect and dispose
            // it on every exit, including the early returns.
            var ewsClient = new Ews();
            try
            {
                // A mailing log writer is attached only when the Mailing section logs at Debug or
                // Information.
                if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Debug) || Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Information))
                {
                    ewsClient.LogWriter = new MailingLogWriter();
                }

                // These values are captured before e is replaced by the popped item, because they
                // form the queue key.
                var accountId = e.Email.AccountId;
                var senderAddress = e.Email.UsernameOutgoing;

                try
                {
                    // Server certificates are validated, so an invalid certificate surfaces as the
                    // TlsException handled below.
                    ewsClient.Settings.SslAcceptAllCertificates = false;
                    ewsClient.Connect(e.Email.ServerOutgoing);
                    // The flag is a nullable bool; it is read with .Value.
                    if (e.Email.AuthenticationOutgoing.Value)
                    {
                        try
                        {
                            ewsClient.Login(e.Email.UsernameOutgoing, e.Email.PasswordOutgoing);
                        }
                        catch
                        {
                            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Information))
                            {
                                helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.IncorrectOutgoingCredentials, false);
                            }
                            // The fallback login uses UsernameOutgoingReal with the same password.
                            // If this login also fails, the exception reaches the catch blocks
                            // below, which end the call.
                            ewsClient.Login(e.Email.UsernameOutgoingReal, e.Email.PasswordOutgoing);
                        }
                    }
                }
                catch (TlsException)
                {
                    // A TLS failure is logged as an SSL handshake error. The return skips the
                    // queue pop, so the item stays queued, and it also skips RetryFailedEmails.
                    helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.SSLHandshakeError, false);
                    return;
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Unable to send mail");
                    helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.FailedToConnectToOutboundMailServer, false);
                    return;
                }

                try
                {
                    // From here on, e refers to the popped item, not the one passed in.
                    e = emailQueue.PopMailItem(accountId, senderAddress);
                    try
                    {
                        try
                        {
                            // The clone receives the account address and display name as its
                            // sender, so the queued message itself is not modified. If this send
                            // fails, the unmodified original is sent instead.
                            var cloneMail = e.MailMessage.Clone();
                            cloneMail.From.Add(new MailAddress(e.Email.Address, e.Email.DisplayName));
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "Direct using smtp.from, histId: " + e.HistId, LoggingType.Debug);
                            ewsClient.SendMessage(cloneMail);

                        }
                        catch (Exception ex)
                        {
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, ex, "Direct using smtp.from address failed",
                                LoggingType.Debug);

                            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Information))
                            {
                                helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.IncorrectOutgoingCredentials, false);
                            }

                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "Using Email.from: " + e.HistId, LoggingType.Debug);
                            ewsClient.SendMessage(e.MailMessage);
                        }
                        // Logs NoError for the account after a successful send.
                        helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.NoError, false);
                        if (e.UpdateTicket)
                        {
                            // Resets the ticket's viewed flag to 0, so the sent reply shows as
                            // unseen.
                            DB.Instance.ExecuteNonQuery(SQLProcResource.Helpdesk_TicketUpdate,
                                DB.Instance.NewDBParameter("@ticketJID", e.TicketId),
                                DB.Instance.NewDBParameter("@viewed", 0));
                        }
                        if (e.UpdateHistory)
                        {
                            UpdateHistoryStatus(e.HistId, e.TicketId, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // errorFound marks a failure that must be finalized now, whatever the
                        // retry count is.
                        var errorFound = false;
                        // A connection-closed error is matched by its exact message, ignoring
                        // case. It is only tracked for retry while Retries is 3 or less.
                        if (string.Equals(ex.Message, MailingUtility.ConnectionIsClosedErrorMessage, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (e.Retries <= 3)
                            {
                                e.Error = ex.Message;
                                TrackFailedEmail(e);
                            }
                        }
                        else if (e != null && e.TicketId != 0 && e.Retries <= 3)
                        {
                            // Uses the deepest message available, up to two inner levels. For
                            // example, if the inner exception has its own inner exception, that
                            // innermost message is used; otherwise the inner message; otherwise
                            // the top-level message.
                            e.Error = ex.InnerException?.InnerException != null ? ex.InnerException.InnerException.Message : ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                            TrackFailedEmail(e);
                        }
                        else if (e != null)
                        {
                            errorFound = true;
                            e.Error = MailingUtility.ErrorExceeded4y3tries;
                            Logger.DBG("Sending ticket reply failed, number of attempts exceeded. Just log, next time will retry. Exception: " + ex);
                        }
                        else
                        {
                            InsertNote(-1, e.TicketId, string.Empty, e.Error, string.Empty, NoteType.Mail, false, false, true, null, null);
                            Logger.Info("Sending ticket reply failed, number of attempts exceeded. Just log, next time will retry. Exception: " + ex);
                        }

                        // Finalization runs once Retries reaches 3 or errorFound is set. For
                        // example, with Retries = 3, a non-connection error is first tracked at
                        // the branch above (3 <= 3) and is also finalized here (3 >= 3).
                        if (e != null && e.TicketId != 0 && (e.Retries >= 3 || errorFound))
                        {
                            // Loads the ticket's attachment rows. Each row's state column is
                            // compared with the first row of the ajax states result. Every
                            // mismatching row issues another set-state call, always with the same
                            // ClientReplyTicketState.
                            var rd = DB.Instance.ExecuteDataset(
                                SQLProcResource.Helpdesk_TicketAttachments_Get,
                                DB.Instance.NewDBParameter("@ticketJID", e.TicketId));

                            try
                            {
                                var replyStates = DB.Instance.ExecuteDataset(SQLProcResource.Helpdesk_Ticket_GetAjaxStates)
                                    .Rows[0];

                                foreach (DataRow dr in rd.Rows)
                                {
                                    if (dr[MailingUtility.StateParameterName].ToString() !=
                                        Utils.FixDbNull<string>(replyStates[MailingUtility.StateParameterName]))
                                    {
                                        DB.Instance.ExecuteNonQuery(SQLProcResource.Helpdesk_Ticket_SetState,
                                            DB.Instance.NewDBParameter("@ticketJID", e.TicketId),
                                            DB.Instance.NewDBParameter("@ticketState", helpdeskConfig.ClientReplyTicketState));
                                    }
                                }
                            }
                            finally
                            {
                                // The attachments dataset is disposed even if the state lookup or
                                // an update throws.
                                rd?.Dispose();
                            }

                            // Adds a mail note to the ticket only when an error text was recorded.
                            if (!string.IsNullOrWhiteSpace(e.Error))
                            {
                                InsertNote(-1, e.TicketId, string.Empty, e.Error, string.Empty, NoteType.Mail, false, false, true, null, null);
                            }
                        }
                        // History is marked as failed only once the retry count reaches 3.
                        if (e != null && e.UpdateHistory && (e.Retries >= 3))
                        {
                            UpdateHistoryStatus(e.HistId, e.TicketId, false);
                        }
                    }

                    // A 50 ms pause after each attempt, whether it succeeded or failed.
                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    Logger.DBG("Unable to send mail. Exception: " + ex);
                    if (e.UpdateHistory)
                    {
                        UpdateHistoryStatus(e.HistId, e.TicketId, false);
                    }
                }

            }
            catch (Exception ex)
            {
                // Last-resort catch; anything that escapes the inner handlers is logged here and
                // not rethrown.
                Logger.Info(ex, "Send Mail EWS Failure3");
            }
            finally
            {
                ewsClient.Disconnect();
                ewsClient.Dispose();
            }

            // Runs only when the method completes normally; the connection and login returns above
            // skip it.
            RetryFailedEmails(dateTimeService);
        }

        /// <summary>
        /// Sends one queued ticket mail over SMTP. It follows the EWS path, and adds an explicit
        /// port and SSL mode, a 535 credentials check, a sender fallback tied to the login name, a
        /// one-time requeue on a closed connection, and a check for rejected recipients.
        /// </summary>
        private void SendSmtpMail(TicketMail e, IDateTimeService dateTimeService)
        {
            var client = new Smtp();
            try
            {
                if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Debug) || Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Information))
                {
                    client.LogWriter = new MailingLogWriter();
                }

                // Local to this call and starting false. The first connection-closed failure sets
                // it and pushes the item back to the queue instead of tracking it.
                var failedFirstConnection = false;
                var accountId = e.Email.AccountId;
                var emailUsername = e.Email.UsernameOutgoing;
                // Stays empty unless the fallback login with UsernameOutgoingReal was used. The
                // send fallback further down depends on this.
                var selectedAccountUsername = string.Empty;

                try
                {
                    client.Settings.SslAcceptAllCertificates = false;
                    // The port comes from the account, and the SSL mode is derived by
                    // MailingUtility.GetSslMode from the SslOutgoing flag.
                    client.Connect(e.Email.ServerOutgoing, e.Email.ServerPortOutgoing, MailingUtility.GetSslMode(e.Email.SslOutgoing.Value));
                    if ((e.Email.AuthenticationOutgoing.Value))
                    {
                        try
                        {
                            client.Login(e.Email.UsernameOutgoing, e.Email.PasswordOutgoing);
                        }
                        catch
                        {
                            if (Logger.ShouldBeLogged(LogSection.Mailing, LogLevel.Information))
                            {
                                helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.IncorrectOutgoingCredentials, false);
                            }
                            selectedAccountUsername = e.Email.UsernameOutgoingReal;
                            client.Login(e.Email.UsernameOutgoingReal, e.Email.PasswordOutgoing);
                        }
                    }
                }
                catch (TlsException)
                {
                    helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.SSLHandshakeError, false);
                    return;
                }
                catch (SmtpException ex)
                {
                    // Reply code 535 is the SMTP authentication-failure response. It is logged as
                    // invalid credentials or an expired password; any other SMTP error, or one
                    // without a response, is logged as a connection failure.
                    if (ex.Response != null && ex.Response.Code == 535)
                    {
                        helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.InvalidCredentialsOrPasswordExpired, false);
                    }
                    else
                    {
                        helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.FailedToConnectToOutboundMailServer, false);
                    }
                    // As with the other early returns, the item stays queued and RetryFailedEmails
                    // is not called.
                    return;
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Unable to send mail. Email: ");
                    helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.FailedToConnectToOutboundMailServer, false);
                    return;
                }

                try
                {
                    e = emailQueue.PopMailItem(accountId, emailUsername);
                    try
                    {
                        try
                        {
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "Direct using smtp.from, histId: " + e.HistId, LoggingType.Debug);
                            // The message is first sent exactly as queued, without adding a
                            // sender.
                            client.Send(e.MailMessage);
                        }
                        catch (Exception e2)
                        {
                            Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, e2, "Direct using smtp.from address failed", LoggingType.Debug);
                            // The resend runs only when the fallback login was used with a
                            // different name. For example, if UsernameOutgoing is "desk" and the
                            // login succeeded as "desk@host", the clone's From is replaced by
                            // "desk@host". Otherwise the original exception is rethrown to the
                            // handler below.
                            if (!string.IsNullOrEmpty(selectedAccountUsername) && !string.Equals(emailUsername, selectedAccountUsername, StringComparison.InvariantCultureIgnoreCase))
                            {
                                var cloneMail = e.MailMessage.Clone();
                                cloneMail.From = new MailAddressCollection(selectedAccountUsername);
                                Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "Using Email.from: " + e.HistId, LoggingType.Debug);
                                client.Send(cloneMail);
                            }
                            else
                            {
                                Logger.LogSection(LogSection.Helpdesk, LogLevel.Trace, "TicketMail resent failed." + e.HistId, LoggingType.Debug);
                                throw;
                            }
                        }
                        helpdeskLogging.LogEmailError(e.Email.AccountId, EmailError.NoError, false);
                        if (e.UpdateTicket)
                        {
                            DB.Instance.ExecuteNonQuery(SQLProcResource.Helpdesk_TicketUpdate, DB.Instance.NewDBParameter("@ticketJID", e.TicketId), DB.Instance.NewDBParameter("@viewed", 0));
                        }

                        if (e.UpdateHistory)
                        {
                            UpdateHistoryStatus(e.HistId, e.TicketId, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        var errorFound = false;
                        if (string.Equals(ex.Message, MailingUtility.ConnectionIsClosedErrorMessage, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!failedFirstConnection)
                            {
                                failedFirstConnection = true;
                                // Puts the popped item back on the queue, so a later send can pick
                                // it up again.
                                emailQueue.PushMailItem(e);
                            }
                            else if (e.Retries <= 3)
                            {
                                e.Error = ex.Message;
                                TrackFailedEmail(e);
                            }
                        }
                        else if ((ex is SmtpException || ex.InnerException is SmtpException) && (e != null) && (e.TicketId != 0))
                        {
                            // Only when the message contains the given text and the rejected
                            // recipient addresses, joined by CRLF, are not blank, the error is
                            // finalized immediately with that address list.
                            if ((ex.Message.Contains("504-5.7.4 Unrecognized authentication type")) && ((SmtpException)ex).GetRejectedRecipients() != null
                                && !string.IsNullOrWhiteSpace(string.Join("\r\n", ((SmtpException)ex).GetRejectedRecipients().Select(r => r.Address))))
                            {
                                errorFound = true;
                                e.Error = "Rejected Recipients: " + string.Join("\r\n", ((SmtpException)ex).GetRejectedRecipients().Select(r => r.Address));
                            }
                            else if (e.Retries <= 3)
                            {
                                e.Error = "SMTP error, reached retry count: " + ex.Message;
                                TrackFailedEmail(e);
                            }
                        }
                        else if (e != null)
                        {
                            errorFound = true;
                            e.Error = MailingUtility.ErrorExceeded4y3tries;
                            Logger.DBG("Sending ticket reply failed, number of attempts exceeded. Just log, next time will retry. Exception: " + ex);
                        }
                        else
                        {
                            InsertNote(-1, e.TicketId, string.Empty, e.Error, string.Empty, NoteType.Mail, false, false, true, null, null);
                            Logger.Info("Sending ticket reply failed, number of attempts exceeded. Just log, next time will retry. Exception: " + ex);
                        }

                        // Same finalization as the EWS path: ticket state updates per mismatching
                        // attachment row, then an error note.
                        if (e != null && e.TicketId != 0 && (e.Retries >= 3 || errorFound))
                        {
                            var rd = DB.Instance.ExecuteDataset(SQLProcResource.Helpdesk_TicketAttachments_Get, DB.Instance.NewDBParameter("@ticketJID", e.TicketId));

                            try
                            {
                                var replyStates = DB.Instance.ExecuteDataset(SQLProcResource.Helpdesk_Ticket_GetAjaxStates).Rows[0];

                                foreach (DataRow dr in rd.Rows)
                                {
                                    if (dr[MailingUtility.StateParameterName].ToString() !=
                                        Utils.FixDbNull<string>(replyStates[MailingUtility.StateParameterName]))
                                    {
                                        DB.Instance.ExecuteNonQuery(SQLProcResource.Helpdesk_Ticket_SetState,
                                            DB.Instance.NewDBParameter("@ticketJID", e.TicketId),
                                            DB.Instance.NewDBParameter("@ticketState", helpdeskConfig.ClientReplyTicketState));
                                    }
                                }
                            }
                            finally
                            {
                                rd?.Dispose();
                            }

                            if (!string.IsNullOrWhiteSpace(e.Error))
                            {
                                InsertNote(-1, e.TicketId, string.Empty, e.Error, string.Empty, NoteType.Mail, false, false, true, null, null);
                            }
                        }

                        // Marks history as failed once Retries reaches 3, as in the EWS path.
                        if ((e != null) && (e.UpdateHistory) && (e.Retries >= 3))
                        {
                            UpdateHistoryStatus(e.HistId, e.TicketId, false);
                        }
                    }
                }
                catch (Exception)
                {
                    if (e.UpdateHistory)
                    {
                        UpdateHistoryStatus(e.HistId, e.TicketId, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Send Mail SMTP Failure4");
            }
            finally
            {
                // Unlike the EWS path, the 50 ms pause is in the finally block, so it also follows
                // the early returns.
                client.Disconnect();
                client.Dispose();
                Thread.Sleep(50);
            }
            // As in the EWS path, this is skipped by the connection and login returns above.
            RetryFailedEmails(dateTimeService);
        }

        /// <summary>
        /// TryGetValue leaves val at default(T) when the key is absent, so a missing key yields
        /// null for reference types and, for example, 0 for int.
        /// </summary>
        private static T GetValueOrDefault<T>(Dictionary<int, T> dictionary, int key) {
            T val;
            dictionary.TryGetValue(key, out val);
            return val;
        }
    }
}
