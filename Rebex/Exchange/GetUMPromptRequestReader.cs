/*
 * Fills a GetUMPromptType by copying the text of ConfigurationObject and PromptName into the
 * request. Every other element or attribute is delegated to a BaseRequestReader, and each element
 * name maps to one cached instance through XmlReaderCache.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetUMPromptRequestReader : XmlObjectReader<GetUMPromptType> {
		/// <summary>
		/// Obtained with a null element name and shared by every Read through this instance.
		/// </summary>
		BaseRequestReader fallbackReader;
		
		public GetUMPromptRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetUMPromptRequestReader GetReader(string elementName) {
			GetUMPromptRequestReader instance = XmlReaderCache.Find<GetUMPromptRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMPromptRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetUMPromptType request)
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
							// A self-closing PromptName is skipped, so PromptName keeps its prior
							// value. Otherwise Read steps onto the text node, and its Value is
							// stored without trimming.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string promptName = reader.Value;
							request.PromptName = promptName;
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
