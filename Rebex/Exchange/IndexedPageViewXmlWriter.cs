using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes offset paging: the shared field comes first, then Offset and BasePoint.
	/// </summary>
	internal class IndexedPageViewXmlWriter : XmlObjectWriter<IndexedPageViewType>
	{
		private BasePagingXmlWriter baseWriter;
		public IndexedPageViewXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BasePagingXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static IndexedPageViewXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			IndexedPageViewXmlWriter instance = XmlWriterCache.Find<IndexedPageViewXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new IndexedPageViewXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, IndexedPageViewType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// Offset goes before BasePoint here, which is the reverse of the indexed writer, where
			// BasePoint is first.
			ValueWriter.Write(writer, value.Offset, "Offset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, (System.Enum)value.BasePoint, "BasePoint", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
