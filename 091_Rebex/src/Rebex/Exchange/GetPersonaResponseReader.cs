namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Persona.
	/// </summary>
	internal class GetPersonaResponseReader : XmlObjectReader<GetPersonaResponse> {
		private ResponseMessageReader baseDeserializer;
		private PersonaReader personaDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public GetPersonaResponseReader(string D) : base(D) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static GetPersonaResponseReader GetReader(string D) {
			GetPersonaResponseReader tOC = XmlReaderCache.Find<GetPersonaResponseReader>(D);
			if (tOC == null) {
				tOC = new GetPersonaResponseReader(D);
				XmlReaderCache.Add(tOC);
			}
			return tOC;
		}
		
		public override void Read(System.Xml.XmlReader D, GetPersonaResponse C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Persona":
						personaDeserializer = PersonaReader.GetReader("Persona");
						// A repeated Persona element overwrites C.Persona.
						C.Persona = this.personaDeserializer.Read(D.ReadSubtree());
						SkipToEndElement(D, "Persona");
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
