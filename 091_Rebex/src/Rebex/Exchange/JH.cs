namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads a response whose Manifests list is decoded into GC, one byte array per Manifest child.
    /// </summary>
    internal class JH : BE<BCY> {

        private CS responseReader;

        public JH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static JH UE(string elementName) {
            JH instance = ZE.R<JH>(elementName);
            if (instance == null) {
                instance = new JH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, BCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    if (reader.LocalName == "Manifests") {
                        // The subtree reader keeps the outer reader inside Manifests while its
                        // children are walked.
                        XmlReader subtree = reader.ReadSubtree();
                        List<byte[]> manifests = new List<byte[]>();
                        while (JE(subtree)) {
                            // Each Manifest text is Base64, so "AQI=" becomes the bytes 1, 2; text
                            // that is not valid Base64 throws a FormatException.
                            if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "Manifest") {
                                subtree.Read();
                                manifests.Add(Convert.FromBase64String(subtree.Value));
                            }
                            AE(subtree);
                        }
                        // An empty Manifests element still sets GC, to a zero length array.
                        item.GC = manifests.ToArray();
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
