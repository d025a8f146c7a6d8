using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with optional PinInfo followed by UserUMMailboxPolicyGuid.
	/// </summary>
	internal class InitUMMailboxRequestSerializer : XmlObjectWriter<InitUMMailboxType>
	{
		private BaseRequestXmlWriter baseWriter;
		private PinInfoXmlWriter pinInfoWriter;
		public InitUMMailboxRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static InitUMMailboxRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			InitUMMailboxRequestSerializer instance = XmlWriterCache.Find<InitUMMailboxRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new InitUMMailboxRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, InitUMMailboxType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// PinInfo is left out when A is null, but the policy guid is still written after it.
			if (value.PinInfo != null)
			{
				pinInfoWriter = PinInfoXmlWriter.GetWriter("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoWriter.Write(writer, value.PinInfo);
			}
			ValueWriter.Write(writer, value.UserUMMailboxPolicyGuid, "UserUMMailboxPolicyGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
