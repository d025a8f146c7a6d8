/*
 * Fills a CreateUMPromptType from the nodes of one XML element. ConfigurationObject and PromptName
 * are copied as text, AudioData is decoded from Base64 into bytes, and any other element or
 * attribute is delegated to a BaseRequestReader obtained once in the constructor. GetReader hands
 * out one instance per element name from XmlReaderCache, creating it on the first request.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class CreateUMPromptRequestReader : XmlObjectReader<CreateUMPromptType> {
		BaseRequestReader fallbackReader;
		
		public CreateUMPromptRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static CreateUMPromptRequestReader GetReader(string elementName) {
			CreateUMPromptRequestReader instance = XmlReaderCache.Find<CreateUMPromptRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateUMPromptRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, CreateUMPromptType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ConfigurationObject":
						{
							// A self-closing ConfigurationObject element has no text node, so the
							// property keeps its prior value instead of being read.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string configurationObject = reader.Value;
							request.ConfigurationObject = configurationObject;
							break;
						}
						case "PromptName":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string promptName = reader.Value;
							request.PromptName = promptName;
							break;
						}
						case "AudioData":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							// Moves onto the text child. Convert.FromBase64String throws
							// FormatException when that text is not valid Base64; for example,
							// "AQI=" gives the bytes 1, 2.
							reader.Read();
							string audioData = reader.Value;
							request.AudioData = Convert.FromBase64String(audioData);
							break;
						}
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}
}
