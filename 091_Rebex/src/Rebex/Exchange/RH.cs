namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element with no fields of its own; every child goes to the shared response
    /// reader.
    /// </summary>
    internal class RH : BE<FCY> {

        private CS responseReader;

        public RH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static RH UE(string elementName) {
            RH instance = ZE.R<RH>(elementName);
            if (instance == null) {
                instance = new RH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as an HXW, so FCY must derive from HXW or the cast throws.
        /// </summary>
        public override void WE(XmlReader reader, FCY item) {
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
