namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding a root folder and highlight terms.
	/// </summary>
	internal class FindItemResponseMessageReader : XmlObjectReader<FindItemResponseMessage> {
		private ResponseMessageReader baseDeserializer;
		private FindItemParentReader rootFolderDeserializer;
		private HighlightTermReader termDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FindItemResponseMessageReader(string elementName) : base(elementName) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindItemResponseMessageReader GetReader(string elementName) {
			FindItemResponseMessageReader instance = XmlReaderCache.Find<FindItemResponseMessageReader>(elementName);
			if (instance == null) {
				instance = new FindItemResponseMessageReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader reader, FindItemResponseMessage target) {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "RootFolder":
						rootFolderDeserializer = FindItemParentReader.GetReader("RootFolder");
						target.RootFolder = this.rootFolderDeserializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "RootFolder");
						break;
					case "HighlightTerms":
						{
							// The subtree reader bounds the loop to the HighlightTerms element.
							// Each Term inside it adds one entry.
							System.Xml.XmlReader xmlReader = reader.ReadSubtree();
							// Starts empty on every HighlightTerms element, so a repeated element
							// replaces the earlier terms instead of adding to them.
							System.Collections.Generic.List<HighlightTerm> list = new System.Collections.Generic.List<HighlightTerm>();
							while (HasSubtreeNodes(xmlReader)) {
								if (reader.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Term") {
										this.termDeserializer = HighlightTermReader.GetReader("Term");
										list.Add(this.termDeserializer.Read(xmlReader.ReadSubtree()));
										this.SkipToEndElement(reader, "Term");
									}
								}
								this.Advance(xmlReader);
							}
							// When HighlightTerms has no Term children, target.HighlightTerms is an empty array,
							// not null.
							target.HighlightTerms = list.ToArray();
							break;
						}
					default:
						this.baseDeserializer.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
