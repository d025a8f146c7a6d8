namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding a token.
	/// </summary>
	internal class GetClientAccessTokenResponseMessageReader : XmlObjectReader<GetClientAccessTokenResponseMessage> {
		private ResponseMessageReader baseDeserializer;
		private ClientAccessTokenReader tokenDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public GetClientAccessTokenResponseMessageReader(string elementName) : base(elementName) {
			// The base deserializer is built with a null name and is not tied to an element.
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static GetClientAccessTokenResponseMessageReader GetReader(string elementName) {
			GetClientAccessTokenResponseMessageReader instance = XmlReaderCache.Find<GetClientAccessTokenResponseMessageReader>(elementName);
			if (instance == null) {
				instance = new GetClientAccessTokenResponseMessageReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader reader, GetClientAccessTokenResponseMessage target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				switch (reader.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (reader.LocalName) {
					case "Token":
						tokenDeserializer = ClientAccessTokenReader.GetReader("Token");
						// A second Token element replaces the earlier token in target.Token.
						target.Token = tokenDeserializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "Token");
						break;
					default:
						baseDeserializer.Read(reader, target);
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
