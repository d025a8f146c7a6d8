using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Same layout as the other PinInfo writer, but for a different request type: optional PinInfo,
	/// then UserUMMailboxPolicyGuid.
	/// </summary>
	internal class UNW : XmlObjectWriter<VZY>
	{
		private TNW baseWriter;
		private CIC pinInfoWriter;
		public UNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static UNW YE(string elementName, string xmlNamespace)
		{
			UNW instance = XmlWriterCache.Find<UNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, VZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// PinInfo must come before the policy guid, because the element order follows the call
			// order.
			if (value.A != null)
			{
				pinInfoWriter = CIC.YE("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoWriter.Write(writer, value.A);
			}
			ValueWriter.Write(writer, value.T, "UserUMMailboxPolicyGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
