using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that carries optional CDRData.
	/// </summary>
	internal class CreateUMCallDataRecordRequestSerializer : XmlObjectWriter<CreateUMCallDataRecordType>
	{
		private BaseRequestXmlWriter baseWriter;
		private CDRDataXmlWriter cdrDataWriter;
		public CreateUMCallDataRecordRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static CreateUMCallDataRecordRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			CreateUMCallDataRecordRequestSerializer instance = XmlWriterCache.Find<CreateUMCallDataRecordRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CreateUMCallDataRecordRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, CreateUMCallDataRecordType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// A null CDRData writes no CDRData, so the element can end up empty.
			if (value.CDRData != null)
			{
				cdrDataWriter = CDRDataXmlWriter.GetWriter("CDRData", "http://schemas.microsoft.com/exchange/services/2006/messages");
				cdrDataWriter.Write(writer, value.CDRData);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
