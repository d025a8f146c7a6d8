namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ConversationResponseType.
	/// </summary>
	internal class ROC : BE<FGY> {
		private CS baseDeserializer;
		private QOC conversationDeserializer;
		private YOC termDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ROC(string D) : base(D) {
			this.baseDeserializer = CS.UE(null);
		}

		public static ROC UE(string D) {
			ROC rOC = ZE.R<ROC>(D);
			if (rOC == null) {
				rOC = new ROC(D);
				ZE.Q(rOC);
			}
			return rOC;
		}
		
		public override void WE(System.Xml.XmlReader D, FGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Conversations":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Each Conversations element starts a new list, so only the last one
							// is kept in C.HO.
							System.Collections.Generic.List<XGY> list = new System.Collections.Generic.List<XGY>();
							// The subtree reader bounds the loop to Conversations. Children other
							// than Conversation are passed over.
							while (JE(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Conversation") {
										conversationDeserializer = QOC.UE("Conversation");
										list.Add(conversationDeserializer.WE(xmlReader.ReadSubtree()));
										TE(D, "Conversation");
									}
								}
								AE(xmlReader);
							}
							// With no Conversation children, C.HO is an empty array, not null.
							C.HO = list.ToArray();
							break;
						}
					case "HighlightTerms":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Terms are read with the same YOC deserializer that XYC uses. A
							// repeated HighlightTerms element replaces C.QO.
							System.Collections.Generic.List<ZGY> list = new System.Collections.Generic.List<ZGY>();
							while (JE(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Term") {
											termDeserializer = YOC.UE("Term");
											list.Add(termDeserializer.WE(xmlReader.ReadSubtree()));
											TE(D, "Term");
										}
									}
								}
								AE(xmlReader);
							}
							C.QO = list.ToArray();
							break;
						}
					case "TotalConversationsInView":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToInt32 throws on text that is not an integer or is out of
							// range, and then IO stays false.
							C.PO = System.Convert.ToInt32(s);
							C.IO = true;
						}
						break;
					case "IndexedOffset":
						// An empty IndexedOffset element leaves both BO and its flag FO unchanged.
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							// The offset is stored as given. No check ties it to the total in
							// view.
							C.BO = System.Convert.ToInt32(s2);
							C.FO = true;
						}
						break;
					default:
						baseDeserializer.WE(D, (HXW)C);
						break;
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
		}
	}

}
