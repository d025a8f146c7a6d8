using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the fields shared by meeting messages. The request, message and response writers all
    /// reuse it with a null name, so these fields land inside their elements.
    /// </summary>
    internal class MeetingMessageXmlWriter : XmlObjectWriter<MeetingMessage>
    {
        private MessageXmlWriter messageWriter;
        private ItemIdXmlWriter calendarItemIdWriter;

        public MeetingMessageXmlWriter(string name, string ns) : base(name, ns)
        {
            // The message writer has a null name, so the base message fields are written directly
            // into this element and always come first.
            messageWriter = MessageXmlWriter.GetWriter(null, ns);
        }

        public static MeetingMessageXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<MeetingMessageXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new MeetingMessageXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Every value-type field below is guarded by its own bool flag. Unset fields are left out
        /// instead of being sent as defaults.
        /// </summary>
        public override void Write(XmlWriter writer, MeetingMessage meetingMessage)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The message fields must come before the meeting fields, because the schema extends
            // the message type.
            messageWriter.Write(writer, meetingMessage);
            if (meetingMessage.AssociatedCalendarItemId != null)
            {
                calendarItemIdWriter = ItemIdXmlWriter.GetWriter("AssociatedCalendarItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                calendarItemIdWriter.Write(writer, meetingMessage.AssociatedCalendarItemId);
            }
            if (meetingMessage.IsDelegatedSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.IsDelegated, "IsDelegated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.IsOutOfDateSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.IsOutOfDate, "IsOutOfDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.HasBeenProcessedSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.HasBeenProcessed, "HasBeenProcessed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.ResponseTypeSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.ResponseType, "ResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // UID has no flag. Whether a null UID is left out depends on ValueWriter.C.
            ValueWriter.Write(writer, meetingMessage.UID, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (meetingMessage.RecurrenceIdSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.RecurrenceId, "RecurrenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.DateTimeStampSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.DateTimeStamp, "DateTimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (meetingMessage.IsOrganizerSpecified)
            {
                ValueWriter.Write(writer, meetingMessage.IsOrganizer, "IsOrganizer", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
