using PrineMex.Domain.Helpdesk;
using System.Collections.Generic;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// Queue with helpdesk emails to send
    /// </summary>
    public interface IEmailQueue
    {
        /// <summary>
        /// Gets the outgoing emails currently in the queue.
        /// </summary>
        /// <c>List of outgoing emails</c>
        List<TicketMail> OutgoingEmails { get; }

        /// <summary>
        /// Gets the failed emails currently in the queue.
        /// </summary>
        /// <c>List of failed emails</c>
        List<TicketMail> FailedEmails { get; }

        /// <summary>
        /// Pop the next mail item of the Mail Queue of a certain account
        /// This removes the item from the queue
        /// </summary>
        /// <param name="accountId">The account id</param>
        /// <param name="usernameOutgoing">The username outgoing</param>
        /// <returns></returns>
        TicketMail PopMailItem(int accountId = -1, string usernameOutgoing = "");
        /// <summary>
        /// Get the next mail item of the Mail Queue of a certain account
        /// This does not remove the item from the queue
        /// </summary>
        /// <param name="accountId">The account id</param>
        /// <param name="usernameOutgoing">The username outgoing</param>
        /// <returns></returns>
        TicketMail GetNextMailItem(int accountId = -1, string usernameOutgoing = "");
        /// <summary>
        /// Handle the next mail item in the queue for a certain account
        /// Set it to failed or remove it from mailqueue
        /// </summary>
        /// <param name="accountId">The account id</param>
        /// <param name="usernameOutgoing">The username outgoing</param>
        /// <param name="delete">if set to <c>false</c> then the mailitem will be set to failed</param>
        /// <returns></returns>
        TicketMail HandleMailItem(int accountId = -1, string usernameOutgoing = "", bool delete = false);
        /// <summary>
        /// Adds an email to the queue.
        /// </summary>
        void PushMailItem(TicketMail email);
    }
}
