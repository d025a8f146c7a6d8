/*
 * Serializes a MeetingSuggestion: the extracted-entity base fields first, then the attendee list,
 * location, subject, meeting string and optional start and end times. Attendees are written as
 * EmailUser elements through a cached EmailUserXmlWriter. The time values only appear when their
 * Specified flags are set.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class MeetingSuggestionXmlWriter : XmlObjectWriter<MeetingSuggestion>
	{
		private ExtractedEntityXmlWriter baseWriter;
		private EmailUserXmlWriter emailUserWriter;
		public MeetingSuggestionXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A nameless base writer, so the base fields merge into this suggestion's element.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static MeetingSuggestionXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		MeetingSuggestionXmlWriter instance=XmlWriterCache.Find<MeetingSuggestionXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MeetingSuggestionXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, MeetingSuggestion value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.Write(writer, value);
		// A null list writes no Attendees element. Otherwise each attendee becomes an EmailUser
		// element holding Name and UserId.
		if(value.Attendees!=null) {
		writer.WriteStartElement("t", "Attendees", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(EmailUser attendee in value.Attendees) {
		emailUserWriter=EmailUserXmlWriter.GetWriter("EmailUser", "http://schemas.microsoft.com/exchange/services/2006/types");
		emailUserWriter.Write(writer, attendee);
		}
		writer.WriteEndElement();
		}
		ValueWriter.Write(writer, value.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.MeetingString, "MeetingString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A suggestion with StartTimeSpecified true and EndTimeSpecified false writes StartTime
		// but no EndTime element.
		if(value.StartTimeSpecified) {
		ValueWriter.Write(writer, value.StartTime, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.EndTimeSpecified) {
		ValueWriter.Write(writer, value.EndTime, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
