using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class FI : BE<UOY>
    {
        public FI(string virtualTag) : base(virtualTag) {
        }

        public static FI UE(string virtualTag) {
            FI ret = ZE.R<FI>(virtualTag);
            if (ret == null) {
                ret = new FI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one chat address Entry. Key is converted through SSC.D, and the address itself
        /// comes from the text node.
        /// </summary>
        public override void WE(XmlReader r, UOY xmlResponse) {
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
                            xmlResponse.D = SSC.D (key);
                        }
                    }
                }
                // The last text node seen becomes the address.
                if (r.NodeType == XmlNodeType.Text) {
                    xmlResponse.C = r.Value;
                }
                if (YE) {
                    AE(r);
                }
                more = RE(r);
            } while (more);
        }
    }
}
