using System;
using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting request: the shared meeting-message fields, followed by the full set of
    /// calendar-item fields, in schema order.
    /// </summary>
    internal class MeetingRequestXmlWriter : XmlObjectWriter<MeetingRequest>
    {
        private MeetingMessageXmlWriter meetingMessageWriter;
        private SingleRecipientXmlWriter organizerWriter;
        private AttendeeXmlWriter attendeeWriter;
        private ArrayOfItemsXmlWriter meetingsWriter;
        private RecurrenceSerializer recurrenceWriter;
        private OccurrenceInfoSerializer occurrenceWriter;
        private DeletedOccurrenceSerializer deletedOccurrenceWriter;
        private TimeZoneSerializer meetingTimeZoneWriter;
        private TimeZoneDefinitionSerializer timeZoneWriter;
        private AnnotatedPostalAddressSerializer locationWriter;
        private ChangeHighlightsXmlWriter changeHighlightsWriter;

        public MeetingRequestXmlWriter(string name, string ns) : base(name, ns)
        {
            meetingMessageWriter = MeetingMessageXmlWriter.GetWriter(null, ns);
        }

        public static MeetingRequestXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<MeetingRequestXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new MeetingRequestXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// The same shape holds throughout. Value types are written only when their bool flag is
        /// set. Objects and lists are written only when they are not null.
        /// </summary>
        public override void Write(XmlWriter writer, MeetingRequest request)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The shared meeting-message fields have to lead. Every calendar field below follows
            // them in the schema sequence.
            meetingMessageWriter.Write(writer, request);
            if (request.MeetingRequestTypeSpecified)
            {
                ValueWriter.Write(writer, request.MeetingRequestType, "MeetingRequestType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.IntendedFreeBusyStatusSpecified)
            {
                ValueWriter.Write(writer, request.IntendedFreeBusyStatus, "IntendedFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.StartSpecified)
            {
                ValueWriter.Write(writer, request.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.EndSpecified)
            {
                ValueWriter.Write(writer, request.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.OriginalStartSpecified)
            {
                ValueWriter.Write(writer, request.OriginalStart, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.IsAllDayEventSpecified)
            {
                ValueWriter.Write(writer, request.IsAllDayEvent, "IsAllDayEvent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.LegacyFreeBusyStatusSpecified)
            {
                ValueWriter.Write(writer, request.LegacyFreeBusyStatus, "LegacyFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Location and When have no flag. They depend on ValueWriter.C to handle an unset
            // value.
            ValueWriter.Write(writer, request.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.When, "When", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.IsMeetingSpecified)
            {
                ValueWriter.Write(writer, request.IsMeeting, "IsMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.IsCancelledSpecified)
            {
                ValueWriter.Write(writer, request.IsCancelled, "IsCancelled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.IsRecurringSpecified)
            {
                ValueWriter.Write(writer, request.IsRecurring, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.MeetingRequestWasSentSpecified)
            {
                ValueWriter.Write(writer, request.MeetingRequestWasSent, "MeetingRequestWasSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // CalendarItemType is guarded by CalendarItemTypeSpecified here. MeetingCancellationXmlWriter and MeetingResponseXmlWriter write CalendarItemType without any guard.
            if (request.CalendarItemTypeSpecified)
            {
                ValueWriter.Write(writer, request.CalendarItemType, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.MyResponseTypeSpecified)
            {
                ValueWriter.Write(writer, request.MyResponseType, "MyResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.Organizer != null)
            {
                organizerWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("Organizer", "http://schemas.microsoft.com/exchange/services/2006/types");
                organizerWriter.Write(writer, request.Organizer);
            }
            // RequiredAttendees, OptionalAttendees and Resources all write their items as
            // "Attendee" elements through AttendeeXmlWriter. Only the wrapper name tells the three lists apart.
            if (request.RequiredAttendees != null)
            {
                writer.WriteStartElement("t", "RequiredAttendees", "http://schemas.microsoft.com/exchange/services/2006/types");
                // A null list leaves out the wrapper element. An empty list writes an empty
                // wrapper.
                foreach (Attendee attendee in request.RequiredAttendees)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, attendee);
                }
                writer.WriteEndElement();
            }
            if (request.OptionalAttendees != null)
            {
                writer.WriteStartElement("t", "OptionalAttendees", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (Attendee attendee in request.OptionalAttendees)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, attendee);
                }
                writer.WriteEndElement();
            }
            if (request.Resources != null)
            {
                writer.WriteStartElement("t", "Resources", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (Attendee resource in request.Resources)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, resource);
                }
                writer.WriteEndElement();
            }
            // The counts are written only when their flags are set, so a count of zero is sent
            // only if the flag says the value is meaningful.
            if (request.ConflictingMeetingCountSpecified)
            {
                ValueWriter.Write(writer, request.ConflictingMeetingCount, "ConflictingMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.AdjacentMeetingCountSpecified)
            {
                ValueWriter.Write(writer, request.AdjacentMeetingCount, "AdjacentMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // The conflicting and adjacent meeting lists share one ArrayOfItemsXmlWriter field. Each lookup
            // uses its own element name, and the field keeps only the last writer.
            if (request.ConflictingMeetings != null)
            {
                meetingsWriter = ArrayOfItemsXmlWriter.GetWriter("ConflictingMeetings", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingsWriter.Write(writer, request.ConflictingMeetings);
            }
            if (request.AdjacentMeetings != null)
            {
                meetingsWriter = ArrayOfItemsXmlWriter.GetWriter("AdjacentMeetings", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingsWriter.Write(writer, request.AdjacentMeetings);
            }
            // Duration and TimeZone have no flags and depend on ValueWriter.C for unset values.
            ValueWriter.Write(writer, request.Duration, "Duration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.TimeZone, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.AppointmentReplyTimeSpecified)
            {
                ValueWriter.Write(writer, request.AppointmentReplyTime, "AppointmentReplyTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.AppointmentSequenceNumberSpecified)
            {
                ValueWriter.Write(writer, request.AppointmentSequenceNumber, "AppointmentSequenceNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.AppointmentStateSpecified)
            {
                ValueWriter.Write(writer, request.AppointmentState, "AppointmentState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.Recurrence != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, request.Recurrence);
            }
            // FirstOccurrence, LastOccurrence and each ModifiedOccurrences item all go through
            // OccurrenceInfoSerializer, and differ only in element name. The order First, Last, Modified, Deleted
            // follows the schema.
            if (request.FirstOccurrence != null)
            {
                occurrenceWriter = OccurrenceInfoSerializer.GetInstance("FirstOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                occurrenceWriter.Write(writer, request.FirstOccurrence);
            }
            if (request.LastOccurrence != null)
            {
                occurrenceWriter = OccurrenceInfoSerializer.GetInstance("LastOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                occurrenceWriter.Write(writer, request.LastOccurrence);
            }
            if (request.ModifiedOccurrences != null)
            {
                writer.WriteStartElement("t", "ModifiedOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (OccurrenceInfo occurrence in request.ModifiedOccurrences)
                {
                    occurrenceWriter = OccurrenceInfoSerializer.GetInstance("Occurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    occurrenceWriter.Write(writer, occurrence);
                }
                writer.WriteEndElement();
            }
            if (request.DeletedOccurrences != null)
            {
                writer.WriteStartElement("t", "DeletedOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Deleted occurrences use DeletedOccurrenceSerializer, not OccurrenceInfoSerializer, so they have a different layout from
                // modified occurrences.
                foreach (DeletedOccurrence deletedOccurrence in request.DeletedOccurrences)
                {
                    deletedOccurrenceWriter = DeletedOccurrenceSerializer.GetInstance("DeletedOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    deletedOccurrenceWriter.Write(writer, deletedOccurrence);
                }
                writer.WriteEndElement();
            }
            // MeetingTimeZone comes before StartTimeZone and EndTimeZone. The start and end zones
            // share one TimeZoneDefinitionSerializer field and differ only in element name.
            if (request.MeetingTimeZone != null)
            {
                meetingTimeZoneWriter = TimeZoneSerializer.GetInstance("MeetingTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingTimeZoneWriter.Write(writer, request.MeetingTimeZone);
            }
            if (request.StartTimeZone != null)
            {
                timeZoneWriter = TimeZoneDefinitionSerializer.GetInstance("StartTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                timeZoneWriter.Write(writer, request.StartTimeZone);
            }
            if (request.EndTimeZone != null)
            {
                timeZoneWriter = TimeZoneDefinitionSerializer.GetInstance("EndTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                timeZoneWriter.Write(writer, request.EndTimeZone);
            }
            if (request.ConferenceTypeSpecified)
            {
                ValueWriter.Write(writer, request.ConferenceType, "ConferenceType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.AllowNewTimeProposalSpecified)
            {
                ValueWriter.Write(writer, request.AllowNewTimeProposal, "AllowNewTimeProposal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // IsOnlineMeeting is written only when IsOnlineMeetingSpecified is set. The two URLs after it are written
            // without a flag.
            if (request.IsOnlineMeetingSpecified)
            {
                ValueWriter.Write(writer, request.IsOnlineMeeting, "IsOnlineMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, request.MeetingWorkspaceUrl, "MeetingWorkspaceUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.NetShowUrl, "NetShowUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.EnhancedLocation != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.Write(writer, request.EnhancedLocation);
            }
            // ChangeHighlights goes after EnhancedLocation and before the wall-clock times, as the
            // schema sequence requires.
            if (request.ChangeHighlights != null)
            {
                changeHighlightsWriter = ChangeHighlightsXmlWriter.GetWriter("ChangeHighlights", "http://schemas.microsoft.com/exchange/services/2006/types");
                changeHighlightsWriter.Write(writer, request.ChangeHighlights);
            }
            // StartWallClock and EndWallClock each have their own flag, StartWallClockSpecified and EndWallClockSpecified, and can be sent
            // independently. The time zone IDs after them have no flag.
            if (request.StartWallClockSpecified)
            {
                ValueWriter.Write(writer, request.StartWallClock, "StartWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.EndWallClockSpecified)
            {
                ValueWriter.Write(writer, request.EndWallClock, "EndWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, request.StartTimeZoneId, "StartTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.EndTimeZoneId, "EndTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
