/*
 * Fills a DeleteUMPromptsType from one XML element. ConfigurationObject is copied as text, and
 * PromptNames is walked through a subtree reader so the text of each String child is collected
 * into an array. Everything else is handed to a BaseRequestReader. GetReader returns one cached
 * instance per element name from XmlReaderCache.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class DeleteUMPromptsRequestReader : XmlObjectReader<DeleteUMPromptsType> {
		BaseRequestReader fallbackReader;
		
		public DeleteUMPromptsRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static DeleteUMPromptsRequestReader GetReader(string elementName) {
			DeleteUMPromptsRequestReader instance = XmlReaderCache.Find<DeleteUMPromptsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteUMPromptsRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, DeleteUMPromptsType request)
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
						case "PromptNames":
						{
							XmlReader subtree = reader.ReadSubtree();
							List<string> promptNames = new List<string>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "String":
											// Read steps from the String start tag to its text
											// node, and that node's Value becomes the name; for
											// example, <String>Greeting</String> adds "Greeting".
											// Names keep document order and duplicates are not
											// removed.
											subtree.Read();
											string promptName = subtree.Value;
											promptNames.Add(promptName);
											break;
									}
								}
								
								Advance(subtree);
							}
							// Assigned even when no String child was found, in which case it is an
							// empty array.
							request.PromptNames = promptNames.ToArray();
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
