using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a MeetingSuggestion: extracted-entity children, Attendees, Location, Subject,
	/// MeetingString, then the optional start and end times.
	/// </summary>
	internal class MeetingSuggestionXmlWriter : TPC<IAY>
	{
		private RCW baseWriter;
		private EmailUserXmlWriter emailUserWriter;
		public MeetingSuggestionXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A null element name makes the base writer add only children into this element.
		baseWriter=RCW.YE(null, xmlNamespace);
		}
		public static MeetingSuggestionXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		MeetingSuggestionXmlWriter instance=VE.T<MeetingSuggestionXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MeetingSuggestionXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, IAY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.WE(writer, value);
		// Null Attendees skips the element; an empty list writes an empty Attendees element.
		if(value.B!=null) {
		writer.WriteStartElement("t", "Attendees", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(VAY attendee in value.B) {
		// Each attendee becomes an EmailUser element in the types namespace.
		emailUserWriter=EmailUserXmlWriter.GetWriter("EmailUser", "http://schemas.microsoft.com/exchange/services/2006/types");
		emailUserWriter.WE(writer, attendee);
		}
		writer.WriteEndElement();
		}
		ValueWriter.Write(writer, value.M, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.DC, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.WC, "MeetingString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// The Specified flags decide whether a time is written, so an unset flag omits the element
		// whatever StartTime holds.
		if(value.OC) {
		ValueWriter.Write(writer, value.YC, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// EndTime is handled independently, so either time may appear without the other.
		if(value.TC) {
		ValueWriter.Write(writer, value.AC, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
