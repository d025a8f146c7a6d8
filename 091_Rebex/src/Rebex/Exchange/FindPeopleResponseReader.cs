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
		public FindPeopleResponseReader(string D) : base(D) {
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static FindPeopleResponseReader GetReader(string D) {
			FindPeopleResponseReader jOC = XmlReaderCache.Find<FindPeopleResponseReader>(D);
			if (jOC == null) {
				jOC = new FindPeopleResponseReader(D);
				XmlReaderCache.Add(jOC);
			}
			return jOC;
		}

		public override void Read(System.Xml.XmlReader D, FindPeopleResponse C) {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "People":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Rebuilt for each People element, so a later People element replaces
							// the earlier list.
							System.Collections.Generic.List<Persona> list = new System.Collections.Generic.List<Persona>();
							while (HasSubtreeNodes(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Persona") {
											personaDeserializer = PersonaReader.GetReader("Persona");
											list.Add(personaDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(D, "Persona");
										}
									}
								}
								Advance(xmlReader);
							}
							// With no Persona children, C.People becomes an empty array.
							C.People = list.ToArray();
							break;
						}
					case "TotalNumberOfPeopleInView":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToInt32 throws FormatException on text that is not a number
							// and OverflowException outside the Int32 range. When it throws, the
							// paired flag stays false.
							C.TotalNumberOfPeopleInView = System.Convert.ToInt32(s);
							C.TotalNumberOfPeopleInViewSpecified = true;
						}
						break;
					case "FirstMatchingRowIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							// The flags let a reported index of 0 be told apart from an index that
							// was never sent.
							C.FirstMatchingRowIndex = System.Convert.ToInt32(s2);
							C.FirstMatchingRowIndexSpecified = true;
						}
						break;
					case "FirstLoadedRowIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string s3 = D.Value;
							// FirstLoadedRowIndex is tracked separately from
							// FirstMatchingRowIndex, each with its own flag.
							C.FirstLoadedRowIndex = System.Convert.ToInt32(s3);
							C.FirstLoadedRowIndexSpecified = true;
						}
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
