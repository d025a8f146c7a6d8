using System;
using System.Collections;
using System.Collections.Generic;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// A helpdesk ticket as the mail processing and the special rules read and change it.
    /// </summary>
    public class Ticket
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public int TicketTypeId { get; set; }
        public int TicketStateId { get; set; }
        public int Priority { get; set; }
        public int? TeamId { get; set; }
        public int? AgentId { get; set; }
        public bool IsPersonal { get; set; }
        /// <summary>
        /// The recipients of the mail the ticket came from (mail address objects).
        /// </summary>
        public IEnumerable ToAddresses { get; set; }
        public List<Task> TaskList { get; set; }
        public List<int> SubscriberIdList { get; set; }
        public string ReplySubject { get; set; }
        public int FromUserId { get; set; }
        /// <summary>Where the ticket came from (2: a mail).</summary>
        public int Source { get; set; }
        public bool Flagged { get; set; }
        public DateTime FlaggedDate { get; set; }
        /// <summary>The helpdesk mail account the ticket came in on.</summary>
        public int AccountId { get; set; }
        /// <summary>The mail's Reply-To addresses, as text.</summary>
        public string ReplyAddress { get; set; }
        public bool ServiceChange { get; set; }
        public bool WebsiteChange { get; set; }
        /// <summary>The alias of the account the mail was sent to, when it was not the account's own address.</summary>
        public string AliasEmail { get; set; }
    }
}
