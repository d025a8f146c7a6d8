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
		public GetPersonaResponseReader(string elementName) : base(elementName) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static GetPersonaResponseReader GetReader(string elementName) {
			GetPersonaResponseReader tOC = XmlReaderCache.Find<GetPersonaResponseReader>(elementName);
			if (tOC == null) {
				tOC = new GetPersonaResponseReader(elementName);
				XmlReaderCache.Add(tOC);
			}
			return tOC;
		}
		
		public override void Read(System.Xml.XmlReader reader, GetPersonaResponse target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Persona":
						personaDeserializer = PersonaReader.GetReader("Persona");
						// A repeated Persona element overwrites target.Persona.
						target.Persona = this.personaDeserializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Persona");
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
