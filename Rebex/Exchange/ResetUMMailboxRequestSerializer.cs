using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Same layout as the other PinInfo writer, but for a different request type: optional PinInfo,
	/// then UserUMMailboxPolicyGuid.
	/// </summary>
	internal class ResetUMMailboxRequestSerializer : XmlObjectWriter<ResetUMMailboxType>
	{
		private BaseRequestXmlWriter baseWriter;
		private PinInfoXmlWriter pinInfoWriter;
		public ResetUMMailboxRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static ResetUMMailboxRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			ResetUMMailboxRequestSerializer instance = XmlWriterCache.Find<ResetUMMailboxRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ResetUMMailboxRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, ResetUMMailboxType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// PinInfo must come before the policy guid, because the element order follows the call
			// order.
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
