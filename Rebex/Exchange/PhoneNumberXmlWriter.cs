/*
 * Writes a PhoneNumber as OriginalPhoneString, PhoneString and Type elements, with no base fields
 * before them.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// ContactEntityXmlWriter uses this writer with the element name Phone for each entry of its
	/// PhoneNumbers list.
	/// </summary>
	internal class PhoneNumberXmlWriter : XmlObjectWriter<PhoneNumber>
	{
		public PhoneNumberXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static PhoneNumberXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		PhoneNumberXmlWriter instance=XmlWriterCache.Find<PhoneNumberXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new PhoneNumberXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, PhoneNumber value)
		{
		// With a null name, the three elements are written directly into the caller's open
		// element.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.OriginalPhoneString, "OriginalPhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.PhoneString, "PhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
