/*
 * Writes a FailedMailbox as four child elements in a fixed order: mailbox, error code, error
 * message and archive flag.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class FailedMailboxXmlWriter : XmlObjectWriter<FailedMailbox>
	{
		public FailedMailboxXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static FailedMailboxXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		FailedMailboxXmlWriter instance=XmlWriterCache.Find<FailedMailboxXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new FailedMailboxXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		/// <summary>
		/// There are no nested writers or Specified checks here, so each of the four values is
		/// handed to ValueWriter on every call, with no flag deciding whether it appears.
		/// </summary>
		public override void Write(XmlWriter writer, FailedMailbox value)
		{
		// With a null element name, the four children are appended to whatever element the caller
		// currently has open.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ErrorCode, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ErrorMessage, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
