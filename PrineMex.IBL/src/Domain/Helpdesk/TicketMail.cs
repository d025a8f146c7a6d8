using System;
using PrineMex.Domain.Helpdesk.Enums;
using Rebex.Mail;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// A ticket mail waiting in the outgoing queue: the message, the helpdesk account that sends it
    /// and the history entry it belongs to (the queue's duplicate key). It holds a Rebex MailMessage,
    /// so it stands here beside IEmailQueue rather than in PrineMex.Domain.
    /// </summary>
    public class TicketMail
    {
        public int AccountId { get; set; }
        public int HistId { get; set; }
        public MailMessage MailMessage { get; set; }

        /// <summary>The helpdesk account the mail is sent from (AccountId follows it).</summary>
        public EmailAccount Email { get; set; }
        /// <summary>The ticket the mail is about (0: none).</summary>
        public int TicketId { get; set; }
        /// <summary>Whether a successful send resets the ticket's viewed flag.</summary>
        public bool UpdateTicket { get; set; }
        /// <summary>Whether the send result is written to the history entry's status.</summary>
        public bool UpdateHistory { get; set; }
        /// <summary>When the mail may be tried again.</summary>
        public DateTime Date { get; set; }
        public int Retries { get; set; }
        /// <summary>The last send error, written as a note when the retries are used up.</summary>
        public string Error { get; set; }
        public OutgoingMailProtocol Protocol { get; set; }

        public TicketMail()
        {
        }

        public TicketMail(EmailAccount email, MailMessage mailMessage, int ticketId, int histId, bool updateTicket, bool updateHistory,
            DateTime date, int retries, string error, OutgoingMailProtocol protocol)
        {
            Email = email;
            AccountId = email?.AccountId ?? 0;
            MailMessage = mailMessage;
            TicketId = ticketId;
            HistId = histId;
            UpdateTicket = updateTicket;
            UpdateHistory = updateHistory;
            Date = date;
            Retries = retries;
            Error = error;
            Protocol = protocol;
        }

        /// <summary>
        /// A copy whose fields can be changed without touching the queued item (the message itself is shared).
        /// </summary>
        public TicketMail Clone() => (TicketMail)MemberwiseClone();
    }
}
