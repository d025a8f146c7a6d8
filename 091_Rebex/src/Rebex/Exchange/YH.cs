namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element with no fields of its own; every child goes to the shared response
    /// reader.
    /// </summary>
    internal class YH : BE<ZCY> {

        private CS responseReader;

        public YH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static YH UE(string elementName) {
            YH instance = ZE.R<YH>(elementName);
            if (instance == null) {
                instance = new YH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as an HXW, so ZCY must derive from HXW or the cast throws.
        /// </summary>
        public override void WE(XmlReader reader, ZCY item) {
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
