using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting message that carries time, location and recurrence fields on top of the
    /// shared meeting-message fields.
    /// </summary>
    internal class JDW : XmlObjectWriter<LOY>
    {
        private TDW meetingMessageWriter;
        private RecurrenceSerializer recurrenceWriter;
        private AnnotatedPostalAddressSerializer locationWriter;

        public JDW(string name, string ns) : base(name, ns)
        {
            // The shared meeting-message writer is registered with a null name under this
            // namespace. JDW, RDW and QDW all share that same lookup key.
            meetingMessageWriter = TDW.YE(null, ns);
        }

        public static JDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<JDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new JDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, LOY message)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            meetingMessageWriter.Write(writer, message);
            // Start and End are written only when FO and MO are set. An unset time would otherwise
            // be sent as the default date.
            if (message.FO)
            {
                ValueWriter.Write(writer, message.BO, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (message.MO)
            {
                ValueWriter.Write(writer, message.XO, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, message.JA, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (message.LT != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.WE(writer, message.LT);
            }
            ValueWriter.Write(writer, message.BQ, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // EnhancedLocation comes after CalendarItemType. This matches the schema sequence, so
            // keep it in this position.
            if (message.YJ != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.WE(writer, message.YJ);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
