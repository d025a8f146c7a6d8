using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a discovery search configuration response as the common response content plus an
	/// optional configurations list.
	/// </summary>
	internal class GetDiscoverySearchConfigurationResponseMessageXmlWriter : TPC<GTY>
	{
		private GPC baseWriter;
		private DiscoverySearchConfigurationXmlWriter configurationWriter;
		public GetDiscoverySearchConfigurationResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The base writer gets a null element name so it adds children only.
		baseWriter=GPC.YE(null, xmlNamespace);
		}
		public static GetDiscoverySearchConfigurationResponseMessageXmlWriter YE(string elementName, string xmlNamespace)
		{
		GetDiscoverySearchConfigurationResponseMessageXmlWriter instance=VE.T<GetDiscoverySearchConfigurationResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetDiscoverySearchConfigurationResponseMessageXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, GTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Response fields precede the configurations list.
		baseWriter.WE(writer, value);
		if(value.FC!=null) {
		// The wrapper uses the messages namespace with prefix m; each entry inside uses the types
		// namespace.
		writer.WriteStartElement("m", "DiscoverySearchConfigurations", "http://schemas.microsoft.com/exchange/services/2006/messages");
		// A null list omits the wrapper; an empty list writes an empty wrapper.
		foreach(LTY configuration in value.FC) {
		configurationWriter=DiscoverySearchConfigurationXmlWriter.YE("DiscoverySearchConfiguration", "http://schemas.microsoft.com/exchange/services/2006/types");
		configurationWriter.WE(writer, configuration);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
