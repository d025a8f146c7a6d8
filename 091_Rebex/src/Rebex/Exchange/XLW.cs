using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Base paging writer: it writes MaxEntriesReturned only when flag C is set.
	/// </summary>
	internal class XLW : APC
	{
		public XLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static XLW YE(string elementName, string xmlNamespace)
		{
			XLW instance = XmlWriterCache.Find<XLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new XLW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		/// <summary>
		/// This is not an override; the derived writers call it with a null element name, so it
		/// writes fields only.
		/// </summary>
		public void WE(XmlWriter writer, OZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (value.C)
			{
				ValueWriter.Write(writer, value.D, "MaxEntriesReturned", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
