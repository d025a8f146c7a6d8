/*
 * Fills a GetUMPromptNamesType. ConfigurationObject is copied as text and
 * HoursElapsedSinceLastModified is converted to an int. Any other element or attribute goes to a
 * BaseRequestReader fetched in the constructor, and GetReader caches one instance per element
 * name.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetUMPromptNamesRequestReader : XmlObjectReader<GetUMPromptNamesType> {
		BaseRequestReader fallbackReader;
		
		public GetUMPromptNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetUMPromptNamesRequestReader GetReader(string elementName) {
			GetUMPromptNamesRequestReader instance = XmlReaderCache.Find<GetUMPromptNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMPromptNamesRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetUMPromptNamesType request)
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
						case "HoursElapsedSinceLastModified":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							// Moves to the text child, and Convert.ToInt32 turns "48" into 48. It
							// throws FormatException for non-numeric text and OverflowException
							// for values outside the Int32 range. A self-closing element skips all
							// this and leaves the property as it was.
							reader.Read();
							string hours = reader.Value;
							request.HoursElapsedSinceLastModified = Convert.ToInt32(hours);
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
