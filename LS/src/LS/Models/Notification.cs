/*
 * Holds one notification entry built from its history, type, action, ticket, user and rule values.
 * The declaration is one part of a partial class, and this part only stores what the constructor
 * receives.
 */
using System;

namespace LS.Models
{
    public partial class Notification
    {
        /// <summary>
        /// Many neighbouring parameters share a type, such as historyId, typeId, status, ticketId,
        /// userId and type, so swapped arguments still compile. Keep every call in the same order
        /// as this signature.
        /// </summary>
        public Notification(int historyId, int typeId, string name, DateTime date, string actionName, string iconColor, string reason, int status, string action, int ticketId, string subject, int userId, bool isNew, int type, string ruleName)
        {
            HistoryID = historyId;
            TypeID = typeId;
            Name = name;
            Date = date;
            ActionName = actionName;
            IconColor = iconColor;
            Reason = reason;
            Status = status;
            Action = action;
            TicketID = ticketId;
            Subject = subject;
            UserID = userId;
            IsNew = isNew;
            Type = type;
            RuleName = ruleName;
        }

        public int HistoryID { get; set; }
        public int TypeID { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Reason { get; set; }
        public int Status { get; set; }
        public string Action { get; set; }
        public int TicketID { get; set; }
        public string Subject { get; set; }
        public int UserID { get; set; }
        public bool IsNew { get; set; }
        public int Type { get; set; }
        public string RuleName { get; set; }
    }
}
