/*
 * Writes a non-indexable item statistics response as the common response fields followed by a
 * NonIndexableItemStatistics list. The wrapper is in the messages namespace. Each statistic is
 * written as a NonIndexableItemStatistic element in the types namespace, carrying mailbox, item
 * count and error message.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class GetNonIndexableItemStatisticsResponseMessageXmlWriter : XmlObjectWriter<GetNonIndexableItemStatisticsResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private NonIndexableItemStatisticXmlWriter statisticWriter;
		public GetNonIndexableItemStatisticsResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		baseWriter=ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetNonIndexableItemStatisticsResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		GetNonIndexableItemStatisticsResponseMessageXmlWriter instance=XmlWriterCache.Find<GetNonIndexableItemStatisticsResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetNonIndexableItemStatisticsResponseMessageXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, GetNonIndexableItemStatisticsResponseMessage value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// This must stay ahead of the statistics list to keep the element order.
		baseWriter.Write(writer, value);
		// A null list omits the wrapper. A list of three statistics gives one wrapper with three
		// NonIndexableItemStatistic children.
		if(value.NonIndexableItemStatistics!=null) {
		writer.WriteStartElement("m", "NonIndexableItemStatistics", "http://schemas.microsoft.com/exchange/services/2006/messages");
		foreach(NonIndexableItemStatistic statistic in value.NonIndexableItemStatistics) {
		// The cache lookup runs for every item, but its namespace and name never change, so the
		// same key is requested each time.
		statisticWriter=NonIndexableItemStatisticXmlWriter.GetWriter("NonIndexableItemStatistic", "http://schemas.microsoft.com/exchange/services/2006/types");
		statisticWriter.Write(writer, statistic);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
