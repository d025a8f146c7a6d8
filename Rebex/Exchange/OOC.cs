/*
 * Reads a response that carries a list of groups. Groups children are read one by one through
 * FederatedDirectoryGroupReader, and PhotoUrl is copied as text. Every other element is passed to
 * a ResponseMessageReader, which fills the shared response fields on the same target. GetReader
 * shares instances through XmlReaderCache.
 */
namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding groups.
	/// </summary>
	internal class OOC : XmlObjectReader<HGY> {
		private ResponseMessageReader baseDeserializer;
		private FederatedDirectoryGroupReader groupDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public OOC(string elementName) : base(elementName) {
			// The base reader is fetched once, with a null element name, and kept for the default
			// branch of Read.
			this.baseDeserializer = ResponseMessageReader.GetReader(null);
		}

		public static OOC GetReader(string elementName) {
			OOC oOC = XmlReaderCache.Find<OOC>(elementName);
			if (oOC == null) {
				oOC = new OOC(elementName);
				XmlReaderCache.Add(oOC);
			}
			return oOC;
		}
		
		public override void Read(System.Xml.XmlReader reader, HGY target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Groups":
						{
							// Groups is read through its own subtree, so the inner loop stops at
							// the end of Groups. Each Group found is added in document order.
							System.Xml.XmlReader xmlReader = reader.ReadSubtree();
							System.Collections.Generic.List<FederatedDirectoryGroup> list = new System.Collections.Generic.List<FederatedDirectoryGroup>();
							while (HasSubtreeNodes(xmlReader)) {
								if (reader.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Group") {
											groupDeserializer = FederatedDirectoryGroupReader.GetReader("Group");
											list.Add(groupDeserializer.Read(xmlReader.ReadSubtree()));
											SkipToEndElement(reader, "Group");
										}
									}
								}
								Advance(xmlReader);
							}
							// With no Group children, target.Groups becomes an empty array.
							target.Groups = list.ToArray();
							break;
						}
					case "PhotoUrl":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.PhotoUrl = value;
						}
						break;
					// Any other element name goes to the base reader while the outer reader is
					// positioned on that element.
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
