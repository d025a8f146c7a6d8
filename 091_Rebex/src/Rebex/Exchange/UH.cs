namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads extension settings: a ClientExtensions list into VC and RawMasterTableXml into ZC,
    /// with all other children going to the shared response reader.
    /// </summary>
    internal class UH : BE<MCY> {

        private CS responseReader;

        private GH clientExtensionReader;

        public UH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static UH UE(string elementName) {
            UH instance = ZE.R<UH>(elementName);
            if (instance == null) {
                instance = new UH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, MCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "ClientExtensions":
                            // The list is read through a subtree reader, and each ClientExtension
                            // child is parsed by its own cached reader into one DWY.
                            XmlReader subtree = reader.ReadSubtree();
                            List<DWY> extensions = new List<DWY>();
                            while (JE(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "ClientExtension") {
                                    this.clientExtensionReader = GH.UE("ClientExtension");
                                    extensions.Add(this.clientExtensionReader.WE(subtree.ReadSubtree()));
                                    TE(reader, "ClientExtension");
                                }
                                AE(subtree);
                            }
                            // VC is always replaced, so an empty ClientExtensions element yields a
                            // zero length array.
                            item.VC = extensions.ToArray();
                            break;
                        case "RawMasterTableXml":
                            // An empty RawMasterTableXml element leaves ZC unchanged; otherwise
                            // the text of its first child node is stored as is.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.ZC = reader.Value;
                            }
                            break;
                        default:
                            this.responseReader.WE(reader, (HXW)item);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            } while (RE(reader));
        }
    }
}
