namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Group.
	/// </summary>
	internal class FederatedDirectoryGroupReader : XmlObjectReader<FederatedDirectoryGroup> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FederatedDirectoryGroupReader(string D) : base(D) {
		}

		public static FederatedDirectoryGroupReader GetReader(string D) {
			FederatedDirectoryGroupReader aOC = XmlReaderCache.Find<FederatedDirectoryGroupReader>(D);
			if (aOC == null) {
				aOC = new FederatedDirectoryGroupReader(D);
				XmlReaderCache.Add(aOC);
			}
			return aOC;
		}
		
		public override void Read(System.Xml.XmlReader D, FederatedDirectoryGroup C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Alias":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							C.Alias = value;
						}
						break;
					case "CalendarUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							C.CalendarUrl = value2;
						}
						break;
					case "DisplayName":
						if (!D.IsEmptyElement) {
							D.Read();
							string value3 = D.Value;
							C.DisplayName = value3;
						}
						break;
					case "ExternalDirectoryObjectId":
						if (!D.IsEmptyElement) {
							D.Read();
							string value4 = D.Value;
							C.ExternalDirectoryObjectId = value4;
						}
						break;
					case "GroupType":
						if (!D.IsEmptyElement) {
							D.Read();
							string value5 = D.Value;
							// The group type is mapped through FederatedDirectoryGroupTypeTypeParser.Parse. Its flag is set only when
							// the element has content.
							C.GroupType = FederatedDirectoryGroupTypeTypeParser.Parse(value5);
							C.GroupTypeSpecified = true;
						}
						break;
					case "InboxUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value6 = D.Value;
							C.InboxUrl = value6;
						}
						break;
					case "IsMember":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToBoolean accepts only true or false text, in any case, with
							// surrounding spaces. Text such as 1 or 0 throws FormatException.
							C.IsMember = System.Convert.ToBoolean(s);
							C.IsMemberSpecified = true;
						}
						break;
					case "IsPinned":
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							C.IsPinned = System.Convert.ToBoolean(s2);
							C.IsPinnedSpecified = true;
						}
						break;
					case "JoinDate":
						if (!D.IsEmptyElement) {
							D.Read();
							string s3 = D.Value;
							// Convert.ToDateTime parses with the current thread culture, so the
							// same text can give different results, or throw, on machines with
							// different settings.
							C.JoinDate = System.Convert.ToDateTime(s3);
							// The flag follows the assignment, so it stays false if parsing
							// throws.
							C.JoinDateSpecified = true;
						}
						break;
					case "LegacyDn":
						if (!D.IsEmptyElement) {
							D.Read();
							string value7 = D.Value;
							C.LegacyDn = value7;
						}
						break;
					case "PeopleUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value8 = D.Value;
							C.PeopleUrl = value8;
						}
						break;
					case "PhotoUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value9 = D.Value;
							C.PhotoUrl = value9;
						}
						break;
					case "SmtpAddress":
						if (!D.IsEmptyElement) {
							D.Read();
							string value10 = D.Value;
							// SmtpAddress is stored as given, without any address check.
							C.SmtpAddress = value10;
						}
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
