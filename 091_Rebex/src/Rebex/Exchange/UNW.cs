using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Same layout as the other PinInfo writer, but for a different request type: optional PinInfo,
	/// then UserUMMailboxPolicyGuid.
	/// </summary>
	internal class UNW : TPC<VZY>
	{
		private TNW baseWriter;
		private CIC pinInfoWriter;
		public UNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static UNW YE(string elementName, string xmlNamespace)
		{
			UNW instance = VE.T<UNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new UNW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}
		public override void WE(XmlWriter writer, VZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// PinInfo must come before the policy guid, because the element order follows the call
			// order.
			if (value.A != null)
			{
				pinInfoWriter = CIC.YE("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoWriter.WE(writer, value.A);
			}
			ValueWriter.Write(writer, value.T, "UserUMMailboxPolicyGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
