using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a DiscoverySearchConfiguration: SearchId, SearchQuery, optional SearchableMailboxes,
	/// then hold identity, managing organization and language.
	/// </summary>
	internal class DiscoverySearchConfigurationXmlWriter : TPC<LTY>
	{
		private SearchableMailboxSerializer searchableMailboxWriter;
		public DiscoverySearchConfigurationXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static DiscoverySearchConfigurationXmlWriter YE(string elementName, string xmlNamespace)
		{
		// Cached per namespace and element name, so the instance is reused across calls.
		DiscoverySearchConfigurationXmlWriter instance=VE.T<DiscoverySearchConfigurationXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DiscoverySearchConfigurationXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, LTY value)
		{
		// With a null element name the children go straight into the caller's element.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.D, "SearchId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "SearchQuery", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A null list omits SearchableMailboxes; an empty list writes an empty wrapper.
		if(value.O!=null) {
		writer.WriteStartElement("t", "SearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(NTY mailbox in value.O) {
		// Each mailbox becomes a SearchableMailbox element in the types namespace.
		searchableMailboxWriter=SearchableMailboxSerializer.GetInstance("SearchableMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		searchableMailboxWriter.WE(writer, mailbox);
		}
		writer.WriteEndElement();
		}
		// These three children come after the mailbox list, so moving them changes the element
		// order.
		ValueWriter.Write(writer, value.A, "InPlaceHoldIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.T, "ManagedByOrganization", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.J, "Language", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
