/*
 * Writes a DiscoverySearchConfiguration as XML. The search id and query come first, then the
 * searchable mailboxes wrapped in a SearchableMailboxes element, then the hold identity, managing
 * organization and language. Each mailbox goes through a cached SearchableMailboxXmlWriter, which
 * wraps it in a SearchableMailbox element.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class DiscoverySearchConfigurationXmlWriter : XmlObjectWriter<DiscoverySearchConfiguration>
	{
		/// <summary>
		/// Holds the last mailbox writer fetched from the cache inside Write. It is reassigned for
		/// each item rather than set once in the constructor.
		/// </summary>
		private SearchableMailboxXmlWriter searchableMailboxWriter;
		public DiscoverySearchConfigurationXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		/// <summary>
		/// Returns the cached writer for this namespace and element name pair, creating and
		/// registering one on the first request.
		/// </summary>
		public static DiscoverySearchConfigurationXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		DiscoverySearchConfigurationXmlWriter instance=XmlWriterCache.Find<DiscoverySearchConfigurationXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DiscoverySearchConfigurationXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, DiscoverySearchConfiguration value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.SearchId, "SearchId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.SearchQuery, "SearchQuery", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// The wrapper appears only for a non-null list. An empty list yields an empty
		// SearchableMailboxes element with no children.
		if(value.SearchableMailboxes!=null) {
		writer.WriteStartElement("t", "SearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(SearchableMailbox mailbox in value.SearchableMailboxes) {
		searchableMailboxWriter=SearchableMailboxXmlWriter.GetWriter("SearchableMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		searchableMailboxWriter.Write(writer, mailbox);
		}
		writer.WriteEndElement();
		}
		// These three come after the mailbox list, so the output order is id, query, mailboxes,
		// hold identity, organization, language.
		ValueWriter.Write(writer, value.InPlaceHoldIdentity, "InPlaceHoldIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ManagedByOrganization, "ManagedByOrganization", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Language, "Language", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
