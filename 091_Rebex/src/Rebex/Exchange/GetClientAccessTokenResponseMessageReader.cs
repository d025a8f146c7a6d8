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
		public GetClientAccessTokenResponseMessageReader(string D) : base(D) {
			// The base deserializer is built with a null name and is not tied to an element.
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static GetClientAccessTokenResponseMessageReader GetReader(string D) {
			GetClientAccessTokenResponseMessageReader instance = XmlReaderCache.Find<GetClientAccessTokenResponseMessageReader>(D);
			if (instance == null) {
				instance = new GetClientAccessTokenResponseMessageReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader D, GetClientAccessTokenResponseMessage C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				switch (D.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (D.LocalName) {
					case "Token":
						tokenDeserializer = ClientAccessTokenReader.GetReader("Token");
						// A second Token element replaces the earlier token in C.Token.
						C.Token = tokenDeserializer.Read(D.ReadSubtree());
						this.SkipToEndElement(D, "Token");
						break;
					default:
						baseDeserializer.Read(D, C);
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
