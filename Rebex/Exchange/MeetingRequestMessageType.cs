/*
 * Meeting request extending MeetingMessageType, and through it MessageType and ItemType, with
 * nearly the same scheduling fields CalendarItemType declares plus ChangeHighlights. The two
 * classes are unrelated by inheritance, so copying between them must go field by field. Every
 * value-type field here has a Specified twin.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingRequestMessageType : Rebex.Exchange.MeetingMessageType {
        /// <summary>
        /// Both enums are gated by their Specified flags, so their zero values count only when
        /// flagged.
        /// </summary>
        public Rebex.Exchange.MeetingRequestTypeType MeetingRequestType;
        public bool MeetingRequestTypeSpecified;
        public Rebex.Exchange.LegacyFreeBusyType IntendedFreeBusyStatus;
        public bool IntendedFreeBusyStatusSpecified;
        /// <summary>
        /// Start and End are independent optional values; nothing here requires End to follow
        /// Start.
        /// </summary>
        public System.DateTime Start;
        public bool StartSpecified;
        public System.DateTime End;
        public bool EndSpecified;
        public System.DateTime OriginalStart;
        public bool OriginalStartSpecified;
        public bool IsAllDayEvent;
        public bool IsAllDayEventSpecified;
        public Rebex.Exchange.LegacyFreeBusyType LegacyFreeBusyStatus;
        public bool LegacyFreeBusyStatusSpecified;
        public string Location;
        public string When;
        public bool IsMeeting;
        public bool IsMeetingSpecified;
        public bool IsCancelled;
        public bool IsCancelledSpecified;
        public bool IsRecurring;
        public bool IsRecurringSpecified;
        public bool MeetingRequestWasSent;
        public bool MeetingRequestWasSentSpecified;
        /// <summary>
        /// This field holds a CalendarItemTypeType enum; on CalendarItemType the same data is named
        /// CalendarItemTypeValue.
        /// </summary>
        public Rebex.Exchange.CalendarItemTypeType CalendarItemType;
        public bool CalendarItemTypeSpecified;
        public Rebex.Exchange.ResponseTypeType MyResponseType;
        public bool MyResponseTypeSpecified;
        public Rebex.Exchange.SingleRecipientType Organizer;
        /// <summary>
        /// Attendee arrays may be null or empty, and the two are distinct.
        /// </summary>
        public Rebex.Exchange.AttendeeType[] RequiredAttendees;
        public Rebex.Exchange.AttendeeType[] OptionalAttendees;
        public Rebex.Exchange.AttendeeType[] Resources;
        /// <summary>
        /// Counts are stored apart from the meeting arrays, so a count of 3 beside a one-element
        /// array is representable.
        /// </summary>
        public int ConflictingMeetingCount;
        public bool ConflictingMeetingCountSpecified;
        public int AdjacentMeetingCount;
        public bool AdjacentMeetingCountSpecified;
        public Rebex.Exchange.NonEmptyArrayOfAllItemsType ConflictingMeetings;
        public Rebex.Exchange.NonEmptyArrayOfAllItemsType AdjacentMeetings;
        public string Duration;
        public string TimeZone;
        public System.DateTime AppointmentReplyTime;
        public bool AppointmentReplyTimeSpecified;
        public int AppointmentSequenceNumber;
        public bool AppointmentSequenceNumberSpecified;
        /// <summary>
        /// AppointmentState and ConferenceType are raw ints, not enums.
        /// </summary>
        public int AppointmentState;
        public bool AppointmentStateSpecified;
        /// <summary>
        /// Recurrence holds abstract pattern and range objects that need type tests to read.
        /// </summary>
        public Rebex.Exchange.RecurrenceType Recurrence;
        public Rebex.Exchange.OccurrenceInfoType FirstOccurrence;
        public Rebex.Exchange.OccurrenceInfoType LastOccurrence;
        public Rebex.Exchange.OccurrenceInfoType[] ModifiedOccurrences;
        public Rebex.Exchange.DeletedOccurrenceInfoType[] DeletedOccurrences;
        /// <summary>
        /// Time zone data comes in three unlinked forms: MeetingTimeZone, the two
        /// TimeZoneDefinitionType fields and the two id strings.
        /// </summary>
        public Rebex.Exchange.TimeZoneType MeetingTimeZone;
        public Rebex.Exchange.TimeZoneDefinitionType StartTimeZone;
        public Rebex.Exchange.TimeZoneDefinitionType EndTimeZone;
        public int ConferenceType;
        public bool ConferenceTypeSpecified;
        public bool AllowNewTimeProposal;
        public bool AllowNewTimeProposalSpecified;
        public bool IsOnlineMeeting;
        public bool IsOnlineMeetingSpecified;
        public string MeetingWorkspaceUrl;
        public string NetShowUrl;
        public Rebex.Exchange.EnhancedLocationType EnhancedLocation;
        /// <summary>
        /// ChangeHighlights has no counterpart on CalendarItemType and is null unless set.
        /// </summary>
        public Rebex.Exchange.ChangeHighlightsType ChangeHighlights;
        public System.DateTime StartWallClock;
        public bool StartWallClockSpecified;
        public System.DateTime EndWallClock;
        public bool EndWallClockSpecified;
        public string StartTimeZoneId;
        public string EndTimeZoneId;
        public MeetingRequestMessageType() {
        }
    }
}
