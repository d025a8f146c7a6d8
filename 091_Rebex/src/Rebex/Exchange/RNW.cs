using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with a GlobalObjectId and an optional StateDefinition.
	/// </summary>
	internal class RNW : XmlObjectWriter<NZY>
	{
		private TNW baseWriter;
		private YGW stateDefinitionWriter;
		public RNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static RNW YE(string elementName, string xmlNamespace)
		{
			RNW instance = XmlWriterCache.Find<RNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new RNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, NZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// GlobalObjectId is written with no check. StateDefinition is written only when O is
			// not null.
			ValueWriter.Write(writer, value.C, "GlobalObjectId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.O != null)
			{
				stateDefinitionWriter = YGW.YE("StateDefinition", "http://schemas.microsoft.com/exchange/services/2006/messages");
				stateDefinitionWriter.WE(writer, value.O);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
