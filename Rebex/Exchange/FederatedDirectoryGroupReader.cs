/*
 * Fills a FederatedDirectoryGroup from its child elements, matched by local name. GetReader shares
 * instances through XmlReaderCache. For each recognized element with content, Read steps onto the
 * text node and copies its value. It converts IsMember, IsPinned and JoinDate with Convert and
 * GroupType with FederatedDirectoryGroupTypeTypeParser.Parse. Those four also set their Specified
 * flags, so a false or default value can be told apart from an absent element. Empty or unknown
 * elements leave target unchanged.
 */
namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Group.
	/// </summary>
	internal class FederatedDirectoryGroupReader : XmlObjectReader<FederatedDirectoryGroup> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FederatedDirectoryGroupReader(string elementName) : base(elementName) {
		}

		/// <summary>
		/// Returns the cached reader for elementName, and creates and adds one only when the cache
		/// has none.
		/// </summary>
		public static FederatedDirectoryGroupReader GetReader(string elementName) {
			FederatedDirectoryGroupReader aOC = XmlReaderCache.Find<FederatedDirectoryGroupReader>(elementName);
			if (aOC == null) {
				aOC = new FederatedDirectoryGroupReader(elementName);
				XmlReaderCache.Add(aOC);
			}
			return aOC;
		}
		
		public override void Read(System.Xml.XmlReader reader, FederatedDirectoryGroup target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Alias":
						// An empty element such as <Alias/> has no text node, so the property
						// keeps its previous value. Otherwise reader.Read steps onto the content
						// and Value gives its text.
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.Alias = value;
						}
						break;
					case "CalendarUrl":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value2 = reader.Value;
							target.CalendarUrl = value2;
						}
						break;
					case "DisplayName":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value3 = reader.Value;
							target.DisplayName = value3;
						}
						break;
					case "ExternalDirectoryObjectId":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value4 = reader.Value;
							target.ExternalDirectoryObjectId = value4;
						}
						break;
					case "GroupType":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value5 = reader.Value;
							// The group type is mapped through FederatedDirectoryGroupTypeTypeParser.Parse. Its flag is set only when
							// the element has content.
							target.GroupType = FederatedDirectoryGroupTypeTypeParser.Parse(value5);
							target.GroupTypeSpecified = true;
						}
						break;
					case "InboxUrl":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value6 = reader.Value;
							target.InboxUrl = value6;
						}
						break;
					case "IsMember":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s = reader.Value;
							// Convert.ToBoolean accepts only "True" or "False", ignoring case and
							// surrounding whitespace. Text such as "1" throws FormatException
							// before IsMemberSpecified is set.
							target.IsMember = System.Convert.ToBoolean(s);
							target.IsMemberSpecified = true;
						}
						break;
					case "IsPinned":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s2 = reader.Value;
							target.IsPinned = System.Convert.ToBoolean(s2);
							target.IsPinnedSpecified = true;
						}
						break;
					case "JoinDate":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string s3 = reader.Value;
							// Convert.ToDateTime parses with the current culture. Text it cannot
							// parse throws FormatException, and JoinDateSpecified is not set.
							target.JoinDate = System.Convert.ToDateTime(s3);
							target.JoinDateSpecified = true;
						}
						break;
					case "LegacyDn":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value7 = reader.Value;
							target.LegacyDn = value7;
						}
						break;
					case "PeopleUrl":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value8 = reader.Value;
							target.PeopleUrl = value8;
						}
						break;
					case "PhotoUrl":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value9 = reader.Value;
							target.PhotoUrl = value9;
						}
						break;
					case "SmtpAddress":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value10 = reader.Value;
							target.SmtpAddress = value10;
						}
						break;
					}
				}
				// Advances only when NeedsAdvance asks for it. HasMoreNodes then decides whether
				// the loop goes on to the next node.
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
