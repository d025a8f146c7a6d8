/*
 * Writes the response to a discovery search configuration request. The common response message
 * fields come first, from a nameless ResponseMessageXmlWriter, then a
 * DiscoverySearchConfigurations list. The list wrapper sits in the messages namespace with prefix
 * "m", while each configuration inside it is written in the types namespace by a cached
 * DiscoverySearchConfigurationXmlWriter.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class GetDiscoverySearchConfigurationResponseMessageXmlWriter : XmlObjectWriter<GetDiscoverySearchConfigurationResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private DiscoverySearchConfigurationXmlWriter configurationWriter;
		public GetDiscoverySearchConfigurationResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		baseWriter=ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetDiscoverySearchConfigurationResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		GetDiscoverySearchConfigurationResponseMessageXmlWriter instance=XmlWriterCache.Find<GetDiscoverySearchConfigurationResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetDiscoverySearchConfigurationResponseMessageXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, GetDiscoverySearchConfigurationResponseMessage value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Response fields go first, ahead of the configuration list.
		baseWriter.Write(writer, value);
		if(value.DiscoverySearchConfigurations!=null) {
		// The wrapper uses the messages namespace and a fixed "m" prefix, unlike the items it
		// contains.
		writer.WriteStartElement("m", "DiscoverySearchConfigurations", "http://schemas.microsoft.com/exchange/services/2006/messages");
		foreach(DiscoverySearchConfiguration configuration in value.DiscoverySearchConfigurations) {
		// Requested with the types namespace, so its cache key differs from any writer requested
		// under the messages namespace with the same element name.
		configurationWriter=DiscoverySearchConfigurationXmlWriter.GetWriter("DiscoverySearchConfiguration", "http://schemas.microsoft.com/exchange/services/2006/types");
		configurationWriter.Write(writer, configuration);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
