namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Group.
	/// </summary>
	internal class AOC : BE<PGY> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public AOC(string D) : base(D) {
		}

		public static AOC UE(string D) {
			AOC aOC = ZE.R<AOC>(D);
			if (aOC == null) {
				aOC = new AOC(D);
				ZE.Q(aOC);
			}
			return aOC;
		}
		
		public override void WE(System.Xml.XmlReader D, PGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Alias":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							C.D = value;
						}
						break;
					case "CalendarUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							C.C = value2;
						}
						break;
					case "DisplayName":
						if (!D.IsEmptyElement) {
							D.Read();
							string value3 = D.Value;
							C.O = value3;
						}
						break;
					case "ExternalDirectoryObjectId":
						if (!D.IsEmptyElement) {
							D.Read();
							string value4 = D.Value;
							C.A = value4;
						}
						break;
					case "GroupType":
						if (!D.IsEmptyElement) {
							D.Read();
							string value5 = D.Value;
							// The group type is mapped through FederatedDirectoryGroupTypeTypeParser.Parse. Its flag is set only when
							// the element has content.
							C.T = FederatedDirectoryGroupTypeTypeParser.Parse(value5);
							C.J = true;
						}
						break;
					case "InboxUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value6 = D.Value;
							C.R = value6;
						}
						break;
					case "IsMember":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToBoolean accepts only true or false text, in any case, with
							// surrounding spaces. Text such as 1 or 0 throws FormatException.
							C.Q = System.Convert.ToBoolean(s);
							C.U = true;
						}
						break;
					case "IsPinned":
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							C.L = System.Convert.ToBoolean(s2);
							C.N = true;
						}
						break;
					case "JoinDate":
						if (!D.IsEmptyElement) {
							D.Read();
							string s3 = D.Value;
							// Convert.ToDateTime parses with the current thread culture, so the
							// same text can give different results, or throw, on machines with
							// different settings.
							C.V = System.Convert.ToDateTime(s3);
							// The flag follows the assignment, so it stays false if parsing
							// throws.
							C.Z = true;
						}
						break;
					case "LegacyDn":
						if (!D.IsEmptyElement) {
							D.Read();
							string value7 = D.Value;
							C.I = value7;
						}
						break;
					case "PeopleUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value8 = D.Value;
							C.B = value8;
						}
						break;
					case "PhotoUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value9 = D.Value;
							C.M = value9;
						}
						break;
					case "SmtpAddress":
						if (!D.IsEmptyElement) {
							D.Read();
							string value10 = D.Value;
							// SmtpAddress is stored as given, without any address check.
							C.DC = value10;
						}
						break;
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
		}
	}

}
