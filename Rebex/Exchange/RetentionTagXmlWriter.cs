/*
 * Writes a RetentionTag as one element carrying an IsExplicit attribute, with the tag's Value as
 * its text content.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class RetentionTagXmlWriter : XmlObjectWriter<RetentionTag>
	{
		public RetentionTagXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static RetentionTagXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		RetentionTagXmlWriter instance=XmlWriterCache.Find<RetentionTagXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new RetentionTagXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, RetentionTag value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// The attribute must come before the content, because XmlWriter rejects attributes once
		// text has been written into the element.
		ValueWriter.Write(writer, value.IsExplicit, "IsExplicit", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
		// Value becomes the text of this element, not a child element.
		ValueWriter.WriteContent(writer, value.Value);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
