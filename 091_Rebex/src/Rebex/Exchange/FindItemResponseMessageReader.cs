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
		public FindItemResponseMessageReader(string D) : base(D) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindItemResponseMessageReader GetReader(string D) {
			FindItemResponseMessageReader instance = XmlReaderCache.Find<FindItemResponseMessageReader>(D);
			if (instance == null) {
				instance = new FindItemResponseMessageReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader D, FindItemResponseMessage C) {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "RootFolder":
						rootFolderDeserializer = FindItemParentReader.GetReader("RootFolder");
						C.RootFolder = this.rootFolderDeserializer.Read(D.ReadSubtree());
						this.SkipToEndElement(D, "RootFolder");
						break;
					case "HighlightTerms":
						{
							// The subtree reader bounds the loop to the HighlightTerms element.
							// Each Term inside it adds one entry.
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Starts empty on every HighlightTerms element, so a repeated element
							// replaces the earlier terms instead of adding to them.
							System.Collections.Generic.List<HighlightTerm> list = new System.Collections.Generic.List<HighlightTerm>();
							while (HasSubtreeNodes(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Term") {
										this.termDeserializer = HighlightTermReader.GetReader("Term");
										list.Add(this.termDeserializer.Read(xmlReader.ReadSubtree()));
										this.SkipToEndElement(D, "Term");
									}
								}
								this.Advance(xmlReader);
							}
							// When HighlightTerms has no Term children, C.HighlightTerms is an empty array,
							// not null.
							C.HighlightTerms = list.ToArray();
							break;
						}
					default:
						this.baseDeserializer.Read(D, C);
						break;
					}
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
		}
	}

}
