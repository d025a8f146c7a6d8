/*
 * Writes a get-hold response as the common response fields followed by a single optional
 * MailboxHoldResult element, delegating both parts to cached writers.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class GetHoldOnMailboxesResponseMessageXmlWriter : XmlObjectWriter<GetHoldOnMailboxesResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private MailboxHoldResultXmlWriter holdResultWriter;
		public GetHoldOnMailboxesResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A null element name means the response fields share this writer's element instead of
		// getting their own.
		baseWriter=ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetHoldOnMailboxesResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		GetHoldOnMailboxesResponseMessageXmlWriter instance=XmlWriterCache.Find<GetHoldOnMailboxesResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetHoldOnMailboxesResponseMessageXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, GetHoldOnMailboxesResponseMessage value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.Write(writer, value);
		// Nothing is written for a null MailboxHoldResult. Otherwise one element is produced in
		// the messages namespace, and MailboxHoldResultXmlWriter writes its children in the types
		// namespace.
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
