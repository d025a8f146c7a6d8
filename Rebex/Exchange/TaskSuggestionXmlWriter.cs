/*
 * Serializes a TaskSuggestion as the extracted-entity base fields, then TaskString, then an
 * Assignees list whose entries are written as EmailUser elements.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class TaskSuggestionXmlWriter : XmlObjectWriter<TaskSuggestion>
	{
		private ExtractedEntityXmlWriter baseWriter;
		private EmailUserXmlWriter emailUserWriter;
		public TaskSuggestionXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A null element name makes the base fields go inside this suggestion's element.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static TaskSuggestionXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		TaskSuggestionXmlWriter instance=XmlWriterCache.Find<TaskSuggestionXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new TaskSuggestionXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, TaskSuggestion value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.Write(writer, value);
		// TaskString precedes Assignees, the reverse of MeetingSuggestion, where the attendee list
		// comes before the text fields.
		ValueWriter.Write(writer, value.TaskString, "TaskString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A null list omits the Assignees wrapper, while an empty one writes it without children.
		if(value.Assignees!=null) {
		writer.WriteStartElement("t", "Assignees", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(EmailUser assignee in value.Assignees) {
		emailUserWriter=EmailUserXmlWriter.GetWriter("EmailUser", "http://schemas.microsoft.com/exchange/services/2006/types");
		emailUserWriter.Write(writer, assignee);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
