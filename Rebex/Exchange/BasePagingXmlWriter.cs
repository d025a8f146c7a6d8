using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Base paging writer: it writes MaxEntriesReturned only when flag MaxEntriesReturnedSpecified is set.
	/// </summary>
	internal class BasePagingXmlWriter : XmlObjectWriter
	{
		public BasePagingXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static BasePagingXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			BasePagingXmlWriter instance = XmlWriterCache.Find<BasePagingXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BasePagingXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		/// <summary>
		/// This is not an override; the derived writers call it with a null element name, so it
		/// writes fields only.
		/// </summary>
		public void Write(XmlWriter writer, BasePaging value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.MaxEntriesReturnedSpecified)
			{
				ValueWriter.Write(writer, value.MaxEntriesReturned, "MaxEntriesReturned", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
