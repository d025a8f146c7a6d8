/*
 * Keeps outgoing helpdesk mails in an in-memory list guarded by its own lock, with a second locked
 * list for failed mails. Producers add mails through PushMailItem, which rejects a second mail
 * with the same HistId. Consumers either peek with GetNextMailItem or remove with PopMailItem.
 * Both go through HandleMailItem and receive a clone rather than the stored item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Helpdesk;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;

namespace PrineMex.BL.Helpdesk
{
    public class EmailQueue : IEmailQueue
    {
        private readonly object _lockOutgoingEmails = new object();
        private readonly List<TicketMail> _listOutgoingEmails = new List<TicketMail>();

        private readonly object _lockFailedEmails = new object();
        private readonly List<TicketMail> _listFailedEmails = new List<TicketMail>();

        /// <summary>
        /// Returns the stored list itself, not a copy, so the lock covers only fetching the
        /// reference. Code that uses the list afterwards runs outside the lock.
        /// </summary>
        public List<TicketMail> OutgoingEmails
        {
            get
            {
                lock (_lockOutgoingEmails)
                {
                    return _listOutgoingEmails;
                }
            }
        }

        public List<TicketMail> FailedEmails
        {
            get
            {
                lock (_lockFailedEmails)
                {
                    return _listFailedEmails;
                }
            }
        }

        public TicketMail PopMailItem(int accountId = -1, string usernameOutgoing = "")
        {
            return HandleMailItem(accountId, usernameOutgoing, true);
        }

        public TicketMail GetNextMailItem(int accountId = -1, string usernameOutgoing = "")
        {
            return HandleMailItem(accountId, usernameOutgoing, false);
        }

        /// <summary>
        /// With accountId -1 the first queued mail is chosen; otherwise the first mail whose
        /// AccountId matches. For queued accounts [5,7,5], accountId 7 picks index 1 and accountId
        /// 9 gives null, and an empty queue also gives null. When delete is true the original is
        /// removed under the same lock, so two callers popping through this method cannot take the
        /// same entry.
        /// </summary>
        public TicketMail HandleMailItem(int accountId = -1, string usernameOutgoing = "", bool delete = false)
        {
            lock (_lockOutgoingEmails)
            {
                if (_listOutgoingEmails.Count <= 0)
                {
                    return null;
                }
                int index = accountId == -1 ? 0 : _listOutgoingEmails.FindIndex(item => item.AccountId == accountId);
                if (index > -1)
                {
                    TicketMail item = _listOutgoingEmails[index].Clone();
                    if (delete)
                        _listOutgoingEmails.RemoveAt(index);
                    return item;
                }
                return null;
            }
        }

        public void PushMailItem(TicketMail email)
        {
            lock (_lockOutgoingEmails)
            {
                try
                {
                    // Joins the recipient addresses only for the duplicate log message. If reading
                    // them throws, the catch logs the HistId and the mail is not queued.
                    string agentIds = string.Join(";", email.MailMessage.To.Select(a => a.Address));
                    if (_listOutgoingEmails.Any(item => item.HistId == email.HistId))
                    {
                        Logger.LogSection(LogSection.MAIL, LogLevel.ERROR, "A duplicate create-email thread tried to process Email HistId: " + email.HistId + ". Sent Agents: " + agentIds);
                        return;
                    }
                    _listOutgoingEmails.Add(email);        
                }
                catch (Exception)
                {
                    Logger.LogSection(LogSection.MAIL, LogLevel.ERROR, "Email with HistId: " + email.HistId);
                    return;
                }
            }
        }
    }
}
