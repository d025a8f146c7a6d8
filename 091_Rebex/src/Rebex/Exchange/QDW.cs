using System;
using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting request: the shared meeting-message fields, followed by the full set of
    /// calendar-item fields, in schema order.
    /// </summary>
    internal class QDW : XmlObjectWriter<EOY>
    {
        private TDW meetingMessageWriter;
        private SingleRecipientXmlWriter organizerWriter;
        private AttendeeXmlWriter attendeeWriter;
        private XFC meetingsWriter;
        private RecurrenceSerializer recurrenceWriter;
        private OccurrenceInfoSerializer occurrenceWriter;
        private DeletedOccurrenceSerializer deletedOccurrenceWriter;
        private TimeZoneSerializer meetingTimeZoneWriter;
        private TimeZoneDefinitionSerializer timeZoneWriter;
        private AnnotatedPostalAddressSerializer locationWriter;
        private KDW changeHighlightsWriter;

        public QDW(string name, string ns) : base(name, ns)
        {
            meetingMessageWriter = TDW.YE(null, ns);
        }

        public static QDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<QDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new QDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// The same shape holds throughout. Value types are written only when their bool flag is
        /// set. Objects and lists are written only when they are not null.
        /// </summary>
        public override void Write(XmlWriter writer, EOY request)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The shared meeting-message fields have to lead. Every calendar field below follows
            // them in the schema sequence.
            meetingMessageWriter.Write(writer, request);
            if (request.XQ)
            {
                ValueWriter.Write(writer, request.FQ, "MeetingRequestType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.UJ)
            {
                ValueWriter.Write(writer, request.KJ, "IntendedFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.FO)
            {
                ValueWriter.Write(writer, request.BO, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.MO)
            {
                ValueWriter.Write(writer, request.XO, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.WA)
            {
                ValueWriter.Write(writer, request.DA, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.OA)
            {
                ValueWriter.Write(writer, request.YA, "IsAllDayEvent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.TA)
            {
                ValueWriter.Write(writer, request.AA, "LegacyFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Location and When have no flag. They depend on ValueWriter.C to handle an unset
            // value.
            ValueWriter.Write(writer, request.JA, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.RA, "When", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.KA)
            {
                ValueWriter.Write(writer, request.QA, "IsMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.GA)
            {
                ValueWriter.Write(writer, request.UA, "IsCancelled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.NA)
            {
                ValueWriter.Write(writer, request.LA, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.SA)
            {
                ValueWriter.Write(writer, request.EA, "MeetingRequestWasSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // CalendarItemType is guarded by MQ here. JDW and RDW write BQ without any guard.
            if (request.MQ)
            {
                ValueWriter.Write(writer, request.BQ, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.PA)
            {
                ValueWriter.Write(writer, request.HA, "MyResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.IA != null)
            {
                organizerWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("Organizer", "http://schemas.microsoft.com/exchange/services/2006/types");
                organizerWriter.Write(writer, request.IA);
            }
            // RequiredAttendees, OptionalAttendees and Resources all write their items as
            // "Attendee" elements through AttendeeXmlWriter. Only the wrapper name tells the three lists apart.
            if (request.BA != null)
            {
                writer.WriteStartElement("t", "RequiredAttendees", "http://schemas.microsoft.com/exchange/services/2006/types");
                // A null list leaves out the wrapper element. An empty list writes an empty
                // wrapper.
                foreach (XWY attendee in request.BA)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, attendee);
                }
                writer.WriteEndElement();
            }
            if (request.FA != null)
            {
                writer.WriteStartElement("t", "OptionalAttendees", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (XWY attendee in request.FA)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, attendee);
                }
                writer.WriteEndElement();
            }
            if (request.XA != null)
            {
                writer.WriteStartElement("t", "Resources", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (XWY resource in request.XA)
                {
                    attendeeWriter = AttendeeXmlWriter.GetObjectXmlWriter("Attendee", "http://schemas.microsoft.com/exchange/services/2006/types");
                    attendeeWriter.Write(writer, resource);
                }
                writer.WriteEndElement();
            }
            // The counts are written only when their flags are set, so a count of zero is sent
            // only if the flag says the value is meaningful.
            if (request.DT)
            {
                ValueWriter.Write(writer, request.MA, "ConflictingMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.WT)
            {
                ValueWriter.Write(writer, request.CT, "AdjacentMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // The conflicting and adjacent meeting lists share one XFC writer field. Each lookup
            // uses its own element name, and the field keeps only the last writer.
            if (request.YT != null)
            {
                meetingsWriter = XFC.YE("ConflictingMeetings", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingsWriter.Write(writer, request.YT);
            }
            if (request.OT != null)
            {
                meetingsWriter = XFC.YE("AdjacentMeetings", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingsWriter.Write(writer, request.OT);
            }
            // Duration and TimeZone have no flags and depend on ValueWriter.C for unset values.
            ValueWriter.Write(writer, request.AT, "Duration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.TT, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.RT)
            {
                ValueWriter.Write(writer, request.JT, "AppointmentReplyTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.KT)
            {
                ValueWriter.Write(writer, request.QT, "AppointmentSequenceNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.GT)
            {
                ValueWriter.Write(writer, request.UT, "AppointmentState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.LT != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, request.LT);
            }
            // FirstOccurrence, LastOccurrence and each ModifiedOccurrences item all go through
            // OccurrenceInfoSerializer, and differ only in element name. The order First, Last, Modified, Deleted
            // follows the schema.
            if (request.NT != null)
            {
                occurrenceWriter = OccurrenceInfoSerializer.GetInstance("FirstOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                occurrenceWriter.Write(writer, request.NT);
            }
            if (request.ET != null)
            {
                occurrenceWriter = OccurrenceInfoSerializer.GetInstance("LastOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                occurrenceWriter.Write(writer, request.ET);
            }
            if (request.ST != null)
            {
                writer.WriteStartElement("t", "ModifiedOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (VYY occurrence in request.ST)
                {
                    occurrenceWriter = OccurrenceInfoSerializer.GetInstance("Occurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    occurrenceWriter.Write(writer, occurrence);
                }
                writer.WriteEndElement();
            }
            if (request.VT != null)
            {
                writer.WriteStartElement("t", "DeletedOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Deleted occurrences use DeletedOccurrenceSerializer, not OccurrenceInfoSerializer, so they have a different layout from
                // modified occurrences.
                foreach (ZYY deletedOccurrence in request.VT)
                {
                    deletedOccurrenceWriter = DeletedOccurrenceSerializer.GetInstance("DeletedOccurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    deletedOccurrenceWriter.Write(writer, deletedOccurrence);
                }
                writer.WriteEndElement();
            }
            // MeetingTimeZone comes before StartTimeZone and EndTimeZone. The start and end zones
            // share one TimeZoneDefinitionSerializer field and differ only in element name.
            if (request.ZT != null)
            {
                meetingTimeZoneWriter = TimeZoneSerializer.GetInstance("MeetingTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                meetingTimeZoneWriter.Write(writer, request.ZT);
            }
            if (request.HT != null)
            {
                timeZoneWriter = TimeZoneDefinitionSerializer.GetInstance("StartTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                timeZoneWriter.Write(writer, request.HT);
            }
            if (request.PT != null)
            {
                timeZoneWriter = TimeZoneDefinitionSerializer.GetInstance("EndTimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
                timeZoneWriter.Write(writer, request.PT);
            }
            if (request.BT)
            {
                ValueWriter.Write(writer, request.IT, "ConferenceType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.XT)
            {
                ValueWriter.Write(writer, request.FT, "AllowNewTimeProposal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // IsOnlineMeeting is written only when DJ is set. The two URLs after it are written
            // without a flag.
            if (request.DJ)
            {
                ValueWriter.Write(writer, request.MT, "IsOnlineMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, request.CJ, "MeetingWorkspaceUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.WJ, "NetShowUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (request.YJ != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.Write(writer, request.YJ);
            }
            // ChangeHighlights goes after EnhancedLocation and before the wall-clock times, as the
            // schema sequence requires.
            if (request.DK != null)
            {
                changeHighlightsWriter = KDW.YE("ChangeHighlights", "http://schemas.microsoft.com/exchange/services/2006/types");
                changeHighlightsWriter.Write(writer, request.DK);
            }
            // StartWallClock and EndWallClock each have their own flag, AJ and JJ, and can be sent
            // independently. The time zone IDs after them have no flag.
            if (request.AJ)
            {
                ValueWriter.Write(writer, request.OJ, "StartWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (request.JJ)
            {
                ValueWriter.Write(writer, request.TJ, "EndWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, request.RJ, "StartTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, request.QJ, "EndTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
