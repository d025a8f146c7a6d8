namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding groups.
	/// </summary>
	internal class OOC : XmlObjectReader<HGY> {
		private ResponseMessageReader baseDeserializer;
		private FederatedDirectoryGroupReader groupDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public OOC(string D) : base(D) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static OOC GetReader(string D) {
			OOC oOC = XmlReaderCache.Find<OOC>(D);
			if (oOC == null) {
				oOC = new OOC(D);
				XmlReaderCache.Add(oOC);
			}
			return oOC;
		}
		
		public override void Read(System.Xml.XmlReader D, HGY C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Groups":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// The list is rebuilt on each Groups element, so only the last one
							// counts.
							System.Collections.Generic.List<FederatedDirectoryGroup> list = new System.Collections.Generic.List<FederatedDirectoryGroup>();
							// The subtree reader stops at the end of Groups. Children other than
							// Group are passed over.
							while (HasSubtreeNodes(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Group") {
											groupDeserializer = FederatedDirectoryGroupReader.GetReader("Group");
											list.Add(groupDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(D, "Group");
										}
									}
								}
								Advance(xmlReader);
							}
							// With no Group children, C.Groups becomes an empty array.
							C.Groups = list.ToArray();
							break;
						}
					case "PhotoUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							// This PhotoUrl is the response-level one, kept apart from each
							// group's own PhotoUrl.
							C.PhotoUrl = value;
						}
						break;
					default:
						baseDeserializer.Read(D, C);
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
