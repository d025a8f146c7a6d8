using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class BI : BE<KOY>
    {
        public BI(string virtualTag) : base(virtualTag) {
        }

        public static BI UE(string virtualTag) {
            BI ret = ZE.R<BI>(virtualTag);
            if (ret == null) {
                ret = new BI(virtualTag);
                ZE.Q(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one phone Entry. Key is converted through NSC.D, and the number itself comes from
        /// the text node.
        /// </summary>
        public override void WE(XmlReader r, KOY xmlResponse) {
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
                            xmlResponse.D = NSC.D (key);
                        }
                    }
                }
                // The last text node seen becomes the number.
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
