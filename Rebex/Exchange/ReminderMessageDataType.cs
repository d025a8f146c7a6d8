/*
 * Reminder text and location with an optional start and end time, each DateTime gated by its own
 * Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ReminderMessageDataType {
        public string ReminderText;
        public string Location;
        public System.DateTime StartTime;
        public bool StartTimeSpecified;
        public System.DateTime EndTime;
        public bool EndTimeSpecified;
        public ReminderMessageDataType() {
        }
    }
}
