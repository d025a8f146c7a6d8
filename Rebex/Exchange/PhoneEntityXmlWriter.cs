/*
 * Writes a PhoneEntity as the extracted-entity base fields followed by the original phone string,
 * the phone string and the type. The three trailing elements match those PhoneNumberXmlWriter
 * writes, but here they follow the base fields.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class PhoneEntityXmlWriter : XmlObjectWriter<PhoneEntity>
	{
		private ExtractedEntityXmlWriter baseWriter;
		public PhoneEntityXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A null element name makes the base fields go inside this entity's element.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static PhoneEntityXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		PhoneEntityXmlWriter instance=XmlWriterCache.Find<PhoneEntityXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new PhoneEntityXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, PhoneEntity value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Base fields first, so they precede the three phone elements in the output.
		baseWriter.Write(writer, value);
		ValueWriter.Write(writer, value.OriginalPhoneString, "OriginalPhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.PhoneString, "PhoneString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
