namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads extension settings: a ClientExtensions list into ClientExtensions and RawMasterTableXml into RawMasterTableXml,
    /// with all other children going to the shared response reader.
    /// </summary>
    internal class GetClientExtensionResponseReader : XmlObjectReader<GetClientExtensionResponse> {

        private ResponseMessageReader responseReader;

        private ClientExtensionReader clientExtensionReader;

        public GetClientExtensionResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetClientExtensionResponseReader GetReader(string elementName) {
            GetClientExtensionResponseReader instance = XmlReaderCache.Find<GetClientExtensionResponseReader>(elementName);
            if (instance == null) {
                instance = new GetClientExtensionResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetClientExtensionResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "ClientExtensions":
                            // The list is read through a subtree reader, and each ClientExtension
                            // child is parsed by its own cached reader into one ClientExtension.
                            XmlReader subtree = reader.ReadSubtree();
                            List<ClientExtension> extensions = new List<ClientExtension>();
                            while (HasSubtreeNodes(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "ClientExtension") {
                                    this.clientExtensionReader = ClientExtensionReader.GetReader("ClientExtension");
                                    extensions.Add(this.clientExtensionReader.Read(subtree.ReadSubtree()));
                                    SkipToEndElement(reader, "ClientExtension");
                                }
                                Advance(subtree);
                            }
                            // ClientExtensions is always replaced, so an empty ClientExtensions element yields a
                            // zero length array.
                            item.ClientExtensions = extensions.ToArray();
                            break;
                        case "RawMasterTableXml":
                            // An empty RawMasterTableXml element leaves RawMasterTableXml unchanged; otherwise
                            // the text of its first child node is stored as is.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.RawMasterTableXml = reader.Value;
                            }
                            break;
                        default:
                            this.responseReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
        }
    }
}
