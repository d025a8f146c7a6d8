using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request that has only a Timeout in the messages namespace.
	/// </summary>
	internal class GetUMSubscriberCallAnsweringDataRequestSerializer : XmlObjectWriter<GetUMSubscriberCallAnsweringDataType>
	{
		private BaseRequestXmlWriter baseWriter;
		public GetUMSubscriberCallAnsweringDataRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetUMSubscriberCallAnsweringDataRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			GetUMSubscriberCallAnsweringDataRequestSerializer instance = XmlWriterCache.Find<GetUMSubscriberCallAnsweringDataRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetUMSubscriberCallAnsweringDataRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, GetUMSubscriberCallAnsweringDataType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// The base writes no fields, so Timeout is the first child element.
			ValueWriter.Write(writer, value.Timeout, "Timeout", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
