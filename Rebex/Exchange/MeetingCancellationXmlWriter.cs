using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting message that carries time, location and recurrence fields on top of the
    /// shared meeting-message fields.
    /// </summary>
    internal class MeetingCancellationXmlWriter : XmlObjectWriter<MeetingCancellation>
    {
        private MeetingMessageXmlWriter meetingMessageWriter;
        private RecurrenceSerializer recurrenceWriter;
        private AnnotatedPostalAddressSerializer locationWriter;

        public MeetingCancellationXmlWriter(string name, string ns) : base(name, ns)
        {
            // The shared meeting-message writer is registered with a null name under this
            // namespace. MeetingCancellationXmlWriter, MeetingResponseXmlWriter and MeetingRequestXmlWriter all share that same lookup key.
            meetingMessageWriter = MeetingMessageXmlWriter.GetWriter(null, ns);
        }

        public static MeetingCancellationXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<MeetingCancellationXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new MeetingCancellationXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, MeetingCancellation message)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            meetingMessageWriter.Write(writer, message);
            // Start and End are written only when StartSpecified and EndSpecified are set. An unset time would otherwise
            // be sent as the default date.
            if (message.StartSpecified)
            {
                ValueWriter.Write(writer, message.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (message.EndSpecified)
            {
                ValueWriter.Write(writer, message.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, message.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (message.Recurrence != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.WriteObject(writer, message.Recurrence);
            }
            ValueWriter.Write(writer, message.CalendarItemType, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // EnhancedLocation comes after CalendarItemType. This matches the schema sequence, so
            // keep it in this position.
            if (message.EnhancedLocation != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.WriteObject(writer, message.EnhancedLocation);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
