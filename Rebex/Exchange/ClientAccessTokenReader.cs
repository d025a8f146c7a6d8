namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for token.
	/// </summary>
	internal class ClientAccessTokenReader : XmlObjectReader<ClientAccessToken> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ClientAccessTokenReader(string elementName) : base(elementName) {
		}

		public static ClientAccessTokenReader GetReader(string elementName) {
			ClientAccessTokenReader instance = XmlReaderCache.Find<ClientAccessTokenReader>(elementName);
			if (instance == null) {
				instance = new ClientAccessTokenReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader reader, ClientAccessToken target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				switch (reader.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (reader.LocalName) {
					case "Id":
						// On an empty element there is no text node to step onto, so nothing is
						// read and the field keeps its prior value.
						if (!reader.IsEmptyElement) {
							// Moves onto the first child node. If that node is not text (for
							// example a nested element), Value is empty.
							reader.Read();
							string value = reader.Value;
							target.Id = value;
						}
						break;
					case "TokenType":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value2 = reader.Value;
							// The token type text is mapped through ClientAccessTokenTypeTypeTextParser.Parse rather than stored raw.
							target.TokenType = ClientAccessTokenTypeTypeTextParser.Parse(value2);
						}
						break;
					case "TokenValue":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value3 = reader.Value;
							target.TokenValue = value3;
						}
						break;
					case "TTL":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value4 = reader.Value;
							// TTL is kept as the raw string and is not converted to a number or
							// time span.
							target.TTL = value4;
						}
						break;
					}
					break;
				}
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
