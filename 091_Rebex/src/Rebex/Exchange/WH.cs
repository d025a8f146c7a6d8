namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element with no fields of its own; every child goes to the shared response
    /// reader.
    /// </summary>
    internal class WH : BE<VCY> {

        private CS responseReader;

        public WH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static WH UE(string elementName) {
            WH instance = ZE.R<WH>(elementName);
            if (instance == null) {
                instance = new WH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as an HXW, so VCY must derive from HXW or the cast throws.
        /// </summary>
        public override void WE(XmlReader reader, VCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    this.responseReader.WE(reader, (HXW)item);
                }
                if (YE) {
                    AE(reader);
                }
            } while (RE(reader));
        }
    }
}
