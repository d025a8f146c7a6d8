using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class PhysicalAddressDictionaryEntryReader : XmlObjectReader<PhysicalAddressDictionaryEntry>
    {
        public PhysicalAddressDictionaryEntryReader(string virtualTag) : base(virtualTag) {
        }

        public static PhysicalAddressDictionaryEntryReader GetReader(string virtualTag) {
            PhysicalAddressDictionaryEntryReader ret = XmlReaderCache.Find<PhysicalAddressDictionaryEntryReader>(virtualTag);
            if (ret == null) {
                ret = new PhysicalAddressDictionaryEntryReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one physical address Entry. Each named child fills one string field, and Key is
        /// converted through PhysicalAddressKeyTypeTextParser.Parse.
        /// </summary>
        public override void Read(XmlReader r, PhysicalAddressDictionaryEntry xmlResponse) {
            if (IsAtStart(r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        if (localName == "Street") {
                            // An empty element leaves its field unchanged instead of setting an
                            // empty string.
                            if (!r.IsEmptyElement) {
                                r.Read ();
                                string value = r.Value;
                                xmlResponse.Street = value;
                            }
                        } else {
                            if (localName == "City") {
                                if (!r.IsEmptyElement) {
                                    r.Read ();
                                    string value = r.Value;
                                    xmlResponse.City = value;
                                }
                            } else {
                                if (localName == "State") {
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.State = value;
                                    }
                                } else {
                                    if (localName == "CountryOrRegion") {
                                        if (!r.IsEmptyElement) {
                                            r.Read ();
                                            string value = r.Value;
                                            xmlResponse.CountryOrRegion = value;
                                        }
                                    } else {
                                        if (localName == "PostalCode") {
                                            if (!r.IsEmptyElement) {
                                                r.Read ();
                                                string value = r.Value;
                                                xmlResponse.PostalCode = value;
                                            }
                                        } else {
                                            if (localName == "Key") {
                                                // ReadContentAsString is used for Key, which also
                                                // serves when Key arrives as an attribute.
                                                string key = r.ReadContentAsString ();
                                                xmlResponse.Key = PhysicalAddressKeyTypeTextParser.Parse (key);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (NeedsAdvance) {
                    Advance(r);
                }
                more = HasMoreNodes(r);
            } while (more);
        }
    }
}
