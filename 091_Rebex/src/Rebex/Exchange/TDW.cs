using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the fields shared by meeting messages. The request, message and response writers all
    /// reuse it with a null name, so these fields land inside their elements.
    /// </summary>
    internal class TDW : XmlObjectWriter<GOY>
    {
        private DXC messageWriter;
        private ItemIdXmlWriter calendarItemIdWriter;

        public TDW(string name, string ns) : base(name, ns)
        {
            // The message writer has a null name, so the base message fields are written directly
            // into this element and always come first.
            messageWriter = DXC.YE(null, ns);
        }

        public static TDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<TDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new TDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Every value-type field below is guarded by its own bool flag. Unset fields are left out
        /// instead of being sent as defaults.
        /// </summary>
        public override void Write(XmlWriter writer, GOY meetingMessage)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The message fields must come before the meeting fields, because the schema extends
            // the message type.
            messageWriter.Write(writer, meetingMessage);
            if (meetingMessage.LQ != null)
            {
                calendarItemIdWriter = ItemIdXmlWriter.GetWriter("AssociatedCalendarItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                calendarItemIdWriter.Write(writer, meetingMessage.LQ);
            }
            if (meetingMessage.EQ)
            {
                ValueWriter.Write(writer, meetingMessage.NQ, "IsDelegated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.VQ)
            {
                ValueWriter.Write(writer, meetingMessage.SQ, "IsOutOfDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.HQ)
            {
                ValueWriter.Write(writer, meetingMessage.ZQ, "HasBeenProcessed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.IQ)
            {
                ValueWriter.Write(writer, meetingMessage.PQ, "ResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // UID has no flag. Whether a null UID is left out depends on ValueWriter.C.
            ValueWriter.Write(writer, meetingMessage.VO, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (meetingMessage.HO)
            {
                ValueWriter.Write(writer, meetingMessage.ZO, "RecurrenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.IO)
            {
                ValueWriter.Write(writer, meetingMessage.PO, "DateTimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.EJ)
            {
                ValueWriter.Write(writer, meetingMessage.NJ, "IsOrganizer", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
