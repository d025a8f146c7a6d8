/*
 * Represents a ticket by id and subject, with its date, priority, state, sender, agent and ticket
 * type as linked objects; ToString prints only the id and subject.
 */
using System;
using System.Text;

namespace LS.Models
{
    public class Ticket
    {
        public Ticket(int ticketId, string subject)
        {
            TicketID = ticketId;
            Subject = subject;
        }

        public int TicketID { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public Priority Language { get; set; }
        public Priority Priority { get; set; }
        public State State { get; set; }
        /// <summary>
        /// SenderID and AgentID hold Client and Agent objects, not numeric ids.
        /// </summary>
        public Client SenderID { get; set; }
        public Agent AgentID { get; set; }
        public TicketType TicketType { get; set; }
        public override string ToString()
        {
            var returnString = new StringBuilder("*** Ticket ***  \n");
            returnString.Append("TicketID : " + TicketID + "\n");
            returnString.Append("Subject : " + Subject + "\n");
            returnString.Append("******   \n");
            return returnString.ToString();
        }
    }
}
