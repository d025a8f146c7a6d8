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
		public FindConversationResponseReader(string elementName) : base(elementName) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindConversationResponseReader GetReader(string elementName) {
			FindConversationResponseReader rOC = XmlReaderCache.Find<FindConversationResponseReader>(elementName);
			if (rOC == null) {
				rOC = new FindConversationResponseReader(elementName);
				XmlReaderCache.Add(rOC);
			}
			return rOC;
		}
		
		public override void Read(System.Xml.XmlReader reader, FindConversationResponse target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Conversations":
						{
							System.Xml.XmlReader xmlReader = reader.ReadSubtree();
							// Each Conversations element starts a new list, so only the last one
							// is kept in target.Conversations.
							System.Collections.Generic.List<ConversationSummary> list = new System.Collections.Generic.List<ConversationSummary>();
							// The subtree reader bounds the loop to Conversations. Children other
							// than Conversation are passed over.
							while (HasSubtreeNodes(xmlReader)) {
								if (reader.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Conversation") {
										conversationDeserializer = ConversationSummaryReader.GetReader("Conversation");
										list.Add(conversationDeserializer.Read(xmlReader.ReadSubtree()));
										SkipToEndElement(reader, "Conversation");
									}
								}
								Advance(xmlReader);
							}
							// With no Conversation children, target.Conversations is an empty array, not null.
							target.Conversations = list.ToArray();
							break;
						}
					case "HighlightTerms":
						{
							System.Xml.XmlReader xmlReader = reader.ReadSubtree();
							// Terms are read with the same YOC deserializer that XYC uses. A
							// repeated HighlightTerms element replaces target.HighlightTerms.
							System.Collections.Generic.List<HighlightTerm> list = new System.Collections.Generic.List<HighlightTerm>();
							while (HasSubtreeNodes(xmlReader)) {
								if (reader.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Term") {
											termDeserializer = HighlightTermReader.GetReader("Term");
											list.Add(termDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(reader, "Term");
										}
									}
								}
								Advance(xmlReader);
							}
							target.HighlightTerms = list.ToArray();
							break;
						}
					case "TotalConversationsInView":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s = reader.Value;
							// Convert.ToInt32 throws on text that is not an integer or is out of
							// range, and then TotalConversationsInViewSpecified stays false.
							target.TotalConversationsInView = System.Convert.ToInt32(s);
							target.TotalConversationsInViewSpecified = true;
						}
						break;
					case "IndexedOffset":
						// An empty IndexedOffset element leaves both IndexedOffset and its flag IndexedOffsetSpecified unchanged.
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s2 = reader.Value;
							// The offset is stored as given. No check ties it to the total in
							// view.
							target.IndexedOffset = System.Convert.ToInt32(s2);
							target.IndexedOffsetSpecified = true;
						}
						break;
					default:
						baseDeserializer.Read(reader, target);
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
