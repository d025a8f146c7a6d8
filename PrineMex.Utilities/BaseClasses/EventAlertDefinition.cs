/*
 * Defines an event alert: its name, ID and mail recipients, plus a filter list that starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    public class EventAlertDefinition
    {
        public string Alertname;
        public int ID;
        public List<EventAlertFilter> Filters = new List<EventAlertFilter>();
        public string MailRecipients;
    }
}
