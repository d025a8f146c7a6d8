using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a set-hold response as the common response content plus an optional
	/// MailboxHoldResult.
	/// </summary>
	internal class SetHoldOnMailboxesResponseMessageXmlWriter : TPC<RTY>
	{
		private GPC baseWriter;
		private MailboxHoldResultXmlWriter holdResultWriter;
		public SetHoldOnMailboxesResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The base writer gets a null element name so it does not open a second element.
		baseWriter=GPC.YE(null, xmlNamespace);
		}
		public static SetHoldOnMailboxesResponseMessageXmlWriter YE(string elementName, string xmlNamespace)
		{
		SetHoldOnMailboxesResponseMessageXmlWriter instance=VE.T<SetHoldOnMailboxesResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new SetHoldOnMailboxesResponseMessageXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, RTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Response fields precede the hold result.
		baseWriter.WE(writer, value);
		// A null MailboxHoldResult writes nothing for it.
		if(value.BC!=null) {
		// The result element is in the messages namespace.
		holdResultWriter=MailboxHoldResultXmlWriter.YE("MailboxHoldResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
		holdResultWriter.WE(writer, value.BC);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
