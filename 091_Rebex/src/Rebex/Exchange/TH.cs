namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying AppMarketplaceUrl into UC; other children go to the shared
    /// response reader.
    /// </summary>
    internal class TH : BE<ICY> {

        private CS responseReader;

        public TH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static TH UE(string elementName) {
            TH instance = ZE.R<TH>(elementName);
            if (instance == null) {
                instance = new TH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, ICY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    if (reader.LocalName == "AppMarketplaceUrl") {
                        // An empty element has no text node, so UC keeps its earlier value;
                        // otherwise Read moves onto the text node and its value is taken.
                        if (!reader.IsEmptyElement) {
                            reader.Read();
                            item.UC = reader.Value;
                        }
                    } else {
                        this.responseReader.WE(reader, (HXW)item);
                    }
                }
                if (YE) {
                    AE(reader);
                }
            } while (RE(reader));
        }
    }
}
