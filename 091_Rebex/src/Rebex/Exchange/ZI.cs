using System.Xml;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    internal partial class ZI : BE<TOY>
    {
        /// <summary>
        /// Factories named by one or two letters are fetched per element with UE and stored in
        /// these fields before each use.
        /// </summary>
        VH _contactsPropFactory;
        II _physicalAddressFactory;
        FI _imAddressFactory;
        PI _emailAddressFactory;
        BI _phoneFactory;
        JZ _mailboxFactory;
        HI _completeNameFactory;
        XH _managerMailboxFactory;

        /// <summary>
        /// The fallback reader is built once with a null tag and receives every element this class
        /// does not map itself.
        /// </summary>
        public ZI(string virtualTag) : base(virtualTag) {
            _contactsPropFactory	= VH.UE(null);
        }

        /// <summary>
        /// Returns the instance registered for this tag in ZE, creating and registering one on
        /// first request, so later calls with the same tag get the same object.
        /// </summary>
        public static ZI UE(string virtualTag) {
            ZI ret = ZE.R<ZI>(virtualTag);
            if (ret == null) {
                ret = new ZI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Fills xmlResponse from the contact element at r, one child element per loop pass, until
        /// RE reports no more.
        /// </summary>
        public override void WE(XmlReader r, TOY xmlResponse) {
            if (OE (r)) {
                AE(r);
            }
            bool more;
            do {
                // Attribute nodes are dispatched by name the same way as elements.
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        // The name-to-index table is built on first use and kept in the static
                        // IFY.TC, so every later call and every instance shares it. Two threads
                        // arriving first together may each build a table; the last assignment wins
                        // and both tables hold the same entries.
                        if (IFY.TC == null) {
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
                            IFY.TC = indexes;
                        }
                        int index;
                        // Names missing from the table go to the fallback reader rather than being
                        // dropped.
                        if (IFY.TC.TryGetValue (localName, out index)) {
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
                                        xmlResponse.SJ = value;
                                    }
                                    break;
                                case 1:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag is set only after the conversion returns, so a
                                        // value that USC.D cannot convert leaves the flag false.
                                        xmlResponse.VJ = USC.D (value);
                                        // Fields read through a converter each pair with a flag
                                        // that records whether the element was present, since the
                                        // converted value alone cannot show absence.
                                        xmlResponse.ZJ = true;
                                    }
                                    break;
                                case 2:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.HJ = value;
                                    }
                                    break;
                                case 3:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.PJ = value;
                                    }
                                    break;
                                case 4:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.IJ = value;
                                    }
                                    break;
                                case 5:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.BJ = value;
                                    }
                                    break;
                                case 6:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.FJ = value;
                                    }
                                    break;
                                case 7:
                                    // The sub-reader is looked up again on every CompleteName
                                    // element. Because UE caches by tag, this costs a dictionary
                                    // lookup, not a new object.
                                    this._completeNameFactory = HI.UE ("CompleteName");
                                    // ReadSubtree limits the nested reader to this element and its
                                    // children, so the sub-reader cannot read past the closing
                                    // tag.
                                    xmlResponse.XJ = this._completeNameFactory.WE (r.ReadSubtree ());
                                    // TE is called with the element's name after the subtree is
                                    // consumed, keeping the outer reader's position consistent
                                    // with the tag just handled.
                                    TE (r, "CompleteName");
                                    break;
                                case 8:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.MJ = value;
                                    }
                                    break;
                                case 9:
                                    // Each collection is read through its own subtree reader, so
                                    // the loop ends at the collection's closing tag.
                                    XmlReader emailReader = r.ReadSubtree ();
                                    List<ROY> emailAddresses = new List<ROY> ();
                                    while (JE (emailReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = emailReader.LocalName) != null) {
                                                // Only Entry children are turned into objects. Any
                                                // other child name is passed over by AE without
                                                // producing an item.
                                                if (entryName == "Entry") {
                                                    this._emailAddressFactory = PI.UE ("Entry");
                                                    emailAddresses.Add (this._emailAddressFactory.WE (emailReader.ReadSubtree ()));
                                                    TE (r, "Entry");
                                                }
                                            }
                                        }
                                        AE (emailReader);
                                    }
                                    // The array is assigned even when no Entry was found, so an
                                    // empty collection element yields a zero-length array, not
                                    // null.
                                    xmlResponse.DR = emailAddresses.ToArray ();
                                    break;
                                case 10:
                                    XmlReader addressReader = r.ReadSubtree ();
                                    List<QOY> physicalAddresses = new List<QOY> ();
                                    while (JE (addressReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = addressReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._physicalAddressFactory = II.UE ("Entry");
                                                    physicalAddresses.Add (this._physicalAddressFactory.WE (addressReader.ReadSubtree ()));
                                                    TE (r, "Entry");
                                                }
                                            }
                                        }
                                        AE (addressReader);
                                    }
                                    xmlResponse.WR = physicalAddresses.ToArray ();
                                    break;
                                case 11:
                                    XmlReader phoneReader = r.ReadSubtree ();
                                    List<KOY> phoneNumbers = new List<KOY> ();
                                    while (JE (phoneReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = phoneReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._phoneFactory = BI.UE ("Entry");
                                                    phoneNumbers.Add (this._phoneFactory.WE (phoneReader.ReadSubtree ()));
                                                    TE (r, "Entry");
                                                }
                                            }
                                        }
                                        AE (phoneReader);
                                    }
                                    xmlResponse.YR = phoneNumbers.ToArray ();
                                    break;
                                case 12:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.OR = value;
                                    }
                                    break;
                                case 13:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // Convert.ToDateTime uses the current culture and throws
                                        // FormatException on text it cannot parse. In that case TR
                                        // stays false and the exception leaves this method.
                                        xmlResponse.AR = System.Convert.ToDateTime (value);
                                        xmlResponse.TR = true;
                                    }
                                    break;
                                case 14:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.JR = value;
                                    }
                                    break;
                                case 15:
                                    // Children and Companies hold plain strings inside String
                                    // elements rather than keyed entries, so no sub-reader is
                                    // needed.
                                    XmlReader childrenReader = r.ReadSubtree ();
                                    List<string> children = new List<string> ();
                                    while (JE (childrenReader)) {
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
                                        AE (childrenReader);
                                    }
                                    // Order follows the document, and duplicate strings are all
                                    // kept.
                                    xmlResponse.RR = children.ToArray ();
                                    break;
                                case 16:
                                    XmlReader companiesReader = r.ReadSubtree ();
                                    List<string> companies = new List<string> ();
                                    while (JE (companiesReader)) {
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
                                        AE (companiesReader);
                                    }
                                    xmlResponse.QR = companies.ToArray ();
                                    break;
                                case 17:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag pairs with the converted value, as for
                                        // FileAsMapping.
                                        xmlResponse.KR = ESC.D (value);
                                        xmlResponse.UR = true;
                                    }
                                    break;
                                case 18:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.GR = value;
                                    }
                                    break;
                                case 19:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.LR = value;
                                    }
                                    break;
                                case 20:
                                    XmlReader imReader = r.ReadSubtree ();
                                    List<UOY> imAddresses = new List<UOY> ();
                                    while (JE (imReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = imReader.LocalName) != null) {
                                                if (entryName == "Entry") {
                                                    this._imAddressFactory = FI.UE ("Entry");
                                                    imAddresses.Add (this._imAddressFactory.WE (imReader.ReadSubtree ()));
                                                    TE (r, "Entry");
                                                }
                                            }
                                        }
                                        AE (imReader);
                                    }
                                    xmlResponse.NR = imAddresses.ToArray ();
                                    break;
                                case 21:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.ER = value;
                                    }
                                    break;
                                case 22:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.SR = value;
                                    }
                                    break;
                                case 23:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.VR = value;
                                    }
                                    break;
                                case 24:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.ZR = value;
                                    }
                                    break;
                                case 25:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The flag pairs with the converted value, as for
                                        // FileAsMapping.
                                        xmlResponse.HR = VSC.D (value);
                                        xmlResponse.PR = true;
                                    }
                                    break;
                                case 26:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.IR = value;
                                    }
                                    break;
                                case 27:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.BR = value;
                                    }
                                    break;
                                case 28:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.FR = value;
                                    }
                                    break;
                                case 29:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.XR = System.Convert.ToDateTime (value);
                                        xmlResponse.MR = true;
                                    }
                                    break;
                                case 30:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // Convert.ToBoolean accepts only "True" or "False" in any
                                        // letter case and throws on anything else, including "1"
                                        // and "0".
                                        xmlResponse.DQ = System.Convert.ToBoolean (value);
                                        xmlResponse.CQ = true;
                                    }
                                    break;
                                case 31:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.WQ = value;
                                    }
                                    break;
                                case 32:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.YQ = value;
                                    }
                                    break;
                                case 33:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.OQ = value;
                                    }
                                    break;
                                case 34:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.AQ = value;
                                    }
                                    break;
                                case 35:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.TQ = value;
                                    }
                                    break;
                                case 36:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        // The photo is decoded from base64 in a single step.
                                        // Malformed input throws FormatException, and no presence
                                        // flag is kept.
                                        xmlResponse.JQ = System.Convert.FromBase64String (value);
                                    }
                                    break;
                                case 37:
                                    // Each Base64Binary child is decoded as a separate
                                    // certificate. The list order matches the document.
                                    XmlReader smimeReader = r.ReadSubtree ();
                                    List<byte[]> smimeCertificates = new List<byte[]> ();
                                    while (JE (smimeReader)) {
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
                                        AE (smimeReader);
                                    }
                                    xmlResponse.RQ = smimeCertificates.ToArray ();
                                    break;
                                case 38:
                                    XmlReader exchangeCertReader = r.ReadSubtree ();
                                    List<byte[]> exchangeCertificates = new List<byte[]> ();
                                    while (JE (exchangeCertReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            if ((localName = exchangeCertReader.LocalName) != null) {
                                                if (localName == "Base64Binary") {
                                                    exchangeCertReader.Read ();
                                                    string value = exchangeCertReader.Value;
                                                    exchangeCertificates.Add (System.Convert.FromBase64String (value));
                                                }
                                            }
                                        }
                                        AE (exchangeCertReader);
                                    }
                                    xmlResponse.QQ = exchangeCertificates.ToArray ();
                                    break;
                                case 39:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.KQ = value;
                                    }
                                    break;
                                case 40:
                                    // ManagerMailbox is a nested element read by its own
                                    // sub-reader. Manager is a plain string at index 22.
                                    this._managerMailboxFactory = XH.UE ("ManagerMailbox");
                                    xmlResponse.UQ = this._managerMailboxFactory.WE (r.ReadSubtree ());
                                    TE (r, "ManagerMailbox");
                                    break;
                                case 41:
                                    XmlReader reportsReader = r.ReadSubtree ();
                                    List<BDY> directReports = new List<BDY> ();
                                    while (JE (reportsReader)) {
                                        if (r.NodeType == XmlNodeType.Element) {
                                            string entryName;
                                            if ((entryName = reportsReader.LocalName) != null) {
                                                // Direct reports are Mailbox children, not Entry
                                                // children.
                                                if (entryName == "Mailbox") {
                                                    this._mailboxFactory = JZ.UE ("Mailbox");
                                                    directReports.Add (this._mailboxFactory.WE (reportsReader.ReadSubtree ()));
                                                    TE (r, "Mailbox");
                                                }
                                            }
                                        }
                                        AE (reportsReader);
                                    }
                                    xmlResponse.GQ = directReports.ToArray ();
                                    break;
                            }
                        } else {
                            // Unmapped names are passed on with the same reader and target, so the
                            // fallback writes its fields into this same contact object.
                            _contactsPropFactory.WE (r, xmlResponse);
                        }
                    }
                }
                // YE is checked after each element is handled, and AE runs only when YE is set,
                // before RE decides whether to continue.
                if (YE) {
                    AE (r);
                }
                more = RE (r);
            } while (more);
        }
    }
}
