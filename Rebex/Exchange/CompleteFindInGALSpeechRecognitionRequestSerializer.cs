using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a request with an optional RecognitionId, then AudioData.
	/// </summary>
	internal class CompleteFindInGALSpeechRecognitionRequestSerializer : XmlObjectWriter<CompleteFindInGALSpeechRecognitionType>
	{
		private BaseRequestXmlWriter baseWriter;
		private RecognitionIdXmlWriter recognitionIdWriter;
		public CompleteFindInGALSpeechRecognitionRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static CompleteFindInGALSpeechRecognitionRequestSerializer GetWriter(string elementName, string xmlNamespace)
		{
			CompleteFindInGALSpeechRecognitionRequestSerializer instance = XmlWriterCache.Find<CompleteFindInGALSpeechRecognitionRequestSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CompleteFindInGALSpeechRecognitionRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, CompleteFindInGALSpeechRecognitionType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// RecognitionId is left out when RecognitionId is null. AudioData is still passed on after it.
			if (value.RecognitionId != null)
			{
				recognitionIdWriter = RecognitionIdXmlWriter.GetWriter("RecognitionId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				recognitionIdWriter.Write(writer, value.RecognitionId);
			}
			ValueWriter.Write(writer, value.AudioData, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
