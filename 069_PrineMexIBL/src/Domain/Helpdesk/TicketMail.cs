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

        /// <summary>
        /// A copy whose fields can be changed without touching the queued item (the message itself is shared).
        /// </summary>
        public TicketMail Clone() => (TicketMail)MemberwiseClone();
    }
}
