using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting response. It has the same layout as MeetingCancellationXmlWriter, plus ProposedStart and ProposedEnd
    /// for a counter-proposal.
    /// </summary>
    internal class MeetingResponseXmlWriter : XmlObjectWriter<MeetingResponse>
    {
        private MeetingMessageXmlWriter meetingMessageWriter;
        private RecurrenceSerializer recurrenceWriter;
        private AnnotatedPostalAddressSerializer locationWriter;

        public MeetingResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            meetingMessageWriter = MeetingMessageXmlWriter.GetWriter(null, ns);
        }

        public static MeetingResponseXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<MeetingResponseXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new MeetingResponseXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Field order mirrors MeetingCancellationXmlWriter up to CalendarItemType. The proposed times go between
        /// CalendarItemType and EnhancedLocation.
        /// </summary>
        public override void Write(XmlWriter writer, MeetingResponse response)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            meetingMessageWriter.Write(writer, response);
            if (response.StartSpecified)
            {
                ValueWriter.Write(writer, response.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.EndSpecified)
            {
                ValueWriter.Write(writer, response.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, response.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (response.Recurrence != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, response.Recurrence);
            }
            ValueWriter.Write(writer, response.CalendarItemType, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // ProposedStart and ProposedEnd are each written only when their flag (ProposedStartSpecified, ProposedEndSpecified) is set.
            // Either one can be sent without the other.
            if (response.ProposedStartSpecified)
            {
                ValueWriter.Write(writer, response.ProposedStart, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.ProposedEndSpecified)
            {
                ValueWriter.Write(writer, response.ProposedEnd, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.EnhancedLocation != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.Write(writer, response.EnhancedLocation);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
