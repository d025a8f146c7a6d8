namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Term.
	/// </summary>
	internal class HighlightTermReader : XmlObjectReader<HighlightTerm> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public HighlightTermReader(string elementName) : base(elementName) {
		}

		public static HighlightTermReader GetReader(string elementName) {
			HighlightTermReader instance = XmlReaderCache.Find<HighlightTermReader>(elementName);
			if (instance == null) {
				instance = new HighlightTermReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader reader, HighlightTerm target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Scope":
						// An empty Scope or Value element leaves the matching field unchanged
						// rather than setting it to an empty string.
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.Scope = value;
						}
						break;
					case "Value":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value2 = reader.Value;
							target.Value = value2;
						}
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
