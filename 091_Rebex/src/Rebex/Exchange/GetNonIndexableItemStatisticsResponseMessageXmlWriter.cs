using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a non-indexable item statistics response as the common response content plus an
	/// optional statistics list.
	/// </summary>
	internal class GetNonIndexableItemStatisticsResponseMessageXmlWriter : TPC<TTY>
	{
		private GPC baseWriter;
		private NonIndexableItemStatisticXmlWriter statisticWriter;
		public GetNonIndexableItemStatisticsResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// The response base writer is fetched with a null element name so it emits only children.
		baseWriter=GPC.YE(null, xmlNamespace);
		}
		public static GetNonIndexableItemStatisticsResponseMessageXmlWriter YE(string elementName, string xmlNamespace)
		{
		GetNonIndexableItemStatisticsResponseMessageXmlWriter instance=VE.T<GetNonIndexableItemStatisticsResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetNonIndexableItemStatisticsResponseMessageXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, TTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Common response fields precede the statistics list.
		baseWriter.WE(writer, value);
		if(value.IC!=null) {
		// The list wrapper is in the messages namespace with prefix m, while each entry inside is
		// in the types namespace.
		writer.WriteStartElement("m", "NonIndexableItemStatistics", "http://schemas.microsoft.com/exchange/services/2006/messages");
		// A null list omits the wrapper; an empty list writes an empty wrapper.
		foreach(JTY statistic in value.IC) {
		statisticWriter=NonIndexableItemStatisticXmlWriter.YE("NonIndexableItemStatistic", "http://schemas.microsoft.com/exchange/services/2006/types");
		statisticWriter.WE(writer, statistic);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
