using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a TaskSuggestion as the shared extracted-entity children followed by TaskString and
	/// an optional Assignees list.
	/// </summary>
	internal class TaskSuggestionXmlWriter : TPC<SAY>
	{
		private RCW baseWriter;
		private EmailUserXmlWriter emailUserWriter;
		public TaskSuggestionXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The base writer gets a null element name so it emits only child content inside this
		// element rather than a wrapper of its own.
		baseWriter=RCW.YE(null, xmlNamespace);
		}
		public static TaskSuggestionXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		// Cache key is namespace, a slash, then element name, so a null element name gives a key
		// ending in the slash.
		TaskSuggestionXmlWriter instance=VE.T<TaskSuggestionXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new TaskSuggestionXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, SAY value)
		{
		// A null ElementName means this writer is nested as a base writer and must not open its
		// own element.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.WE(writer, value);
		ValueWriter.Write(writer, value.O, "TaskString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A null Assignees list writes no Assignees element at all, while an empty list writes an
		// empty Assignees element.
		if(value.A!=null) {
		writer.WriteStartElement("t", "Assignees", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(VAY assignee in value.A) {
		emailUserWriter=EmailUserXmlWriter.GetWriter("EmailUser", "http://schemas.microsoft.com/exchange/services/2006/types");
		emailUserWriter.WE(writer, assignee);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
