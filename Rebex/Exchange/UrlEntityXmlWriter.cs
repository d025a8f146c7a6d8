/*
 * Writes a UrlEntity as the extracted-entity base fields followed by a single Url element.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class UrlEntityXmlWriter : XmlObjectWriter<UrlEntity>
	{
		private ExtractedEntityXmlWriter baseWriter;
		public UrlEntityXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// A nameless base writer, fetched once and reused for every call on this cached instance.
		baseWriter=ExtractedEntityXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static UrlEntityXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		UrlEntityXmlWriter instance=XmlWriterCache.Find<UrlEntityXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new UrlEntityXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, UrlEntity value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Base fields first, then Url, both inside the element opened above when ElementName is
		// set.
		baseWriter.Write(writer, value);
		ValueWriter.Write(writer, value.Url, "Url", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
