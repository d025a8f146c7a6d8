using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a meeting response. It has the same layout as JDW, plus ProposedStart and ProposedEnd
    /// for a counter-proposal.
    /// </summary>
    internal class RDW : XmlObjectWriter<NOY>
    {
        private TDW meetingMessageWriter;
        private RecurrenceSerializer recurrenceWriter;
        private AnnotatedPostalAddressSerializer locationWriter;

        public RDW(string name, string ns) : base(name, ns)
        {
            meetingMessageWriter = TDW.YE(null, ns);
        }

        public static RDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<RDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new RDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Field order mirrors JDW up to CalendarItemType. The proposed times go between
        /// CalendarItemType and EnhancedLocation.
        /// </summary>
        public override void Write(XmlWriter writer, NOY response)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            meetingMessageWriter.Write(writer, response);
            if (response.FO)
            {
                ValueWriter.Write(writer, response.BO, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.MO)
            {
                ValueWriter.Write(writer, response.XO, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, response.JA, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (response.LT != null)
            {
                recurrenceWriter = RecurrenceSerializer.GetInstance("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, response.LT);
            }
            ValueWriter.Write(writer, response.BQ, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // ProposedStart and ProposedEnd are each written only when their flag (NO, SO) is set.
            // Either one can be sent without the other.
            if (response.NO)
            {
                ValueWriter.Write(writer, response.LO, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.SO)
            {
                ValueWriter.Write(writer, response.EO, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (response.YJ != null)
            {
                locationWriter = AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation", "http://schemas.microsoft.com/exchange/services/2006/types");
                locationWriter.Write(writer, response.YJ);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
