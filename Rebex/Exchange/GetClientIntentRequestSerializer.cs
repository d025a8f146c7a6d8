using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with a GlobalObjectId and an optional StateDefinition.
	/// </summary>
	internal class GetClientIntentRequestSerializer : XmlObjectWriter<GetClientIntentType>
	{
		private BaseRequestXmlWriter baseWriter;
		private StateDefinitionWriter stateDefinitionWriter;
		public GetClientIntentRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetClientIntentRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			GetClientIntentRequestSerializer instance = XmlWriterCache.Find<GetClientIntentRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new GetClientIntentRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, GetClientIntentType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// GlobalObjectId is written with no check. StateDefinition is written only when StateDefinition is
			// not null.
			ValueWriter.Write(writer, value.GlobalObjectId, "GlobalObjectId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.StateDefinition != null)
			{
				stateDefinitionWriter = StateDefinitionWriter.GetWriter("StateDefinition", "http://schemas.microsoft.com/exchange/services/2006/messages");
				stateDefinitionWriter.WriteObject(writer, value.StateDefinition);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
