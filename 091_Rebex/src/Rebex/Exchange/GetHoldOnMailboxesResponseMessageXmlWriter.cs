using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a get-hold response the same way as the set-hold response: common response content
	/// plus an optional MailboxHoldResult.
	/// </summary>
	internal class GetHoldOnMailboxesResponseMessageXmlWriter : TPC<UTY>
	{
		private GPC baseWriter;
		private MailboxHoldResultXmlWriter holdResultWriter;
		public GetHoldOnMailboxesResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The base writer gets a null element name so it emits only children.
		baseWriter=GPC.YE(null, xmlNamespace);
		}
		public static GetHoldOnMailboxesResponseMessageXmlWriter YE(string elementName, string xmlNamespace)
		{
		GetHoldOnMailboxesResponseMessageXmlWriter instance=VE.T<GetHoldOnMailboxesResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetHoldOnMailboxesResponseMessageXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, UTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Response fields precede the hold result.
		baseWriter.WE(writer, value);
		if(value.BC!=null) {
		// Uses the same MailboxHoldResult writer and messages namespace as the set-hold response.
		holdResultWriter=MailboxHoldResultXmlWriter.YE("MailboxHoldResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
		holdResultWriter.WE(writer, value.BC);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
