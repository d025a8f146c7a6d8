namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfPersonas.
	/// </summary>
	internal class FindPeopleResponseReader : XmlObjectReader<FindPeopleResponse> {
		private ResponseMessageReader baseDeserializer;
		private PersonaReader personaDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FindPeopleResponseReader(string elementName) : base(elementName) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindPeopleResponseReader GetReader(string elementName) {
			FindPeopleResponseReader jOC = XmlReaderCache.Find<FindPeopleResponseReader>(elementName);
			if (jOC == null) {
				jOC = new FindPeopleResponseReader(elementName);
				XmlReaderCache.Add(jOC);
			}
			return jOC;
		}

		public override void Read(System.Xml.XmlReader reader, FindPeopleResponse target) {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "People":
						{
							System.Xml.XmlReader xmlReader = reader.ReadSubtree();
							// Rebuilt for each People element, so a later People element replaces
							// the earlier list.
							System.Collections.Generic.List<Persona> list = new System.Collections.Generic.List<Persona>();
							while (HasSubtreeNodes(xmlReader)) {
								if (reader.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Persona") {
											personaDeserializer = PersonaReader.GetReader("Persona");
											list.Add(personaDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(reader, "Persona");
										}
									}
								}
								Advance(xmlReader);
							}
							// With no Persona children, target.People becomes an empty array.
							target.People = list.ToArray();
							break;
						}
					case "TotalNumberOfPeopleInView":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s = reader.Value;
							// Convert.ToInt32 throws FormatException on text that is not a number
							// and OverflowException outside the Int32 range. When it throws, the
							// paired flag stays false.
							target.TotalNumberOfPeopleInView = System.Convert.ToInt32(s);
							target.TotalNumberOfPeopleInViewSpecified = true;
						}
						break;
					case "FirstMatchingRowIndex":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s2 = reader.Value;
							// The flags let a reported index of 0 be told apart from an index that
							// was never sent.
							target.FirstMatchingRowIndex = System.Convert.ToInt32(s2);
							target.FirstMatchingRowIndexSpecified = true;
						}
						break;
					case "FirstLoadedRowIndex":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s3 = reader.Value;
							// FirstLoadedRowIndex is tracked separately from
							// FirstMatchingRowIndex, each with its own flag.
							target.FirstLoadedRowIndex = System.Convert.ToInt32(s3);
							target.FirstLoadedRowIndexSpecified = true;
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
