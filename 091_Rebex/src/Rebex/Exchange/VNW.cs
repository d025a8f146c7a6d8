using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with an optional RecognitionId, then AudioData.
	/// </summary>
	internal class VNW : XmlObjectWriter<FZY>
	{
		private TNW baseWriter;
		private VIC recognitionIdWriter;
		public VNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = TNW.YE(null, xmlNamespace);
		}
		public static VNW YE(string elementName, string xmlNamespace)
		{
			VNW instance = XmlWriterCache.Find<VNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new VNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, FZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.WE(writer, value);
			// RecognitionId is left out when AC is null. AudioData is still passed on after it.
			if (value.AC != null)
			{
				recognitionIdWriter = VIC.YE("RecognitionId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				recognitionIdWriter.Write(writer, value.AC);
			}
			ValueWriter.Write(writer, value.TC, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
