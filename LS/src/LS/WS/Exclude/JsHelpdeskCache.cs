using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using Newtonsoft.Json;
using LS.Models.Helpdesk;

// LS.Enums.Notification holds the installation notices' headings; the helpdesk notification is this one.
using Notification = LS.Models.Notification;
namespace LS.WS.Exclude
{
    /// <summary>
    /// What the helpdesk shows one signed-in user without asking the database each time: the
    /// agent's notifications (by history id), the unassigned tickets (by ticket id), the due
    /// event reminders and event news (by event or info id), and the server state the master
    /// page adds (mail server errors, scan servers, index building).
    /// </summary>
    public class JsHelpdeskCache
    {
        private readonly object sync = new object();

        public JsHelpdeskCache(WebUser user)
        {
            User = user;
        }

        [JsonIgnore]
        public WebUser User { get; }

        public Dictionary<int, Notification> Notifications { get; } = new Dictionary<int, Notification>();

        public Dictionary<int, UnassignedNotification> Unassigned { get; private set; } = new Dictionary<int, UnassignedNotification>();

        public Dictionary<int, EventNotification> Reminders { get; } = new Dictionary<int, EventNotification>();

        public Dictionary<int, EventNotification> EventInfos { get; } = new Dictionary<int, EventNotification>();

        /// <summary>The due reminders and the event news together, as the main master lists them.</summary>
        public List<EventNotification> EventReminders
        {
            get { lock (sync) return Reminders.Values.Concat(EventInfos.Values).ToList(); }
        }

        public List<string[]> Mailservers { get; private set; } = new List<string[]>();

        public ConcurrentBag<string[]> ScanServers { get; set; } = new ConcurrentBag<string[]>();

        /// <summary>The scan servers' notifications the top bar lists, made from ScanServers; set by the main master
        /// and the menu (LS.WS.MenuNotifications) as they read the scan-server list.</summary>
        public List<Notification> ScanServerNotifications { get; set; } = new List<Notification>();

        public bool BuildingIndex { get; set; }

        /// <summary>The tickets of each of the user's filter tabs (tab id -> count); set by the heartbeat (LS.WS.RefreshCache).</summary>
        public Dictionary<string, int> TabTicketCount { get; set; } = new Dictionary<string, int>();

        /// <summary>Moment of the last refresh; notifications newer than it are added on the next one (before the first:
        /// 1900-01-01, the console's "no date", which a SQL Server datetime parameter takes where DateTime.MinValue overflows).</summary>
        public DateTime LastUpdate { get; private set; } = NoDate;

        private static readonly DateTime NoDate = new DateTime(1900, 1, 1);

        /// <summary>Reads what is new since the last refresh (everything when full) for the session's user.</summary>
        public JsHelpdeskCache RefreshCache(string sessionId, bool full)
        {
            lock (sync)
            {
                DateTime now = DateTime.Now;
                if (User.IsAgent())
                {
                    if (full)
                        Notifications.Clear();
                    foreach (var notification in NotificationController.GetNewAgentNotifications(User, full ? NoDate : LastUpdate))
                        Notifications[notification.Key] = notification.Value;
                    Unassigned = UnassignedNotificationController.GetUnassignedNotifications(User);
                }
                LastUpdate = now;
            }
            RefreshReminders();
            return this;
        }

        /// <summary>Collects the agent's reminders that are due and not dismissed, and the event news addressed to the agent.</summary>
        public void RefreshReminders()
        {
            lock (sync)
            {
                Reminders.Clear();
                EventInfos.Clear();
                if (!User.IsAgent())
                    return;
                Client client = ClientController.GetCachedClient(User.UserID);
                foreach (Event evt in EventController.GetCachedEvents().Values)
                {
                    if (evt.ReminderPerAgent.TryGetValue(User.AgentID, out EventReminder reminder) && reminder != null && !reminder.Dismissed && reminder.NextReminder <= DateTime.Now)
                        Reminders[evt.EventID] = new EventNotification(reminder.ReminderID, evt, EventInfoType.Reminder, client, reminder.NextReminder);
                    foreach (EventInfo info in evt.EventInfo.Where(x => x.Agent != null && x.Agent.AgentID == User.AgentID))
                        EventInfos[info.InfoID] = EventReminderController.CreatEventInfoNotification(info);
                }
            }
        }

        public void SetMailservers(List<string[]> mailservers)
        {
            Mailservers = new List<string[]>(mailservers);
        }

        public Notification GetNotificationByTicketid(int ticketId)
        {
            lock (sync)
                return Notifications.Values.FirstOrDefault(x => x.TicketID == ticketId);
        }

        /// <summary>Drops the ticket's notifications; of one history type only unless type is None.</summary>
        public void RemoveNotificationByTicketid(int ticketId, HistoryType type = HistoryType.None)
        {
            lock (sync)
            {
                foreach (int key in Notifications.Where(x => x.Value.TicketID == ticketId && (type == HistoryType.None || x.Value.TypeID == (int)type)).Select(x => x.Key).ToList())
                    Notifications.Remove(key);
            }
        }

        public void RemoveUnassignedNotification(int ticketId)
        {
            lock (sync)
                Unassigned.Remove(ticketId);
        }

        /// <summary>Drops the event's due reminder (the reminders are kept by event id: EventReminderController's dismiss
        /// and snooze name the event).</summary>
        public void RemoveEventReminder(int eventId)
        {
            lock (sync)
                Reminders.Remove(eventId);
        }

        public void RemoveEventInfo(int infoId)
        {
            lock (sync)
                EventInfos.Remove(infoId);
        }
    }
}
