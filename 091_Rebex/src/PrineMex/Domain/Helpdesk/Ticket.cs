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
    }
}
