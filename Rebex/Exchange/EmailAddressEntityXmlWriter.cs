/*
 * Writes an EmailAddressEntity as the extracted-entity base fields followed by a single
 * EmailAddress element, using a base writer fetched once in the constructor.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class EmailAddressEntityXmlWriter : XmlObjectWriter<EmailAddressEntity>
	{
		private ExtractedEntityXmlWriter baseWriter;
		public EmailAddressEntityXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// Fetched once per instance and kept, since the cached instance is reused for every later
		// call to Write.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static EmailAddressEntityXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		EmailAddressEntityXmlWriter instance=XmlWriterCache.Find<EmailAddressEntityXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new EmailAddressEntityXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, EmailAddressEntity value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Base fields come first, then EmailAddress, and the two ElementName checks bracket both.
		baseWriter.Write(writer, value);
		ValueWriter.Write(writer, value.EmailAddress, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
