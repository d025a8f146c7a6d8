using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class PI : BE<ROY>
    {
        public PI(string virtualTag) : base(virtualTag) {
        }

        public static PI UE(string virtualTag) {
            PI ret = ZE.R<PI>(virtualTag);
            if (ret == null) {
                ret = new PI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one e-mail Entry. Key, Name, RoutingType and MailboxType come from the element's
        /// attributes or children, and the address itself comes from the element text.
        /// </summary>
        public override void WE(XmlReader r, ROY xmlResponse) {
            if (OE(r)) {
                AE(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        if (localName == "Key") {
                            string key = r.ReadContentAsString ();
                            // The Key text is converted through GSC.D, and no presence flag is
                            // kept for it.
                            xmlResponse.D = GSC.D (key);
                        } else {
                            if (localName == "Name") {
                                xmlResponse.C = r.ReadContentAsString ();
                            } else {
                                if (localName == "RoutingType") {
                                    xmlResponse.O = r.ReadContentAsString ();
                                } else {
                                    if (localName == "MailboxType") {
                                        string mailboxType = r.ReadContentAsString ();
                                        xmlResponse.A = ZEC.D (mailboxType);
                                        // T records that MailboxType was present, since the
                                        // converted value in A cannot show absence by itself.
                                        xmlResponse.T = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Any text node reached in the loop is taken as the address, and a later text node
                // overwrites an earlier one.
                if (r.NodeType == XmlNodeType.Text) {
                    xmlResponse.J = r.Value;
                }
                if (YE) {
                    AE(r);
                }
                more = RE(r);
            } while (more);
        }
    }
}
