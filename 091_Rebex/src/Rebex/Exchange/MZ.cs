namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element whose children all go to the shared response reader, which fills
    /// the fields the item shares as an HXW.
    /// </summary>
    internal class MZ : BE<NCY> {

        private CS responseReader;

        public MZ(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        /// <summary>
        /// Returns the reader cached for this element name, creating and registering one on first
        /// use so later calls share it.
        /// </summary>
        public static MZ UE(string elementName) {
            MZ instance = ZE.R<MZ>(elementName);
            if (instance == null) {
                instance = new MZ(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Children are visited one at a time; OE and AE position the reader before the loop, and
        /// YE decides whether to advance again after each child.
        /// </summary>
        public override void WE(XmlReader reader, NCY item) {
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
