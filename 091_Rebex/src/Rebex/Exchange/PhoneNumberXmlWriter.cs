using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a PhoneNumber's original string, normalized string and type as child elements.
	/// </summary>
	internal class PhoneNumberXmlWriter : TPC<PAY>
	{
		public PhoneNumberXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static PhoneNumberXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		// Shared cached instance; the same pair of name and namespace always returns the first one
		// added.
		PhoneNumberXmlWriter instance=VE.T<PhoneNumberXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new PhoneNumberXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, PAY value)
		{
		// With a null element name only the three children are written, for use inside a caller's
		// element.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// The fields match PhoneEntity's phone fields but without the extracted-entity base
		// content.
		ValueWriter.Write(writer, value.D, "OriginalPhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "PhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.O, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
