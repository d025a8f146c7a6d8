/*
 * Bundles an event with the EventInfoType values it reports, for one notification. There are two
 * pairs of constructors: one pair sets a reminder id, the receiving Client and a change date, and
 * the other sets a ready-made due text. In each pair, the single-type form wraps its type in a
 * one-element list. TranslateReminderTypes turns the types into one display string and stores it
 * in ReminderTypeString, which stays null until that method runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS.Enums;
using LS.Extensions;

namespace LS.Models.Helpdesk {
    public class EventNotification {
        public int ReminderID {
            get;
            set;
        }
        public Event Event {
            get;
            set;
        }
        public List<EventInfoType> ReminderTypes {
            get;
            set;
        }
        public Client User {
            get;
            set;
        }
        public string DueString {
            get;
            set;
        }
        public string ReminderTypeString {
            get;
            private set;
        }
        public DateTime ChangeDate {
            get;
            set;
        }

        public EventNotification(int reminderId, Event @event, List<EventInfoType> reminderTypes, Client user, DateTime changeDate) {
            this.ReminderID = reminderId;
            this.Event = @event;
            this.ReminderTypes = reminderTypes;
            this.User = user;
            this.ChangeDate = changeDate;
        }

        public EventNotification(int reminderId, Event @event, EventInfoType reminderType, Client user, DateTime changeDate) {
            List<EventInfoType> reminderTypes = new List<EventInfoType>(){ reminderType };
            this.ReminderID = reminderId;
            this.Event = @event;
            this.ReminderTypes = reminderTypes;
            this.User = user;
            this.ChangeDate = changeDate;
        }

        public EventNotification(Event @event, List<EventInfoType> reminderTypes, string dueString) {
            this.Event = @event;
            this.ReminderTypes = reminderTypes;
            this.DueString = dueString;
        }

        public EventNotification(Event @event, EventInfoType reminderType, string dueString) {
            List<EventInfoType> reminderTypes = new List<EventInfoType>(){ reminderType };
            this.Event = @event;
            this.ReminderTypes = reminderTypes;
            this.DueString = dueString;
        }

        /// <summary>
        /// Each type's description is translated, HTML-encoded and joined with ", ", and the
        /// trailing separator is trimmed. The whole text is then lowercased and only its first
        /// character raised, so descriptions translating to "Changed" and "Reminder" give "Changed,
        /// reminder". ReminderTypes must be non-null.
        /// </summary>
        public string TranslateReminderTypes() {
            ReminderTypeString = "";
            foreach(EventInfoType t in this.ReminderTypes) {
                ReminderTypeString += HttpUtility.HtmlEncode(Tr.Do(t.GetDescription(), Tr.TranslationEncoding.None));
                ReminderTypeString += ", ";
            }
            // TrimEnd removes every trailing comma and space, including any that end the last
            // translated description.
            ReminderTypeString = ReminderTypeString.TrimEnd(new char[] { ',', ' ' });
            ReminderTypeString = Strings.UCaseFirst(ReminderTypeString.ToLowerInvariant());
            return ReminderTypeString;
        }
    }
}
