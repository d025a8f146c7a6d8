using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an EmailAddressEntity as the extracted-entity children followed by a single
	/// EmailAddress element.
	/// </summary>
	internal class EmailAddressEntityXmlWriter : TPC<FAY>
	{
		private RCW baseWriter;
		public EmailAddressEntityXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The base writer is fetched with a null element name so it adds children only.
		baseWriter=RCW.YE(null, xmlNamespace);
		}
		public static EmailAddressEntityXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		EmailAddressEntityXmlWriter instance=VE.T<EmailAddressEntityXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new EmailAddressEntityXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, FAY value)
		{
		// Start and end are both guarded by the same test, keeping the element balanced.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Base content goes first, ahead of EmailAddress.
		baseWriter.WE(writer, value);
		ValueWriter.Write(writer, value.RC, "EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
