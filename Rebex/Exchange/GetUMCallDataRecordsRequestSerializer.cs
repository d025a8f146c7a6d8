using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a query with optional date bounds, paging, the user DN and a filter.
	/// </summary>
	internal class GetUMCallDataRecordsRequestSerializer : XmlObjectWriter<GetUMCallDataRecordsType>
	{
		private BaseRequestXmlWriter baseWriter;
		public GetUMCallDataRecordsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetUMCallDataRecordsRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			GetUMCallDataRecordsRequestSerializer instance = XmlWriterCache.Find<GetUMCallDataRecordsRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetUMCallDataRecordsRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, GetUMCallDataRecordsType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// Each flag guards its value, so a time or count is written only when its flag is
			// true, even if the value is zero.
			if (value.StartDateTimeSpecified)
			{
				ValueWriter.Write(writer, value.StartDateTime, "StartDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.EndDateTimeSpecified)
			{
				ValueWriter.Write(writer, value.EndDateTime, "EndDateTime", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.OffsetSpecified)
			{
				ValueWriter.Write(writer, value.Offset, "Offset", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.NumberOfRecordsSpecified)
			{
				ValueWriter.Write(writer, value.NumberOfRecords, "NumberOfRecords", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			// The user DN and FilterBy have no flag and are always passed to ValueWriter.
			ValueWriter.Write(writer, value.UserLegacyExchangeDN, "UserLegacyExchangeDN", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, (System.Enum)value.FilterBy, "FilterBy", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
