using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a DeleteUMPromptsRequest with the configuration object and the list of prompt names to
	/// delete.
	/// </summary>
	internal class DeleteUMPromptsRequestReader : BE<IIY> {
		FQC fallbackReader;
		
		public DeleteUMPromptsRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static DeleteUMPromptsRequestReader UE(string elementName) {
			DeleteUMPromptsRequestReader instance = ZE.R<DeleteUMPromptsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteUMPromptsRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, IIY request)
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
							// An empty ConfigurationObject leaves the property unset.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string configurationObject = reader.Value;
							request.LJ = configurationObject;
							break;
						}
						case "PromptNames":
						{
							// Prompt names are String children inside PromptNames, read from a
							// subtree limited to that element.
							XmlReader subtree = reader.ReadSubtree();
							List<string> promptNames = new List<string>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "String":
											// Moves onto the text node so that Value holds the
											// name.
											subtree.Read();
											string promptName = subtree.Value;
											promptNames.Add(promptName);
											break;
									}
								}
								
								AE(subtree);
							}
							// Without String children the list becomes an empty array.
							request.SJ = promptNames.ToArray();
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
