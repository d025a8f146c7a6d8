using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that has a single KeepProperties field.
	/// </summary>
	internal class GNW : XmlObjectWriter<ZZY>
	{
		private TNW baseWriter;
		public GNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static GNW YE(string elementName, string xmlNamespace)
		{
			GNW instance = XmlWriterCache.Find<GNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, ZZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// KeepProperties is written with no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.J, "KeepProperties", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
