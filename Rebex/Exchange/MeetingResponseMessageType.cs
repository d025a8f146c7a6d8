/*
 * Meeting reply message adding times, location, recurrence and a proposed start and end, each
 * DateTime with its own Specified flag. CalendarItemType is a string here, as on
 * MeetingCancellationMessageType, not an enum.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingResponseMessageType : Rebex.Exchange.MeetingMessageType {
        public System.DateTime Start;
        public bool StartSpecified;
        public System.DateTime End;
        public bool EndSpecified;
        public string Location;
        public Rebex.Exchange.RecurrenceType Recurrence;
        public string CalendarItemType;
        public System.DateTime ProposedStart;
        public bool ProposedStartSpecified;
        public System.DateTime ProposedEnd;
        public bool ProposedEndSpecified;
        public Rebex.Exchange.EnhancedLocationType EnhancedLocation;
        public MeetingResponseMessageType() {
        }
    }
}
