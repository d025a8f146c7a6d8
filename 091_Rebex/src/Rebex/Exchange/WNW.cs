using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes fractional paging: the shared field comes first, then Numerator and Denominator.
	/// </summary>
	internal class WNW : XmlObjectWriter<RZY>
	{
		private XLW baseWriter;
		public WNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = XLW.YE(null, xmlNamespace);
		}
		public static WNW YE(string elementName, string xmlNamespace)
		{
			WNW instance = XmlWriterCache.Find<WNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new WNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, RZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// The two values are written as given, and the code checks neither their range nor a
			// zero Denominator.
			ValueWriter.Write(writer, value.U, "Numerator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.L, "Denominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
