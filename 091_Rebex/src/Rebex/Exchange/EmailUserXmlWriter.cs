using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an EmailUser's Name and UserId as child elements of the types namespace.
	/// </summary>
	internal class EmailUserXmlWriter : TPC<VAY>
	{
		public EmailUserXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static EmailUserXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		// One instance is shared per namespace and element name pair, so instances must hold no
		// per-call state.
		EmailUserXmlWriter instance=VE.T<EmailUserXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new EmailUserXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, VAY value)
		{
		// Without an element name only the two children are written, leaving the caller to supply
		// the enclosing element.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.D, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "UserId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
