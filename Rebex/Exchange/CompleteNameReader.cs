using System.Xml;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    internal partial class CompleteNameReader : XmlObjectReader<CompleteName>
    {
        /// <summary>
        /// The constructor only records the tag. There is no fallback reader, so unknown names in a
        /// complete name are ignored.
        /// </summary>
        public CompleteNameReader(string virtualTag) : base(virtualTag) {
        }

        /// <summary>
        /// Returns the instance cached in XmlReaderCache for this tag, creating and registering one on first
        /// request.
        /// </summary>
        public static CompleteNameReader GetReader(string virtualTag) {
            CompleteNameReader ret = XmlReaderCache.Find<CompleteNameReader>(virtualTag);
            if (ret == null) {
                ret = new CompleteNameReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Fills the parts of a CompleteName element. Each child maps to one string field of
        /// xmlResponse.
        /// </summary>
        public override void Read(XmlReader r, CompleteName xmlResponse) {
            if (IsAtStart (r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        // The table is built lazily into the static StringSwitchTables.CompleteNameElements and shared by every
                        // call. Ten names fill indexes 0 to 9, matching the case labels below.
                        if (StringSwitchTables.CompleteNameElements == null) {
                            Dictionary<string, int> indexes = new Dictionary<string, int> (10);
                            indexes.Add ("Title", 0);
                            indexes.Add ("FirstName", 1);
                            indexes.Add ("MiddleName", 2);
                            indexes.Add ("LastName", 3);
                            indexes.Add ("Suffix", 4);
                            indexes.Add ("Initials", 5);
                            indexes.Add ("FullName", 6);
                            indexes.Add ("Nickname", 7);
                            indexes.Add ("YomiFirstName", 8);
                            indexes.Add ("YomiLastName", 9);
                            StringSwitchTables.CompleteNameElements = indexes;
                        }
                        int index;
                        // Unknown names fall through with no action, because this reader has no
                        // fallback.
                        if (StringSwitchTables.CompleteNameElements.TryGetValue (localName, out index)) {
                            switch (index) {
                                case 0:
                                    // An empty element leaves its field unchanged.
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Title = value;
                                    }
                                    break;
                                case 1:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.FirstName = value;
                                    }
                                    break;
                                case 2:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.MiddleName = value;
                                    }
                                    break;
                                case 3:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.LastName = value;
                                    }
                                    break;
                                case 4:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Suffix = value;
                                    }
                                    break;
                                case 5:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Initials = value;
                                    }
                                    break;
                                case 6:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.FullName = value;
                                    }
                                    break;
                                case 7:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.Nickname = value;
                                    }
                                    break;
                                case 8:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.YomiFirstName = value;
                                    }
                                    break;
                                case 9:
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.YomiLastName = value;
                                    }
                                    break;
                            }
                        }
                    }
                }
                if (NeedsAdvance) {
                    Advance (r);
                }
                more = HasMoreNodes (r);
            } while (more);
        }
    }
}
