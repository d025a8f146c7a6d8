using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetUMPromptRequest with the configuration object and the prompt name as plain
	/// strings.
	/// </summary>
	internal class GetUMPromptRequestReader : BE<ZIY> {
		FQC fallbackReader;
		
		public GetUMPromptRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetUMPromptRequestReader UE(string elementName) {
			GetUMPromptRequestReader instance = ZE.R<GetUMPromptRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMPromptRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, ZIY request)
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
							// An empty element has no text node, so the property keeps its prior
							// value.
							if (reader.IsEmptyElement)
							{
								break;
							}
							// Moves onto the text content, whose Value becomes the property.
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
							// Same pattern as above: empty leaves the prompt name unset, otherwise
							// the text is taken.
							reader.Read();
							string promptName = reader.Value;
							request.NJ = promptName;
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
