using System;

namespace LS.Models.Helpdesk
{
    /// <summary>A ticket no agent has taken yet, as the agents of its teams see it.</summary>
    public class UnassignedNotification
    {
        public UnassignedNotification(int ticketId, string subject, DateTime date, Priority priority, TicketType ticketType, string icon, string typeName)
        {
            TicketID = ticketId;
            Subject = subject;
            Date = date;
            Priority = priority;
            TicketType = ticketType;
            Icon = icon;
            TypeName = typeName;
        }

        public int TicketID { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public Priority Priority { get; set; }
        public TicketType TicketType { get; set; }
        public string Icon { get; set; }
        public string TypeName { get; set; }
    }
}
