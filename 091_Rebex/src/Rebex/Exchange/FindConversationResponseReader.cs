namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ConversationResponseType.
	/// </summary>
	internal class FindConversationResponseReader : XmlObjectReader<FindConversationResponse> {
		private ResponseMessageReader baseDeserializer;
		private ConversationSummaryReader conversationDeserializer;
		private HighlightTermReader termDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FindConversationResponseReader(string D) : base(D) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindConversationResponseReader GetReader(string D) {
			FindConversationResponseReader rOC = XmlReaderCache.Find<FindConversationResponseReader>(D);
			if (rOC == null) {
				rOC = new FindConversationResponseReader(D);
				XmlReaderCache.Add(rOC);
			}
			return rOC;
		}
		
		public override void Read(System.Xml.XmlReader D, FindConversationResponse C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Conversations":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Each Conversations element starts a new list, so only the last one
							// is kept in C.Conversations.
							System.Collections.Generic.List<XGY> list = new System.Collections.Generic.List<XGY>();
							// The subtree reader bounds the loop to Conversations. Children other
							// than Conversation are passed over.
							while (HasSubtreeNodes(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Conversation") {
										conversationDeserializer = ConversationSummaryReader.GetReader("Conversation");
										list.Add(conversationDeserializer.Read(xmlReader.ReadSubtree()));
										SkipToEndElement(D, "Conversation");
									}
								}
								Advance(xmlReader);
							}
							// With no Conversation children, C.Conversations is an empty array, not null.
							C.Conversations = list.ToArray();
							break;
						}
					case "HighlightTerms":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Terms are read with the same YOC deserializer that XYC uses. A
							// repeated HighlightTerms element replaces C.HighlightTerms.
							System.Collections.Generic.List<HighlightTerm> list = new System.Collections.Generic.List<HighlightTerm>();
							while (HasSubtreeNodes(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Term") {
											termDeserializer = HighlightTermReader.GetReader("Term");
											list.Add(termDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(D, "Term");
										}
									}
								}
								Advance(xmlReader);
							}
							C.HighlightTerms = list.ToArray();
							break;
						}
					case "TotalConversationsInView":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToInt32 throws on text that is not an integer or is out of
							// range, and then TotalConversationsInViewSpecified stays false.
							C.TotalConversationsInView = System.Convert.ToInt32(s);
							C.TotalConversationsInViewSpecified = true;
						}
						break;
					case "IndexedOffset":
						// An empty IndexedOffset element leaves both IndexedOffset and its flag IndexedOffsetSpecified unchanged.
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							// The offset is stored as given. No check ties it to the total in
							// view.
							C.IndexedOffset = System.Convert.ToInt32(s2);
							C.IndexedOffsetSpecified = true;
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
