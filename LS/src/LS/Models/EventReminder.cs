/*
 * Holds per-agent reminder state for an event: the reminder id, the agent, when the next reminder
 * is due and whether it was dismissed. Event keeps these in its ReminderPerAgent dictionary.
 */
using System;

namespace LS.Models {
    public class EventReminder {
        public int ReminderID {
            get;
            set;
        }
        public Agent Agent {
            get;
            set;
        }
        public DateTime NextReminder {
            get;
            set;
        }
        public bool Dismissed {
            get;
            set;
        }

        public EventReminder(int reminderId, Agent agent, DateTime nextReminder, bool dismissed) {
            this.ReminderID = reminderId;
            this.Agent = agent;
            this.NextReminder = nextReminder;
            this.Dismissed = dismissed;
        }
    }
}
