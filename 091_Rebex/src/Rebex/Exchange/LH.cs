namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response whose Conversation element goes into HC; other children go to the shared
    /// response reader.
    /// </summary>
    internal class LH : BE<CWY> {

        private CS responseReader;

        private NH conversationReader;

        public LH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static LH UE(string elementName) {
            LH instance = ZE.R<LH>(elementName);
            if (instance == null) {
                instance = new LH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, CWY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The conversation subtree is parsed by the cached conversation reader, and TE
                    // then moves past the element so the loop continues at the next sibling.
                    if (reader.LocalName == "Conversation") {
                        this.conversationReader = NH.UE("Conversation");
                        item.HC = this.conversationReader.WE(reader.ReadSubtree());
                        TE(reader, "Conversation");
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
