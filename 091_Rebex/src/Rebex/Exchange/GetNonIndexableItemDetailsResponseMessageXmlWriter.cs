using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a non-indexable item details response as the common response content plus an optional
	/// NonIndexableItemDetailsResult.
	/// </summary>
	internal class GetNonIndexableItemDetailsResponseMessageXmlWriter : TPC<WTY>
	{
		private GPC baseWriter;
		private NonIndexableItemDetailsResultXmlWriter detailsResultWriter;
		public GetNonIndexableItemDetailsResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The response base writer gets a null element name so it adds children only.
		baseWriter=GPC.YE(null, xmlNamespace);
		}
		public static GetNonIndexableItemDetailsResponseMessageXmlWriter YE(string elementName, string xmlNamespace)
		{
		GetNonIndexableItemDetailsResponseMessageXmlWriter instance=VE.T<GetNonIndexableItemDetailsResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetNonIndexableItemDetailsResponseMessageXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, WTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Common response fields precede the result element.
		baseWriter.WE(writer, value);
		// A null result writes nothing for it.
		if(value.PC!=null) {
		// The result element is in the messages namespace, unlike the types-namespace children it
		// contains.
		detailsResultWriter=NonIndexableItemDetailsResultXmlWriter.YE("NonIndexableItemDetailsResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
		detailsResultWriter.WE(writer, value.PC);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
