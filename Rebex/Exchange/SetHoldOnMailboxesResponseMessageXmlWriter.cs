/*
 * Writes a set-hold response the same way as the get-hold one: the common response fields, then an
 * optional MailboxHoldResult element in the messages namespace.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class SetHoldOnMailboxesResponseMessageXmlWriter : XmlObjectWriter<SetHoldOnMailboxesResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private MailboxHoldResultXmlWriter holdResultWriter;
		public SetHoldOnMailboxesResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A nameless base writer, so the response fields share this writer's element.
		baseWriter=ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static SetHoldOnMailboxesResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		SetHoldOnMailboxesResponseMessageXmlWriter instance=XmlWriterCache.Find<SetHoldOnMailboxesResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new SetHoldOnMailboxesResponseMessageXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, SetHoldOnMailboxesResponseMessage value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.Write(writer, value);
		// A null result writes nothing. Both hold response writers ask the cache for the same
		// namespace and element name, so they request the same key.
		if(value.MailboxHoldResult!=null) {
		holdResultWriter=MailboxHoldResultXmlWriter.GetWriter("MailboxHoldResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
		holdResultWriter.Write(writer, value.MailboxHoldResult);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
