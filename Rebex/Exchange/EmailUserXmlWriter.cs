/*
 * Writes an EmailUser as a Name element followed by a UserId element, optionally wrapped in this
 * writer's own element.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class EmailUserXmlWriter : XmlObjectWriter<EmailUser>
	{
		public EmailUserXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static EmailUserXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		EmailUserXmlWriter instance=XmlWriterCache.Find<EmailUserXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new EmailUserXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, EmailUser value)
		{
		// The meeting and task suggestion writers pass EmailUser as the element name, so each
		// attendee or assignee gets its own wrapper. A null name would write the two children
		// bare.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.UserId, "UserId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
