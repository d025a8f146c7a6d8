/*
 * Meeting message adding times, location, recurrence and enhanced location; its CalendarItemType
 * field is a string, unlike the enum of that name on MeetingRequestMessageType.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingCancellationMessageType : Rebex.Exchange.MeetingMessageType {
        public System.DateTime Start;
        public bool StartSpecified;
        public System.DateTime End;
        public bool EndSpecified;
        public string Location;
        public Rebex.Exchange.RecurrenceType Recurrence;
        public string CalendarItemType;
        public Rebex.Exchange.EnhancedLocationType EnhancedLocation;
        public MeetingCancellationMessageType() {
        }
    }
}
