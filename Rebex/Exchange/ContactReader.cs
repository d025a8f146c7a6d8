using System.Xml;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    internal partial class ContactReader : XmlObjectReader<Contact>
    {
        /// <summary>
        /// Factories named by one or two letters are fetched per element with GetReader and stored in
        /// these fields before each use.
        /// </summary>
        ItemReader _contactsPropFactory;
        PhysicalAddressDictionaryEntryReader _physicalAddressFactory;
        ImAddressDictionaryEntryReader _imAddressFactory;
        EmailAddressDictionaryEntryReader _emailAddressFactory;
        PhoneNumberDictionaryEntryReader _phoneFactory;
        EmailAddressTypeReader _mailboxFactory;
        CompleteNameReader _completeNameFactory;
        SingleRecipientReader _managerMailboxFactory;

        /// <summary>
        /// The fallback reader is built once with a null tag and receives every element this class
        /// does not map itself.
        /// </summary>
        public ContactReader(string virtualTag) : base(virtualTag) {
            _contactsPropFactory	= ItemReader.GetReader(null);
        }

        /// <summary>
        /// Returns the instance registered for this tag in XmlReaderCache, creating and registering one on
        /// first request, so later calls with the same tag get the same object.
        /// </summary>
        public static ContactReader GetReader(string virtualTag) {
            ContactReader ret = XmlReaderCache.Find<ContactReader>(virtualTag);
            if (ret == null) {
                ret = new ContactReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Fills xmlResponse from the contact element at r, one child element per loop pass, until
        /// HasMoreNodes reports no more.
        /// </summary>
        public override void Read(XmlReader r, Contact xmlResponse) {
            if (IsAtStart (r)) {
                Advance(r);
            }
            bool more;
            do {
                // Attribute nodes are dispatched by name the same way as elements.
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        // The name-to-index table is built on first use and kept in the static
                        // StringSwitchTables.ContactElements, so every later call and every instance shares it. Two threads
                        // arriving first together may each build a table; the last assignment wins
                        // and both tables hold the same entries.
                        if (StringSwitchTables.ContactElements == null) {
                            // The capacity of 42 matches the number of names added below, indexes
                            // 0 to 41.
                            Dictionary<string, int> indexes = new Dictionary<string, int> (42);
                            // Each index must match its case label in the switch below. Adding a
                            // name means adding both a new index and a new case, and Add throws if
                            // a name repeats.
                            indexes.Add ("FileAs", 0);
                            indexes.Add ("FileAsMapping", 1);
                            indexes.Add ("DisplayName", 2);
                            indexes.Add ("GivenName", 3);
                            indexes.Add ("Initials", 4);
                            indexes.Add ("MiddleName", 5);
                            indexes.Add ("Nickname", 6);
                            indexes.Add ("CompleteName", 7);
                            indexes.Add ("CompanyName", 8);
                            indexes.Add ("EmailAddresses", 9);
                            indexes.Add ("PhysicalAddresses", 10);
                            indexes.Add ("PhoneNumbers", 11);
                            indexes.Add ("AssistantName", 12);
                            indexes.Add ("Birthday", 13);
                            indexes.Add ("BusinessHomePage", 14);
                            indexes.Add ("Children", 15);
                            indexes.Add ("Companies", 16);
                            indexes.Add ("ContactSource", 17);
                            indexes.Add ("Department", 18);
                            indexes.Add ("Generation", 19);
                            indexes.Add ("ImAddresses", 20);
                            indexes.Add ("JobTitle", 21);
                            indexes.Add ("Manager", 22);
                            indexes.Add ("Mileage", 23);
                            indexes.Add ("OfficeLocation", 24);
                            indexes.Add ("PostalAddressIndex", 25);
                            indexes.Add ("Profession", 26);
                            indexes.Add ("SpouseName", 27);
                            indexes.Add ("Surname", 28);
                            indexes.Add ("WeddingAnniversary", 29);
                            indexes.Add ("HasPicture", 30);
                            indexes.Add ("PhoneticFullName", 31);
                            indexes.Add ("PhoneticFirstName", 32);
                            indexes.Add ("PhoneticLastName", 33);
                            indexes.Add ("Alias", 34);
                            indexes.Add ("Notes", 35);
                            indexes.Add ("Photo", 36);
                            indexes.Add ("UserSMIMECertificate", 37);
                            indexes.Add ("MSExchangeCertificate", 38);
                            indexes.Add ("DirectoryId", 39);
                            indexes.Add ("ManagerMailbox", 40);
                            indexes.Add ("DirectReports", 41);
                            StringSwitchTables.ContactElements = indexes;
                        }
                        int index;
                        // Names missing from the table go to the fallback reader rather than being
                        // dropped.
                        if (StringSwitchTables.ContactElements.TryGetValue (localName, out index)) {
                            switch (index) {
                                case 0:
                                    // An empty element such as <FileAs/> has no text node, so the
                                    // field keeps its previous value instead of being set to an
                                    // empty string.
                                    if (!r.IsEmptyElement) {
                                        // Read moves onto the text child, and r.Value is taken
                                        // from there, not from the element itself.
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.FileAs = value;
                                    }
                                    break;
                                case 1:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag is set only after the conversion returns, so a
                                        // value that FileAsMappingTypeTextParser.Parse cannot convert leaves the flag false.
                                        xmlResponse.FileAsMapping = FileAsMappingTypeTextParser.Parse (value);
                                        // Fields read through a converter each pair with a flag
                                        // that records whether the element was present, since the
                                        // converted value alone cannot show absence.
                                        xmlResponse.FileAsMappingSpecified = true;
                                    }
                                    break;
                                case 2:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.DisplayName = value;
                                    }
                                    break;
                                case 3:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.GivenName = value;
                                    }
                                    break;
                                case 4:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Initials = value;
                                    }
                                    break;
                                case 5:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.MiddleName = value;
                                    }
                                    break;
                                case 6:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Nickname = value;
                                    }
                                    break;
                                case 7:
                                    // The sub-reader is looked up again on every CompleteName
                                    // element. Because GetReader caches by tag, this costs a dictionary
                                    // lookup, not a new object.
                                    this._completeNameFactory = CompleteNameReader.GetReader ("CompleteName");
                                    // ReadSubtree limits the nested reader to this element and its
                                    // children, so the sub-reader cannot read past the closing
                                    // tag.
                                    xmlResponse.CompleteName = this._completeNameFactory.Read (r.ReadSubtree ());
                                    // SkipToEndElement is called with the element's name after the subtree is
                                    // consumed, keeping the outer reader's position consistent
                                    // with the tag just handled.
                                    SkipToEndElement (r, "CompleteName");
                                    break;
                                case 8:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.CompanyName = value;
                                    }
                                    break;
                                case 9:
                                    // Each collection is read through its own subtree reader, so
                                    // the loop ends at the collection's closing tag.
                                    XmlReader emailReader = r.ReadSubtree ();
                                    List<EmailAddressDictionaryEntry> emailAddresses = new List<EmailAddressDictionaryEntry> ();
                                    while (HasSubtreeNodes (emailReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = emailReader.LocalName) != null) {
                                                // Only Entry children are turned into objects. Any
                                                // other child name is passed over by Advance without
                                                // producing an item.
                                                if (entryName == "Entry") {
                                                    this._emailAddressFactory = EmailAddressDictionaryEntryReader.GetReader ("Entry");
                                                    emailAddresses.Add (this._emailAddressFactory.Read (emailReader.ReadSubtree ()));
                                                    SkipToEndElement (r, "Entry");
                                                }
                                            }
                                        }
                                        Advance (emailReader);
                                    }
                                    // The array is assigned even when no Entry was found, so an
                                    // empty collection element yields a zero-length array, not
                                    // null.
                                    xmlResponse.EmailAddresses = emailAddresses.ToArray ();
                                    break;
                                case 10:
                                    XmlReader addressReader = r.ReadSubtree ();
                                    List<PhysicalAddressDictionaryEntry> physicalAddresses = new List<PhysicalAddressDictionaryEntry> ();
                                    while (HasSubtreeNodes (addressReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = addressReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._physicalAddressFactory = PhysicalAddressDictionaryEntryReader.GetReader ("Entry");
                                                    physicalAddresses.Add (this._physicalAddressFactory.Read (addressReader.ReadSubtree ()));
                                                    SkipToEndElement (r, "Entry");
                                                }
                                            }
                                        }
                                        Advance (addressReader);
                                    }
                                    xmlResponse.PhysicalAddresses = physicalAddresses.ToArray ();
                                    break;
                                case 11:
                                    XmlReader phoneReader = r.ReadSubtree ();
                                    List<PhoneNumberDictionaryEntry> phoneNumbers = new List<PhoneNumberDictionaryEntry> ();
                                    while (HasSubtreeNodes (phoneReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = phoneReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._phoneFactory = PhoneNumberDictionaryEntryReader.GetReader ("Entry");
                                                    phoneNumbers.Add (this._phoneFactory.Read (phoneReader.ReadSubtree ()));
                                                    SkipToEndElement (r, "Entry");
                                                }
                                            }
                                        }
                                        Advance (phoneReader);
                                    }
                                    xmlResponse.PhoneNumbers = phoneNumbers.ToArray ();
                                    break;
                                case 12:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.AssistantName = value;
                                    }
                                    break;
                                case 13:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // Convert.ToDateTime uses the current culture and throws
                                        // FormatException on text it cannot parse. In that case BirthdaySpecified
                                        // stays false and the exception leaves this method.
                                        xmlResponse.Birthday = System.Convert.ToDateTime (value);
                                        xmlResponse.BirthdaySpecified = true;
                                    }
                                    break;
                                case 14:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.BusinessHomePage = value;
                                    }
                                    break;
                                case 15:
                                    // Children and Companies hold plain strings inside String
                                    // elements rather than keyed entries, so no sub-reader is
                                    // needed.
                                    XmlReader childrenReader = r.ReadSubtree ();
                                    List<string> children = new List<string> ();
                                    while (HasSubtreeNodes (childrenReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = childrenReader.LocalName) != null) {
                                                if (entryName == "String") {
                                                    // The value is read from the text node after String,
                                                    // so an empty <String/> takes whatever node follows
                                                    // as its value.
                                                    childrenReader.Read ();
                                                    string value = childrenReader.Value;
                                                    children.Add (value);
                                                }
                                            }
                                        }
                                        Advance (childrenReader);
                                    }
                                    // Order follows the document, and duplicate strings are all
                                    // kept.
                                    xmlResponse.Children = children.ToArray ();
                                    break;
                                case 16:
                                    XmlReader companiesReader = r.ReadSubtree ();
                                    List<string> companies = new List<string> ();
                                    while (HasSubtreeNodes (companiesReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = companiesReader.LocalName) != null) {
                                                if (entryName == "String") {
                                                    companiesReader.Read ();
                                                    string value = companiesReader.Value;
                                                    companies.Add (value);
                                                }
                                            }
                                        }
                                        Advance (companiesReader);
                                    }
                                    xmlResponse.Companies = companies.ToArray ();
                                    break;
                                case 17:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag pairs with the converted value, as for
                                        // FileAsMapping.
                                        xmlResponse.ContactSource = ESC.Parse (value);
                                        xmlResponse.ContactSourceSpecified = true;
                                    }
                                    break;
                                case 18:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Department = value;
                                    }
                                    break;
                                case 19:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Generation = value;
                                    }
                                    break;
                                case 20:
                                    XmlReader imReader = r.ReadSubtree ();
                                    List<ImAddressDictionaryEntry> imAddresses = new List<ImAddressDictionaryEntry> ();
                                    while (HasSubtreeNodes (imReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = imReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._imAddressFactory = ImAddressDictionaryEntryReader.GetReader ("Entry");
                                                    imAddresses.Add (this._imAddressFactory.Read (imReader.ReadSubtree ()));
                                                    SkipToEndElement (r, "Entry");
                                                }
                                            }
                                        }
                                        Advance (imReader);
                                    }
                                    xmlResponse.ImAddresses = imAddresses.ToArray ();
                                    break;
                                case 21:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.JobTitle = value;
                                    }
                                    break;
                                case 22:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Manager = value;
                                    }
                                    break;
                                case 23:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Mileage = value;
                                    }
                                    break;
                                case 24:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.OfficeLocation = value;
                                    }
                                    break;
                                case 25:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag pairs with the converted value, as for
                                        // FileAsMapping.
                                        xmlResponse.PostalAddressIndex = PhysicalAddressIndexTypeTextParser.Parse (value);
                                        xmlResponse.PostalAddressIndexSpecified = true;
                                    }
                                    break;
                                case 26:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Profession = value;
                                    }
                                    break;
                                case 27:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.SpouseName = value;
                                    }
                                    break;
                                case 28:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Surname = value;
                                    }
                                    break;
                                case 29:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.WeddingAnniversary = System.Convert.ToDateTime (value);
                                        xmlResponse.WeddingAnniversarySpecified = true;
                                    }
                                    break;
                                case 30:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // Convert.ToBoolean accepts only "True" or "False" in any
                                        // letter case and throws on anything else, including "1"
                                        // and "0".
                                        xmlResponse.HasPicture = System.Convert.ToBoolean (value);
                                        xmlResponse.HasPictureSpecified = true;
                                    }
                                    break;
                                case 31:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.PhoneticFullName = value;
                                    }
                                    break;
                                case 32:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.PhoneticFirstName = value;
                                    }
                                    break;
                                case 33:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.PhoneticLastName = value;
                                    }
                                    break;
                                case 34:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Alias = value;
                                    }
                                    break;
                                case 35:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Notes = value;
                                    }
                                    break;
                                case 36:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The photo is decoded from base64 in a single step.
                                        // Malformed input throws FormatException, and no presence
                                        // flag is kept.
                                        xmlResponse.Photo = System.Convert.FromBase64String (value);
                                    }
                                    break;
                                case 37:
                                    // Each Base64Binary child is decoded as a separate
                                    // certificate. The list order matches the document.
                                    XmlReader smimeReader = r.ReadSubtree ();
                                    List<byte[]> smimeCertificates = new List<byte[]> ();
                                    while (HasSubtreeNodes (smimeReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            // This reuses the outer localName variable. After this
                                            // case it holds a child's name, but it is not read
                                            // again in this pass.
                                            if ((localName = smimeReader.LocalName) != null) {
                                                if (localName == "Base64Binary") {
                                                    smimeReader.Read ();
                                                    string value = smimeReader.Value;
                                                    smimeCertificates.Add (System.Convert.FromBase64String (value));
                                                }
                                            }
                                        }
                                        Advance (smimeReader);
                                    }
                                    xmlResponse.UserSMIMECertificate = smimeCertificates.ToArray ();
                                    break;
                                case 38:
                                    XmlReader exchangeCertReader = r.ReadSubtree ();
                                    List<byte[]> exchangeCertificates = new List<byte[]> ();
                                    while (HasSubtreeNodes (exchangeCertReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            if ((localName = exchangeCertReader.LocalName) != null) {
                                                if (localName == "Base64Binary") {
                                                    exchangeCertReader.Read ();
                                                    string value = exchangeCertReader.Value;
                                                    exchangeCertificates.Add (System.Convert.FromBase64String (value));
                                                }
                                            }
                                        }
                                        Advance (exchangeCertReader);
                                    }
                                    xmlResponse.MSExchangeCertificate = exchangeCertificates.ToArray ();
                                    break;
                                case 39:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.DirectoryId = value;
                                    }
                                    break;
                                case 40:
                                    // ManagerMailbox is a nested element read by its own
                                    // sub-reader. Manager is a plain string at index 22.
                                    this._managerMailboxFactory = SingleRecipientReader.GetReader ("ManagerMailbox");
                                    xmlResponse.ManagerMailbox = this._managerMailboxFactory.Read (r.ReadSubtree ());
                                    SkipToEndElement (r, "ManagerMailbox");
                                    break;
                                case 41:
                                    XmlReader reportsReader = r.ReadSubtree ();
                                    List<EwsEmailAddress> directReports = new List<EwsEmailAddress> ();
                                    while (HasSubtreeNodes (reportsReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = reportsReader.LocalName) != null) {
                                                // Direct reports are Mailbox children, not Entry
                                                // children.
                                                if (entryName == "Mailbox") {
                                                    this._mailboxFactory = EmailAddressTypeReader.GetReader ("Mailbox");
                                                    directReports.Add (this._mailboxFactory.Read (reportsReader.ReadSubtree ()));
                                                    SkipToEndElement (r, "Mailbox");
                                                }
                                            }
                                        }
                                        Advance (reportsReader);
                                    }
                                    xmlResponse.DirectReports = directReports.ToArray ();
                                    break;
                            }
                        } else {
                            // Unmapped names are passed on with the same reader and target, so the
                            // fallback writes its fields into this same contact object.
                            _contactsPropFactory.Read (r, xmlResponse);
                        }
                    }
                }
                // NeedsAdvance is checked after each element is handled, and Advance runs only when NeedsAdvance is set,
                // before HasMoreNodes decides whether to continue.
                if (NeedsAdvance) {
                    Advance (r);
                }
                more = HasMoreNodes (r);
            } while (more);
        }
    }
}
