/*
 * Meeting message extending MessageType with a link to the calendar item, processing flags, a
 * response type, UID and timestamps; the request, cancellation and response message types derive
 * from it. Every value-type field has a Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingMessageType : Rebex.Exchange.MessageType {
        public Rebex.Exchange.ItemIdType AssociatedCalendarItemId;
        public bool IsDelegated;
        public bool IsDelegatedSpecified;
        public bool IsOutOfDate;
        public bool IsOutOfDateSpecified;
        public bool HasBeenProcessed;
        public bool HasBeenProcessedSpecified;
        public Rebex.Exchange.ResponseTypeType ResponseType;
        public bool ResponseTypeSpecified;
        public string UID;
        public System.DateTime RecurrenceId;
        public bool RecurrenceIdSpecified;
        public System.DateTime DateTimeStamp;
        public bool DateTimeStampSpecified;
        public bool IsOrganizer;
        public bool IsOrganizerSpecified;
        public MeetingMessageType() {
        }
    }
}
