using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes offset paging: the shared field comes first, then Offset and BasePoint.
	/// </summary>
	internal class YNW : XmlObjectWriter<QZY>
	{
		private XLW baseWriter;
		public YNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = XLW.YE(null, xmlNamespace);
		}
		public static YNW YE(string elementName, string xmlNamespace)
		{
			YNW instance = XmlWriterCache.Find<YNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new YNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, QZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// Offset goes before BasePoint here, which is the reverse of the indexed writer, where
			// BasePoint is first.
			ValueWriter.Write(writer, value.N, "Offset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, (System.Enum)value.Q, "BasePoint", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
