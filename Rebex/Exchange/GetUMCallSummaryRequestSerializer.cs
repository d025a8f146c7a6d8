using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with two guids and a grouping setting.
	/// </summary>
	internal class GetUMCallSummaryRequestSerializer : XmlObjectWriter<GetUMCallSummaryType>
	{
		private BaseRequestXmlWriter baseWriter;
		public GetUMCallSummaryRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetUMCallSummaryRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			GetUMCallSummaryRequestSerializer instance = XmlWriterCache.Find<GetUMCallSummaryRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetUMCallSummaryRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, GetUMCallSummaryType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// The element name is spelled "DailPlanGuid" here and must stay as written to match
			// what is sent.
			ValueWriter.Write(writer, value.DailPlanGuid, "DailPlanGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GatewayGuid, "GatewayGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, (System.Enum)value.GroupRecordsBy, "GroupRecordsBy", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
