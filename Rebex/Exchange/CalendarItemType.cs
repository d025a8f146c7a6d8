/*
 * Calendar entry extending ItemType with timing, attendee, recurrence, time-zone and online
 * meeting data. Every value-type field here has a Specified twin, because DateTime, bool, int and
 * enum fields cannot be null and would otherwise read as DateTime.MinValue, false or 0 when
 * absent; reference and array fields are simply null.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class CalendarItemType : Rebex.Exchange.ItemType {
        public string UID;
        public System.DateTime RecurrenceId;
        public bool RecurrenceIdSpecified;
        public System.DateTime DateTimeStamp;
        public bool DateTimeStampSpecified;
        /// <summary>
        /// Start and End are separate optional values; nothing here checks that End follows Start.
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
        public bool IsResponseRequested;
        public bool IsResponseRequestedSpecified;
        /// <summary>
        /// Named CalendarItemTypeValue because a C# member may not share its enclosing class's
        /// name.
        /// </summary>
        public Rebex.Exchange.CalendarItemTypeType CalendarItemTypeValue;
        public bool CalendarItemTypeValueSpecified;
        public Rebex.Exchange.ResponseTypeType MyResponseType;
        public bool MyResponseTypeSpecified;
        public Rebex.Exchange.SingleRecipientType Organizer;
        /// <summary>
        /// The three attendee arrays are independent, and a null array differs from an empty one.
        /// </summary>
        public Rebex.Exchange.AttendeeType[] RequiredAttendees;
        public Rebex.Exchange.AttendeeType[] OptionalAttendees;
        public Rebex.Exchange.AttendeeType[] Resources;
        /// <summary>
        /// These counts are stored apart from the ConflictingMeetings and AdjacentMeetings arrays,
        /// so a count of 2 beside a null array is representable.
        /// </summary>
        public int ConflictingMeetingCount;
        public bool ConflictingMeetingCountSpecified;
        public int AdjacentMeetingCount;
        public bool AdjacentMeetingCountSpecified;
        public Rebex.Exchange.NonEmptyArrayOfAllItemsType ConflictingMeetings;
        public Rebex.Exchange.NonEmptyArrayOfAllItemsType AdjacentMeetings;
        /// <summary>
        /// Duration and TimeZone are plain strings, so no parsing or validation happens here.
        /// </summary>
        public string Duration;
        public string TimeZone;
        public System.DateTime AppointmentReplyTime;
        public bool AppointmentReplyTimeSpecified;
        public int AppointmentSequenceNumber;
        public bool AppointmentSequenceNumberSpecified;
        /// <summary>
        /// AppointmentState and ConferenceType are raw ints, so any int value can be stored.
        /// </summary>
        public int AppointmentState;
        public bool AppointmentStateSpecified;
        /// <summary>
        /// Recurrence holds an abstract pattern and an abstract range; both need a type test before
        /// their fields can be read.
        /// </summary>
        public Rebex.Exchange.RecurrenceType Recurrence;
        public Rebex.Exchange.OccurrenceInfoType FirstOccurrence;
        public Rebex.Exchange.OccurrenceInfoType LastOccurrence;
        public Rebex.Exchange.OccurrenceInfoType[] ModifiedOccurrences;
        public Rebex.Exchange.DeletedOccurrenceInfoType[] DeletedOccurrences;
        /// <summary>
        /// Time zone data has three forms, MeetingTimeZone, the two TimeZoneDefinitionType fields
        /// and the two id strings, and nothing here keeps them consistent.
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
        public System.DateTime StartWallClock;
        public bool StartWallClockSpecified;
        public System.DateTime EndWallClock;
        public bool EndWallClockSpecified;
        public string StartTimeZoneId;
        public string EndTimeZoneId;
        public Rebex.Exchange.LegacyFreeBusyType IntendedFreeBusyStatus;
        public bool IntendedFreeBusyStatusSpecified;
        public string JoinOnlineMeetingUrl;
        public Rebex.Exchange.OnlineMeetingSettingsType OnlineMeetingSettings;
        public bool IsOrganizer;
        public bool IsOrganizerSpecified;
        public CalendarItemType() {
        }
    }
}
