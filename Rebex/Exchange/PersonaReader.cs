using System;
using System.Collections.Generic;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Parser for one persona element. It dispatches on each child element's local name and writes
	/// the parsed value into a field of the target object, handing nested parts to a shared
	/// sub-parser per kind.
	/// </summary>
	internal class PersonaReader : XmlObjectReader<Persona>
	{
		/// <summary>
		/// The sub-parser fields start null and are only assigned just before use. Each one is
		/// refetched by name on every match, so they hold no state between calls.
		/// </summary>
		private ItemIdReader personaIdParser = null;

		private BodyContentAttributedValueReader bodyParser = null;

		private EmailAddressTypeReader emailAddressParser = null;

		private PersonaPhoneNumberReader phoneNumberParser = null;

		private FolderIdReader folderIdParser = null;

		private AttributionReader attributionParser = null;

		private StringAttributedValueReader stringValueParser = null;

		private PhoneNumberAttributedValueReader phoneValueParser = null;

		private EmailAddressAttributedValueReader emailValueParser = null;

		private PostalAddressAttributedValueReader postalAddressParser = null;

		private StringArrayAttributedValueReader stringArrayParser = null;

		private ExtendedPropertyAttributedValueReader extendedPropertyParser = null;

		public PersonaReader(string name) : base(name)
		{
		}

		/// <summary>
		/// Returns the parser registered under this element name, creating and registering one on
		/// first request. Later calls with the same name get the same instance back.
		/// </summary>
		public static PersonaReader GetReader(string name)
		{
			PersonaReader parser = XmlReaderCache.Find<PersonaReader>(name);
			// The lookup and the registration are two separate steps with no lock in this method.
			// Two threads asking for a new name at once could each create a parser.
			if (parser == null)
			{
				parser = new PersonaReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		/// <summary>
		/// Fills the given persona from the reader, one recognised child element at a time. Unknown
		/// names match no case and are skipped, so extra or newer elements in the input never stop
		/// the parse.
		/// </summary>
		public override void Read(XmlReader reader, Persona persona)
		{
			// When the first check passes, the reader is moved on once before the loop starts.
			// This keeps the loop from treating the wrapper element as one of its own children.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				// Attribute nodes pass this test as well as elements, so an attribute whose local
				// name is in the table is routed exactly like a child element.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string local;
					if ((local = reader.LocalName) != null)
					{
						// The name-to-case table is built once, the first time any persona is
						// read, and is then reused from the shared static. The capacity of 97
						// matches the 97 entries, numbered 0 to 96.
						if (StringSwitchTables.PersonaElements == null)
						{
							// The case numbers are only switch labels. Each case must keep the
							// number listed here; renumbering one side without the other sends an
							// element into the wrong field.
							Dictionary<string, int> dictionary = new Dictionary<string, int>(97);
							dictionary.Add("PersonaId", 0);
							dictionary.Add("PersonaType", 1);
							dictionary.Add("PersonaObjectStatus", 2);
							dictionary.Add("CreationTime", 3);
							dictionary.Add("Bodies", 4);
							dictionary.Add("DisplayNameFirstLastSortKey", 5);
							dictionary.Add("DisplayNameLastFirstSortKey", 6);
							dictionary.Add("CompanyNameSortKey", 7);
							dictionary.Add("HomeCitySortKey", 8);
							dictionary.Add("WorkCitySortKey", 9);
							dictionary.Add("DisplayNameFirstLastHeader", 10);
							dictionary.Add("DisplayNameLastFirstHeader", 11);
							dictionary.Add("DisplayName", 12);
							dictionary.Add("DisplayNameFirstLast", 13);
							dictionary.Add("DisplayNameLastFirst", 14);
							dictionary.Add("FileAs", 15);
							dictionary.Add("FileAsId", 16);
							dictionary.Add("DisplayNamePrefix", 17);
							dictionary.Add("GivenName", 18);
							dictionary.Add("MiddleName", 19);
							dictionary.Add("Surname", 20);
							dictionary.Add("Generation", 21);
							dictionary.Add("Nickname", 22);
							dictionary.Add("YomiCompanyName", 23);
							dictionary.Add("YomiFirstName", 24);
							dictionary.Add("YomiLastName", 25);
							dictionary.Add("Title", 26);
							dictionary.Add("Department", 27);
							dictionary.Add("CompanyName", 28);
							dictionary.Add("Location", 29);
							dictionary.Add("EmailAddress", 30);
							dictionary.Add("EmailAddresses", 31);
							dictionary.Add("PhoneNumber", 32);
							dictionary.Add("ImAddress", 33);
							dictionary.Add("HomeCity", 34);
							dictionary.Add("WorkCity", 35);
							dictionary.Add("RelevanceScore", 36);
							dictionary.Add("FolderIds", 37);
							dictionary.Add("Attributions", 38);
							dictionary.Add("DisplayNames", 39);
							dictionary.Add("FileAses", 40);
							dictionary.Add("FileAsIds", 41);
							dictionary.Add("DisplayNamePrefixes", 42);
							dictionary.Add("GivenNames", 43);
							dictionary.Add("MiddleNames", 44);
							dictionary.Add("Surnames", 45);
							dictionary.Add("Generations", 46);
							dictionary.Add("Nicknames", 47);
							dictionary.Add("Initials", 48);
							dictionary.Add("YomiCompanyNames", 49);
							dictionary.Add("YomiFirstNames", 50);
							dictionary.Add("YomiLastNames", 51);
							dictionary.Add("BusinessPhoneNumbers", 52);
							dictionary.Add("BusinessPhoneNumbers2", 53);
							dictionary.Add("HomePhones", 54);
							dictionary.Add("HomePhones2", 55);
							dictionary.Add("MobilePhones", 56);
							dictionary.Add("MobilePhones2", 57);
							dictionary.Add("AssistantPhoneNumbers", 58);
							dictionary.Add("CallbackPhones", 59);
							dictionary.Add("CarPhones", 60);
							dictionary.Add("HomeFaxes", 61);
							dictionary.Add("OrganizationMainPhones", 62);
							dictionary.Add("OtherFaxes", 63);
							dictionary.Add("OtherTelephones", 64);
							dictionary.Add("OtherPhones2", 65);
							dictionary.Add("Pagers", 66);
							dictionary.Add("RadioPhones", 67);
							dictionary.Add("TelexNumbers", 68);
							dictionary.Add("TTYTDDPhoneNumbers", 69);
							dictionary.Add("WorkFaxes", 70);
							dictionary.Add("Emails1", 71);
							dictionary.Add("Emails2", 72);
							dictionary.Add("Emails3", 73);
							dictionary.Add("BusinessHomePages", 74);
							dictionary.Add("PersonalHomePages", 75);
							dictionary.Add("OfficeLocations", 76);
							dictionary.Add("ImAddresses", 77);
							dictionary.Add("ImAddresses2", 78);
							dictionary.Add("ImAddresses3", 79);
							dictionary.Add("BusinessAddresses", 80);
							dictionary.Add("HomeAddresses", 81);
							dictionary.Add("OtherAddresses", 82);
							dictionary.Add("Titles", 83);
							dictionary.Add("Departments", 84);
							dictionary.Add("CompanyNames", 85);
							dictionary.Add("Managers", 86);
							dictionary.Add("AssistantNames", 87);
							dictionary.Add("Professions", 88);
							dictionary.Add("SpouseNames", 89);
							dictionary.Add("Children", 90);
							dictionary.Add("Schools", 91);
							dictionary.Add("Hobbies", 92);
							dictionary.Add("WeddingAnniversaries", 93);
							dictionary.Add("Birthdays", 94);
							dictionary.Add("Locations", 95);
							dictionary.Add("ExtendedProperties", 96);
							// The table is published only after it is fully filled. Two threads
							// meeting a null here each build an identical table, and the last
							// assignment wins, which gives the same result.
							StringSwitchTables.PersonaElements = dictionary;
						}
						// Lookup is by local name with no namespace check, so elements with a
						// matching name in any namespace land in the same field.
						if (StringSwitchTables.PersonaElements.TryGetValue(local, out var value))
						{
							switch (value)
							{
							case 0:
								personaIdParser = ItemIdReader.GetReader("PersonaId");
								// The single-value nested parts go through ReadSubtree, so the
								// sub-parser sees only this element. SkipToEndElement is then called with the
								// element name to move the outer reader past it.
								persona.PersonaId = personaIdParser.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "PersonaId");
								break;
							case 1:
							{
								// An empty element such as <PersonaType/> has no text child.
								// Reading ahead here would consume the next sibling, so the field
								// keeps its current value instead.
								if (reader.IsEmptyElement)
								{
									break;
								}
								// Moves onto the element's content and takes its value. If the
								// first child is not a text node, such as a comment or nested
								// element, the value read is not the element's text.
								reader.Read();
								string value2 = reader.Value;
								persona.PersonaType = value2;
								break;
							}
							case 2:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value3 = reader.Value;
								persona.PersonaObjectStatus = value3;
								break;
							}
							case 3:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value4 = reader.Value;
								// The text is converted with the current culture's date rules.
								// Text that does not parse throws a FormatException, which ends
								// the whole persona read.
								persona.CreationTime = Convert.ToDateTime(value4);
								// This flag records that the creation time was actually present,
								// because the DateTime field alone cannot tell a missing value
								// apart from its default.
								persona.CreationTimeSpecified = true;
								break;
							}
							case 4:
							{
								// Collection pattern: this loop walks a subtree reader over the
								// wrapper element and collects each matching child into a list. An
								// empty wrapper gives an empty array, never null.
								XmlReader xmlReader6 = reader.ReadSubtree();
								List<BodyContentAttributedValue> list = new List<BodyContentAttributedValue>();
								while (HasSubtreeNodes(xmlReader6))
								{
									// The node-type test reads the outer reader, while the name
									// test reads the subtree reader. The two share position while
									// the subtree is open, so the test still applies to the
									// current child.
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader6.LocalName) != null && local == "BodyContentAttributedValue")
									{
										bodyParser = BodyContentAttributedValueReader.GetReader("BodyContentAttributedValue");
										// The child is parsed from its own nested subtree, so the
										// sub-parser cannot read past the end of this item.
										list.Add(bodyParser.Read(xmlReader6.ReadSubtree()));
										// SkipToEndElement is given the outer reader and the child's name. It
										// has to leave the subtree reader positioned so that the
										// following Advance call moves to the next sibling rather than
										// skipping one.
										SkipToEndElement(reader, "BodyContentAttributedValue");
									}
									// Advances the subtree reader on every pass, whether or not
									// the child matched. Children with other names are stepped
									// over in this way.
									Advance(xmlReader6);
								}
								// The array replaces any earlier value outright. If the same
								// wrapper element appears twice, only the last one is kept.
								persona.Bodies = list.ToArray();
								break;
							}
							case 5:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value5 = reader.Value;
								persona.DisplayNameFirstLastSortKey = value5;
								break;
							}
							case 6:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value6 = reader.Value;
								persona.DisplayNameLastFirstSortKey = value6;
								break;
							}
							case 7:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value7 = reader.Value;
								persona.CompanyNameSortKey = value7;
								break;
							}
							case 8:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value8 = reader.Value;
								persona.HomeCitySortKey = value8;
								break;
							}
							case 9:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value9 = reader.Value;
								persona.WorkCitySortKey = value9;
								break;
							}
							case 10:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value10 = reader.Value;
								persona.DisplayNameFirstLastHeader = value10;
								break;
							}
							case 11:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value11 = reader.Value;
								persona.DisplayNameLastFirstHeader = value11;
								break;
							}
							case 12:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value12 = reader.Value;
								persona.DisplayName = value12;
								break;
							}
							case 13:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value13 = reader.Value;
								persona.DisplayNameFirstLast = value13;
								break;
							}
							case 14:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value14 = reader.Value;
								persona.DisplayNameLastFirst = value14;
								break;
							}
							case 15:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value15 = reader.Value;
								persona.FileAs = value15;
								break;
							}
							case 16:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value16 = reader.Value;
								persona.FileAsId = value16;
								break;
							}
							case 17:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value17 = reader.Value;
								persona.DisplayNamePrefix = value17;
								break;
							}
							case 18:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value18 = reader.Value;
								persona.GivenName = value18;
								break;
							}
							case 19:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value19 = reader.Value;
								persona.MiddleName = value19;
								break;
							}
							case 20:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value20 = reader.Value;
								persona.Surname = value20;
								break;
							}
							case 21:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value21 = reader.Value;
								persona.Generation = value21;
								break;
							}
							case 22:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value22 = reader.Value;
								persona.Nickname = value22;
								break;
							}
							case 23:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value23 = reader.Value;
								persona.YomiCompanyName = value23;
								break;
							}
							case 24:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value24 = reader.Value;
								persona.YomiFirstName = value24;
								break;
							}
							case 25:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value25 = reader.Value;
								persona.YomiLastName = value25;
								break;
							}
							case 26:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value26 = reader.Value;
								persona.Title = value26;
								break;
							}
							case 27:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value27 = reader.Value;
								persona.Department = value27;
								break;
							}
							case 28:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value28 = reader.Value;
								persona.CompanyName = value28;
								break;
							}
							case 29:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value29 = reader.Value;
								persona.Location = value29;
								break;
							}
							case 30:
								emailAddressParser = EmailAddressTypeReader.GetReader("EmailAddress");
								// The EmailAddress element here and each Address under
								// EmailAddresses use the same e-mail sub-parser kind, registered
								// under two different names.
								persona.EmailAddress = emailAddressParser.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "EmailAddress");
								break;
							case 31:
							{
								// The EmailAddresses wrapper repeats the collection pattern with
								// Address children; the results go into their own array field.
								XmlReader xmlReader5 = reader.ReadSubtree();
								List<EwsEmailAddress> list12 = new List<EwsEmailAddress>();
								while (HasSubtreeNodes(xmlReader5))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader5.LocalName) != null && local == "Address")
									{
										emailAddressParser = EmailAddressTypeReader.GetReader("Address");
										list12.Add(emailAddressParser.Read(xmlReader5.ReadSubtree()));
										SkipToEndElement(reader, "Address");
									}
									Advance(xmlReader5);
								}
								persona.EmailAddresses = list12.ToArray();
								break;
							}
							case 32:
								phoneNumberParser = PersonaPhoneNumberReader.GetReader("PhoneNumber");
								persona.PhoneNumber = phoneNumberParser.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "PhoneNumber");
								break;
							case 33:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value30 = reader.Value;
								persona.ImAddress = value30;
								break;
							}
							case 34:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value31 = reader.Value;
								persona.HomeCity = value31;
								break;
							}
							case 35:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value32 = reader.Value;
								persona.WorkCity = value32;
								break;
							}
							case 36:
							{
								if (reader.IsEmptyElement)
								{
									break;
								}
								reader.Read();
								string value33 = reader.Value;
								// The relevance score must be a whole number that fits in Int32.
								// Non-numeric or out-of-range text throws, and the flag below is
								// set only when the parse succeeds.
								persona.RelevanceScore = Convert.ToInt32(value33);
								// Marks the score as present, so a score of 0 can be told apart
								// from a score that was never sent.
								persona.RelevanceScoreSpecified = true;
								break;
							}
							case 37:
							{
								XmlReader xmlReader2 = reader.ReadSubtree();
								List<FolderId> list2 = new List<FolderId>();
								while (HasSubtreeNodes(xmlReader2))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader2.LocalName) != null && local == "FolderId")
									{
										folderIdParser = FolderIdReader.GetReader("FolderId");
										list2.Add(folderIdParser.Read(xmlReader2.ReadSubtree()));
										SkipToEndElement(reader, "FolderId");
									}
									Advance(xmlReader2);
								}
								persona.FolderIds = list2.ToArray();
								break;
							}
							case 38:
							{
								XmlReader xmlReader3 = reader.ReadSubtree();
								List<Attribution> list3 = new List<Attribution>();
								while (HasSubtreeNodes(xmlReader3))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader3.LocalName) != null && local == "Attribution")
									{
										attributionParser = AttributionReader.GetReader("Attribution");
										list3.Add(attributionParser.Read(xmlReader3.ReadSubtree()));
										SkipToEndElement(reader, "Attribution");
									}
									Advance(xmlReader3);
								}
								persona.Attributions = list3.ToArray();
								break;
							}
							case 39:
							{
								// The local name is reused from case 4. Each case block has its
								// own scope, so the two do not clash.
								XmlReader xmlReader6 = reader.ReadSubtree();
								List<StringAttributedValue> list4 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader6))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader6.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list4.Add(stringValueParser.Read(xmlReader6.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader6);
								}
								persona.DisplayNames = list4.ToArray();
								break;
							}
							case 40:
							{
								XmlReader xmlReader7 = reader.ReadSubtree();
								List<StringAttributedValue> list5 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader7))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader7.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list5.Add(stringValueParser.Read(xmlReader7.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader7);
								}
								persona.FileAses = list5.ToArray();
								break;
							}
							case 41:
							{
								XmlReader xmlReader8 = reader.ReadSubtree();
								List<StringAttributedValue> list6 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader8))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader8.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list6.Add(stringValueParser.Read(xmlReader8.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader8);
								}
								persona.FileAsIds = list6.ToArray();
								break;
							}
							case 42:
							{
								XmlReader xmlReader9 = reader.ReadSubtree();
								List<StringAttributedValue> list7 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader9))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader9.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list7.Add(stringValueParser.Read(xmlReader9.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader9);
								}
								persona.DisplayNamePrefixes = list7.ToArray();
								break;
							}
							case 43:
							{
								XmlReader xmlReader10 = reader.ReadSubtree();
								List<StringAttributedValue> list8 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader10))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader10.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list8.Add(stringValueParser.Read(xmlReader10.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader10);
								}
								persona.GivenNames = list8.ToArray();
								break;
							}
							case 44:
							{
								XmlReader xmlReader11 = reader.ReadSubtree();
								List<StringAttributedValue> list9 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader11))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader11.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list9.Add(stringValueParser.Read(xmlReader11.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader11);
								}
								persona.MiddleNames = list9.ToArray();
								break;
							}
							case 45:
							{
								XmlReader xmlReader12 = reader.ReadSubtree();
								List<StringAttributedValue> list10 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader12))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader12.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list10.Add(stringValueParser.Read(xmlReader12.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader12);
								}
								persona.Surnames = list10.ToArray();
								break;
							}
							case 46:
							{
								XmlReader xmlReader13 = reader.ReadSubtree();
								List<StringAttributedValue> list11 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader13))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader13.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list11.Add(stringValueParser.Read(xmlReader13.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader13);
								}
								persona.Generations = list11.ToArray();
								break;
							}
							case 47:
							{
								XmlReader xmlReader14 = reader.ReadSubtree();
								List<StringAttributedValue> list13 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader14))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader14.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list13.Add(stringValueParser.Read(xmlReader14.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader14);
								}
								persona.Nicknames = list13.ToArray();
								break;
							}
							case 48:
							{
								XmlReader xmlReader15 = reader.ReadSubtree();
								List<StringAttributedValue> list14 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader15))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader15.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list14.Add(stringValueParser.Read(xmlReader15.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader15);
								}
								persona.Initials = list14.ToArray();
								break;
							}
							case 49:
							{
								XmlReader xmlReader16 = reader.ReadSubtree();
								List<StringAttributedValue> list15 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader16))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader16.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list15.Add(stringValueParser.Read(xmlReader16.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader16);
								}
								persona.YomiCompanyNames = list15.ToArray();
								break;
							}
							case 50:
							{
								XmlReader xmlReader17 = reader.ReadSubtree();
								List<StringAttributedValue> list16 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader17))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader17.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list16.Add(stringValueParser.Read(xmlReader17.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader17);
								}
								persona.YomiFirstNames = list16.ToArray();
								break;
							}
							case 51:
							{
								XmlReader xmlReader18 = reader.ReadSubtree();
								List<StringAttributedValue> list17 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader18))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader18.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list17.Add(stringValueParser.Read(xmlReader18.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader18);
								}
								persona.YomiLastNames = list17.ToArray();
								break;
							}
							case 52:
							{
								XmlReader xmlReader19 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list18 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader19))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader19.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list18.Add(phoneValueParser.Read(xmlReader19.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader19);
								}
								persona.BusinessPhoneNumbers = list18.ToArray();
								break;
							}
							case 53:
							{
								XmlReader xmlReader20 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list19 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader20))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader20.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list19.Add(phoneValueParser.Read(xmlReader20.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader20);
								}
								persona.BusinessPhoneNumbers2 = list19.ToArray();
								break;
							}
							case 54:
							{
								XmlReader xmlReader21 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list20 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader21))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader21.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list20.Add(phoneValueParser.Read(xmlReader21.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader21);
								}
								persona.HomePhones = list20.ToArray();
								break;
							}
							case 55:
							{
								XmlReader xmlReader22 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list21 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader22))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader22.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list21.Add(phoneValueParser.Read(xmlReader22.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader22);
								}
								persona.HomePhones2 = list21.ToArray();
								break;
							}
							case 56:
							{
								XmlReader xmlReader23 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list22 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader23))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader23.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list22.Add(phoneValueParser.Read(xmlReader23.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader23);
								}
								persona.MobilePhones = list22.ToArray();
								break;
							}
							case 57:
							{
								XmlReader xmlReader24 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list23 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader24))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader24.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list23.Add(phoneValueParser.Read(xmlReader24.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader24);
								}
								persona.MobilePhones2 = list23.ToArray();
								break;
							}
							case 58:
							{
								XmlReader xmlReader25 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list24 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader25))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader25.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list24.Add(phoneValueParser.Read(xmlReader25.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader25);
								}
								persona.AssistantPhoneNumbers = list24.ToArray();
								break;
							}
							case 59:
							{
								XmlReader xmlReader26 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list25 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader26))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader26.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list25.Add(phoneValueParser.Read(xmlReader26.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader26);
								}
								persona.CallbackPhones = list25.ToArray();
								break;
							}
							case 60:
							{
								XmlReader xmlReader27 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list26 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader27))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader27.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list26.Add(phoneValueParser.Read(xmlReader27.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader27);
								}
								persona.CarPhones = list26.ToArray();
								break;
							}
							case 61:
							{
								XmlReader xmlReader28 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list27 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader28))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader28.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list27.Add(phoneValueParser.Read(xmlReader28.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader28);
								}
								persona.HomeFaxes = list27.ToArray();
								break;
							}
							case 62:
							{
								XmlReader xmlReader29 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list28 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader29))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader29.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list28.Add(phoneValueParser.Read(xmlReader29.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader29);
								}
								persona.OrganizationMainPhones = list28.ToArray();
								break;
							}
							case 63:
							{
								XmlReader xmlReader30 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list29 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader30))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader30.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list29.Add(phoneValueParser.Read(xmlReader30.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader30);
								}
								persona.OtherFaxes = list29.ToArray();
								break;
							}
							case 64:
							{
								XmlReader xmlReader31 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list30 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader31))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader31.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list30.Add(phoneValueParser.Read(xmlReader31.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader31);
								}
								persona.OtherTelephones = list30.ToArray();
								break;
							}
							case 65:
							{
								XmlReader xmlReader32 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list31 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader32))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader32.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list31.Add(phoneValueParser.Read(xmlReader32.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader32);
								}
								persona.OtherPhones2 = list31.ToArray();
								break;
							}
							case 66:
							{
								XmlReader xmlReader33 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list32 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader33))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader33.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list32.Add(phoneValueParser.Read(xmlReader33.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader33);
								}
								persona.Pagers = list32.ToArray();
								break;
							}
							case 67:
							{
								XmlReader xmlReader34 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list33 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader34))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader34.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list33.Add(phoneValueParser.Read(xmlReader34.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader34);
								}
								persona.RadioPhones = list33.ToArray();
								break;
							}
							case 68:
							{
								XmlReader xmlReader35 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list34 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader35))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader35.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list34.Add(phoneValueParser.Read(xmlReader35.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader35);
								}
								persona.TelexNumbers = list34.ToArray();
								break;
							}
							case 69:
							{
								XmlReader xmlReader36 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list35 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader36))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader36.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list35.Add(phoneValueParser.Read(xmlReader36.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader36);
								}
								persona.TTYTDDPhoneNumbers = list35.ToArray();
								break;
							}
							case 70:
							{
								XmlReader xmlReader37 = reader.ReadSubtree();
								List<PhoneNumberAttributedValue> list36 = new List<PhoneNumberAttributedValue>();
								while (HasSubtreeNodes(xmlReader37))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader37.LocalName) != null && local == "PhoneNumberAttributedValue")
									{
										phoneValueParser = PhoneNumberAttributedValueReader.GetReader("PhoneNumberAttributedValue");
										list36.Add(phoneValueParser.Read(xmlReader37.ReadSubtree()));
										SkipToEndElement(reader, "PhoneNumberAttributedValue");
									}
									Advance(xmlReader37);
								}
								persona.WorkFaxes = list36.ToArray();
								break;
							}
							case 71:
							{
								XmlReader xmlReader38 = reader.ReadSubtree();
								List<EmailAddressAttributedValue> list37 = new List<EmailAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader38))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader38.LocalName) != null && local == "EmailAddressAttributedValue")
									{
										emailValueParser = EmailAddressAttributedValueReader.GetReader("EmailAddressAttributedValue");
										list37.Add(emailValueParser.Read(xmlReader38.ReadSubtree()));
										SkipToEndElement(reader, "EmailAddressAttributedValue");
									}
									Advance(xmlReader38);
								}
								persona.Emails1 = list37.ToArray();
								break;
							}
							case 72:
							{
								XmlReader xmlReader39 = reader.ReadSubtree();
								List<EmailAddressAttributedValue> list38 = new List<EmailAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader39))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader39.LocalName) != null && local == "EmailAddressAttributedValue")
									{
										emailValueParser = EmailAddressAttributedValueReader.GetReader("EmailAddressAttributedValue");
										list38.Add(emailValueParser.Read(xmlReader39.ReadSubtree()));
										SkipToEndElement(reader, "EmailAddressAttributedValue");
									}
									Advance(xmlReader39);
								}
								persona.Emails2 = list38.ToArray();
								break;
							}
							case 73:
							{
								XmlReader xmlReader40 = reader.ReadSubtree();
								List<EmailAddressAttributedValue> list39 = new List<EmailAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader40))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader40.LocalName) != null && local == "EmailAddressAttributedValue")
									{
										emailValueParser = EmailAddressAttributedValueReader.GetReader("EmailAddressAttributedValue");
										list39.Add(emailValueParser.Read(xmlReader40.ReadSubtree()));
										SkipToEndElement(reader, "EmailAddressAttributedValue");
									}
									Advance(xmlReader40);
								}
								persona.Emails3 = list39.ToArray();
								break;
							}
							case 74:
							{
								XmlReader xmlReader41 = reader.ReadSubtree();
								List<StringAttributedValue> list40 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader41))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader41.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list40.Add(stringValueParser.Read(xmlReader41.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader41);
								}
								persona.BusinessHomePages = list40.ToArray();
								break;
							}
							case 75:
							{
								XmlReader xmlReader42 = reader.ReadSubtree();
								List<StringAttributedValue> list41 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader42))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader42.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list41.Add(stringValueParser.Read(xmlReader42.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader42);
								}
								persona.PersonalHomePages = list41.ToArray();
								break;
							}
							case 76:
							{
								XmlReader xmlReader43 = reader.ReadSubtree();
								List<StringAttributedValue> list42 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader43))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader43.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list42.Add(stringValueParser.Read(xmlReader43.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader43);
								}
								persona.OfficeLocations = list42.ToArray();
								break;
							}
							case 77:
							{
								XmlReader xmlReader44 = reader.ReadSubtree();
								List<StringAttributedValue> list43 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader44))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader44.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list43.Add(stringValueParser.Read(xmlReader44.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader44);
								}
								persona.ImAddresses = list43.ToArray();
								break;
							}
							case 78:
							{
								XmlReader xmlReader45 = reader.ReadSubtree();
								List<StringAttributedValue> list44 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader45))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader45.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list44.Add(stringValueParser.Read(xmlReader45.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader45);
								}
								persona.ImAddresses2 = list44.ToArray();
								break;
							}
							case 79:
							{
								XmlReader xmlReader46 = reader.ReadSubtree();
								List<StringAttributedValue> list45 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader46))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader46.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list45.Add(stringValueParser.Read(xmlReader46.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader46);
								}
								persona.ImAddresses3 = list45.ToArray();
								break;
							}
							case 80:
							{
								XmlReader xmlReader47 = reader.ReadSubtree();
								List<PostalAddressAttributedValue> list46 = new List<PostalAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader47))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader47.LocalName) != null && local == "PostalAddressAttributedValue")
									{
										postalAddressParser = PostalAddressAttributedValueReader.GetReader("PostalAddressAttributedValue");
										list46.Add(postalAddressParser.Read(xmlReader47.ReadSubtree()));
										SkipToEndElement(reader, "PostalAddressAttributedValue");
									}
									Advance(xmlReader47);
								}
								persona.BusinessAddresses = list46.ToArray();
								break;
							}
							case 81:
							{
								XmlReader xmlReader48 = reader.ReadSubtree();
								List<PostalAddressAttributedValue> list47 = new List<PostalAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader48))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader48.LocalName) != null && local == "PostalAddressAttributedValue")
									{
										postalAddressParser = PostalAddressAttributedValueReader.GetReader("PostalAddressAttributedValue");
										list47.Add(postalAddressParser.Read(xmlReader48.ReadSubtree()));
										SkipToEndElement(reader, "PostalAddressAttributedValue");
									}
									Advance(xmlReader48);
								}
								persona.HomeAddresses = list47.ToArray();
								break;
							}
							case 82:
							{
								XmlReader xmlReader49 = reader.ReadSubtree();
								List<PostalAddressAttributedValue> list48 = new List<PostalAddressAttributedValue>();
								while (HasSubtreeNodes(xmlReader49))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader49.LocalName) != null && local == "PostalAddressAttributedValue")
									{
										postalAddressParser = PostalAddressAttributedValueReader.GetReader("PostalAddressAttributedValue");
										list48.Add(postalAddressParser.Read(xmlReader49.ReadSubtree()));
										SkipToEndElement(reader, "PostalAddressAttributedValue");
									}
									Advance(xmlReader49);
								}
								persona.OtherAddresses = list48.ToArray();
								break;
							}
							case 83:
							{
								XmlReader xmlReader50 = reader.ReadSubtree();
								List<StringAttributedValue> list49 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader50))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader50.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list49.Add(stringValueParser.Read(xmlReader50.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader50);
								}
								persona.Titles = list49.ToArray();
								break;
							}
							case 84:
							{
								XmlReader xmlReader51 = reader.ReadSubtree();
								List<StringAttributedValue> list50 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader51))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader51.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list50.Add(stringValueParser.Read(xmlReader51.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader51);
								}
								persona.Departments = list50.ToArray();
								break;
							}
							case 85:
							{
								XmlReader xmlReader52 = reader.ReadSubtree();
								List<StringAttributedValue> list51 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader52))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader52.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list51.Add(stringValueParser.Read(xmlReader52.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader52);
								}
								persona.CompanyNames = list51.ToArray();
								break;
							}
							case 86:
							{
								XmlReader xmlReader53 = reader.ReadSubtree();
								List<StringAttributedValue> list52 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader53))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader53.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list52.Add(stringValueParser.Read(xmlReader53.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader53);
								}
								persona.Managers = list52.ToArray();
								break;
							}
							case 87:
							{
								XmlReader xmlReader54 = reader.ReadSubtree();
								List<StringAttributedValue> list53 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader54))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader54.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list53.Add(stringValueParser.Read(xmlReader54.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader54);
								}
								persona.AssistantNames = list53.ToArray();
								break;
							}
							case 88:
							{
								XmlReader xmlReader55 = reader.ReadSubtree();
								List<StringAttributedValue> list54 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader55))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader55.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list54.Add(stringValueParser.Read(xmlReader55.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader55);
								}
								persona.Professions = list54.ToArray();
								break;
							}
							case 89:
							{
								XmlReader xmlReader56 = reader.ReadSubtree();
								List<StringAttributedValue> list55 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader56))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader56.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list55.Add(stringValueParser.Read(xmlReader56.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader56);
								}
								persona.SpouseNames = list55.ToArray();
								break;
							}
							case 90:
							{
								XmlReader xmlReader57 = reader.ReadSubtree();
								List<StringArrayAttributedValue> list56 = new List<StringArrayAttributedValue>();
								while (HasSubtreeNodes(xmlReader57))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader57.LocalName) != null && local == "StringArrayAttributedValue")
									{
										// Children holds string-array values and uses its own
										// sub-parser kind. The neighbouring list fields such as
										// Schools and Hobbies use the single-string kind instead.
										stringArrayParser = StringArrayAttributedValueReader.GetReader("StringArrayAttributedValue");
										list56.Add(stringArrayParser.Read(xmlReader57.ReadSubtree()));
										SkipToEndElement(reader, "StringArrayAttributedValue");
									}
									Advance(xmlReader57);
								}
								persona.Children = list56.ToArray();
								break;
							}
							case 91:
							{
								XmlReader xmlReader58 = reader.ReadSubtree();
								List<StringAttributedValue> list57 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader58))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader58.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list57.Add(stringValueParser.Read(xmlReader58.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader58);
								}
								persona.Schools = list57.ToArray();
								break;
							}
							case 92:
							{
								XmlReader xmlReader59 = reader.ReadSubtree();
								List<StringAttributedValue> list58 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader59))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader59.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list58.Add(stringValueParser.Read(xmlReader59.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader59);
								}
								persona.Hobbies = list58.ToArray();
								break;
							}
							case 93:
							{
								XmlReader xmlReader60 = reader.ReadSubtree();
								List<StringAttributedValue> list59 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader60))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader60.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list59.Add(stringValueParser.Read(xmlReader60.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader60);
								}
								persona.WeddingAnniversaries = list59.ToArray();
								break;
							}
							case 94:
							{
								XmlReader xmlReader61 = reader.ReadSubtree();
								List<StringAttributedValue> list60 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader61))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader61.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list60.Add(stringValueParser.Read(xmlReader61.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader61);
								}
								persona.Birthdays = list60.ToArray();
								break;
							}
							case 95:
							{
								XmlReader xmlReader62 = reader.ReadSubtree();
								List<StringAttributedValue> list61 = new List<StringAttributedValue>();
								while (HasSubtreeNodes(xmlReader62))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader62.LocalName) != null && local == "StringAttributedValue")
									{
										stringValueParser = StringAttributedValueReader.GetReader("StringAttributedValue");
										list61.Add(stringValueParser.Read(xmlReader62.ReadSubtree()));
										SkipToEndElement(reader, "StringAttributedValue");
									}
									Advance(xmlReader62);
								}
								persona.Locations = list61.ToArray();
								break;
							}
							case 96:
							{
								XmlReader xmlReader63 = reader.ReadSubtree();
								// Extended properties are gathered like the other attributed lists
								// but parsed by their own sub-parser kind.
								List<ExtendedPropertyAttributedValue> list62 = new List<ExtendedPropertyAttributedValue>();
								while (HasSubtreeNodes(xmlReader63))
								{
									if (reader.NodeType == XmlNodeType.Element && (local = xmlReader63.LocalName) != null && local == "ExtendedPropertyAttributedValue")
									{
										extendedPropertyParser = ExtendedPropertyAttributedValueReader.GetReader("ExtendedPropertyAttributedValue");
										list62.Add(extendedPropertyParser.Read(xmlReader63.ReadSubtree()));
										SkipToEndElement(reader, "ExtendedPropertyAttributedValue");
									}
									Advance(xmlReader63);
								}
								persona.ExtendedProperties = list62.ToArray();
								break;
							}
							}
						}
					}
				}
				// Extra advance driven by the base-class flag NeedsAdvance; when it is set, the outer reader
				// is moved on once more before the loop test.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
