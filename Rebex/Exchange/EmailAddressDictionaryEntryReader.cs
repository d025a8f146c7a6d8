using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class EmailAddressDictionaryEntryReader : XmlObjectReader<EmailAddressDictionaryEntry>
    {
        public EmailAddressDictionaryEntryReader(string virtualTag) : base(virtualTag) {
        }

        public static EmailAddressDictionaryEntryReader GetReader(string virtualTag) {
            EmailAddressDictionaryEntryReader ret = XmlReaderCache.Find<EmailAddressDictionaryEntryReader>(virtualTag);
            if (ret == null) {
                ret = new EmailAddressDictionaryEntryReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one e-mail Entry. Key, Name, RoutingType and MailboxType come from the element's
        /// attributes or children, and the address itself comes from the element text.
        /// </summary>
        public override void Read(XmlReader r, EmailAddressDictionaryEntry xmlResponse) {
            if (IsAtStart(r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        if (localName == "Key") {
                            string key = r.ReadContentAsString ();
                            // The Key text is converted through EmailAddressKeyTypeTextParser.Parse, and no presence flag is
                            // kept for it.
                            xmlResponse.Key = EmailAddressKeyTypeTextParser.Parse (key);
                        } else {
                            if (localName == "Name") {
                                xmlResponse.Name = r.ReadContentAsString ();
                            } else {
                                if (localName == "RoutingType") {
                                    xmlResponse.RoutingType = r.ReadContentAsString ();
                                } else {
                                    if (localName == "MailboxType") {
                                        string mailboxType = r.ReadContentAsString ();
                                        xmlResponse.MailboxType = MailboxTypeTypeTextParser.Parse (mailboxType);
                                        // MailboxTypeSpecified records that MailboxType was present, since the
                                        // converted value in MailboxType cannot show absence by itself.
                                        xmlResponse.MailboxTypeSpecified = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Any text node reached in the loop is taken as the address, and a later text node
                // overwrites an earlier one.
                if (r.NodeType == XmlNodeType.Text) {
                    xmlResponse.Value = r.Value;
                }
                if (NeedsAdvance) {
                    Advance(r);
                }
                more = HasMoreNodes(r);
            } while (more);
        }
    }
}
