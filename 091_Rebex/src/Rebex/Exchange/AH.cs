namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a move or copy style response whose MovedItemId goes into KC; other children go to the
    /// shared response reader.
    /// </summary>
    internal class AH : BE<PCY> {

        private CS responseReader;

        private JS itemIdReader;

        public AH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static AH UE(string elementName) {
            AH instance = ZE.R<AH>(elementName);
            if (instance == null) {
                instance = new AH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, PCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The id subtree is read by the id reader, and TE then moves the outer reader
                    // past MovedItemId so later siblings are still seen.
                    if (reader.LocalName == "MovedItemId") {
                        this.itemIdReader = JS.UE("MovedItemId");
                        item.KC = this.itemIdReader.WE(reader.ReadSubtree());
                        TE(reader, "MovedItemId");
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
