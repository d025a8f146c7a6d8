using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class II : BE<QOY>
    {
        public II(string virtualTag) : base(virtualTag) {
        }

        public static II UE(string virtualTag) {
            II ret = ZE.R<II>(virtualTag);
            if (ret == null) {
                ret = new II(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one physical address Entry. Each named child fills one string field, and Key is
        /// converted through LSC.D.
        /// </summary>
        public override void WE(XmlReader r, QOY xmlResponse) {
            if (OE(r)) {
                AE(r);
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
                                xmlResponse.D = value;
                            }
                        } else {
                            if (localName == "City") {
                                if (!r.IsEmptyElement) {
                                    r.Read ();
                                    string value = r.Value;
                                    xmlResponse.C = value;
                                }
                            } else {
                                if (localName == "State") {
                                    if (!r.IsEmptyElement) {
                                        r.Read ();
                                        string value = r.Value;
                                        xmlResponse.O = value;
                                    }
                                } else {
                                    if (localName == "CountryOrRegion") {
                                        if (!r.IsEmptyElement) {
                                            r.Read ();
                                            string value = r.Value;
                                            xmlResponse.A = value;
                                        }
                                    } else {
                                        if (localName == "PostalCode") {
                                            if (!r.IsEmptyElement) {
                                                r.Read ();
                                                string value = r.Value;
                                                xmlResponse.T = value;
                                            }
                                        } else {
                                            if (localName == "Key") {
                                                // ReadContentAsString is used for Key, which also
                                                // serves when Key arrives as an attribute.
                                                string key = r.ReadContentAsString ();
                                                xmlResponse.J = LSC.D (key);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (YE) {
                    AE(r);
                }
                more = RE(r);
            } while (more);
        }
    }
}
