/*
 * Records one dated, titled entry about an event, typed by EventInfoType and tied to an event id,
 * a user id and an agent. Event keeps a list of these in its EventInfo field.
 */
using System;
using LS.Enums;

namespace LS.Models {
    public class EventInfo {

        public EventInfo(int infoId, EventInfoType type, int eventId, int userId, string title, DateTime date, Agent agent) {
            this.InfoID = infoId;
            this.Agent = agent;
            this.Type = type;
            this.Title = title;
            this.UserID = userId;
            this.Date = date;
            this.EventID = eventId;
        }

        /// <summary>
        /// Sets the same values as the overload above except InfoID, which stays at 0.
        /// </summary>
        public EventInfo(EventInfoType type, int eventId, int userId, string title, DateTime date, Agent agent) {
            this.Agent = agent;
            this.Type = type;
            this.Title = title;
            this.UserID = userId;
            this.Date = date;
            this.EventID = eventId;
        }

        public int InfoID {
            get;
            set;
        }
        public Agent Agent {
            get;
            set;
        }
        public EventInfoType Type {
            get;
            set;
        }
        public string Title {
            get;
            set;
        }
        public int UserID {
            get;
            set;
        }
        public DateTime Date {
            get;
            set;
        }
        public int EventID {
            get;
            set;
        }

    }
}
