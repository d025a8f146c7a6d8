namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads a response whose Manifests list is decoded into Manifests, one byte array per Manifest child.
    /// </summary>
    internal class GetAppManifestsResponseReader : XmlObjectReader<GetAppManifestsResponse> {

        private ResponseMessageReader responseReader;

        public GetAppManifestsResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetAppManifestsResponseReader GetReader(string elementName) {
            GetAppManifestsResponseReader instance = XmlReaderCache.Find<GetAppManifestsResponseReader>(elementName);
            if (instance == null) {
                instance = new GetAppManifestsResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetAppManifestsResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    if (reader.LocalName == "Manifests") {
                        // The subtree reader keeps the outer reader inside Manifests while its
                        // children are walked.
                        XmlReader subtree = reader.ReadSubtree();
                        List<byte[]> manifests = new List<byte[]>();
                        while (HasSubtreeNodes(subtree)) {
                            // Each Manifest text is Base64, so "AQI=" becomes the bytes 1, 2; text
                            // that is not valid Base64 throws a FormatException.
                            if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "Manifest") {
                                subtree.Read();
                                manifests.Add(Convert.FromBase64String(subtree.Value));
                            }
                            Advance(subtree);
                        }
                        // An empty Manifests element still sets Manifests, to a zero length array.
                        item.Manifests = manifests.ToArray();
                    } else {
                        this.responseReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
        }
    }
}
