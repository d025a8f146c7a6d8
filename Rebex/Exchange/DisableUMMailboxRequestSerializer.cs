using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that has a single KeepProperties field.
	/// </summary>
	internal class DisableUMMailboxRequestSerializer : XmlObjectWriter<DisableUMMailboxType>
	{
		private BaseRequestXmlWriter baseWriter;
		public DisableUMMailboxRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static DisableUMMailboxRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			DisableUMMailboxRequestSerializer instance = XmlWriterCache.Find<DisableUMMailboxRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DisableUMMailboxRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, DisableUMMailboxType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// KeepProperties is written with no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.KeepProperties, "KeepProperties", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
