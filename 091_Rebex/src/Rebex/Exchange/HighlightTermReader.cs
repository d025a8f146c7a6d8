namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Term.
	/// </summary>
	internal class HighlightTermReader : XmlObjectReader<HighlightTerm> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public HighlightTermReader(string D) : base(D) {
		}

		public static HighlightTermReader GetReader(string D) {
			HighlightTermReader instance = XmlReaderCache.Find<HighlightTermReader>(D);
			if (instance == null) {
				instance = new HighlightTermReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader D, HighlightTerm C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Scope":
						// An empty Scope or Value element leaves the matching field unchanged
						// rather than setting it to an empty string.
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							C.Scope = value;
						}
						break;
					case "Value":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							C.Value = value2;
						}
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
