using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a CreateUMPromptRequest with configuration, prompt name and the audio payload.
	/// </summary>
	internal class CreateUMPromptRequestReader : BE<PIY> {
		FQC fallbackReader;
		
		public CreateUMPromptRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static CreateUMPromptRequestReader UE(string elementName) {
			CreateUMPromptRequestReader instance = ZE.R<CreateUMPromptRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateUMPromptRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, PIY request)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ConfigurationObject":
						{
							// Each of these fields is skipped when its element is empty, leaving
							// the property unset.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string configurationObject = reader.Value;
							request.LJ = configurationObject;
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
							request.NJ = promptName;
							break;
						}
						case "AudioData":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string audioData = reader.Value;
							// The audio arrives as base64 text and is decoded to bytes, for
							// example "AQID" gives {1, 2, 3}. Malformed base64 throws
							// FormatException.
							request.TC = Convert.FromBase64String(audioData);
							break;
						}
						default:
							this.fallbackReader.WE(reader, request);
							break;
					}
				}
				
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
