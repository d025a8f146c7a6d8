namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for token.
	/// </summary>
	internal class ClientAccessTokenReader : XmlObjectReader<ClientAccessToken> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ClientAccessTokenReader(string D) : base(D) {
		}

		public static ClientAccessTokenReader GetReader(string D) {
			ClientAccessTokenReader instance = XmlReaderCache.Find<ClientAccessTokenReader>(D);
			if (instance == null) {
				instance = new ClientAccessTokenReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader D, ClientAccessToken C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				switch (D.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (D.LocalName) {
					case "Id":
						// On an empty element there is no text node to step onto, so nothing is
						// read and the field keeps its prior value.
						if (!D.IsEmptyElement) {
							// Moves onto the first child node. If that node is not text (for
							// example a nested element), Value is empty.
							D.Read();
							string value = D.Value;
							C.Id = value;
						}
						break;
					case "TokenType":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							// The token type text is mapped through ClientAccessTokenTypeTypeTextParser.Parse rather than stored raw.
							C.TokenType = ClientAccessTokenTypeTypeTextParser.Parse(value2);
						}
						break;
					case "TokenValue":
						if (!D.IsEmptyElement) {
							D.Read();
							string value3 = D.Value;
							C.TokenValue = value3;
						}
						break;
					case "TTL":
						if (!D.IsEmptyElement) {
							D.Read();
							string value4 = D.Value;
							// TTL is kept as the raw string and is not converted to a number or
							// time span.
							C.TTL = value4;
						}
						break;
					}
					break;
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
		}
	}

}
