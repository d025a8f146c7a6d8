using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with optional PinInfo followed by UserUMMailboxPolicyGuid.
	/// </summary>
	internal class KNW : XmlObjectWriter<SZY>
	{
		private TNW baseWriter;
		private CIC pinInfoWriter;
		public KNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static KNW YE(string elementName, string xmlNamespace)
		{
			KNW instance = XmlWriterCache.Find<KNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new KNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, SZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// PinInfo is left out when A is null, but the policy guid is still written after it.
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
