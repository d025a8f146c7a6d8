/*
 * Extracted meeting suggestion: attendees, location, subject, the MeetingString text and optional
 * start and end times gated by Specified flags, plus the inherited Position.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingSuggestionType : Rebex.Exchange.EntityType {
        public Rebex.Exchange.EmailUserType[] Attendees;
        public string Location;
        public string Subject;
        public string MeetingString;
        public System.DateTime StartTime;
        public bool StartTimeSpecified;
        public System.DateTime EndTime;
        public bool EndTimeSpecified;
        public MeetingSuggestionType() {
        }
    }
}
