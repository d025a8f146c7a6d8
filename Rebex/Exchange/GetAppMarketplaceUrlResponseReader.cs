namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying AppMarketplaceUrl into AppMarketplaceUrl; other children go to the shared
    /// response reader.
    /// </summary>
    internal class GetAppMarketplaceUrlResponseReader : XmlObjectReader<GetAppMarketplaceUrlResponse> {

        private ResponseMessageReader responseReader;

        public GetAppMarketplaceUrlResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetAppMarketplaceUrlResponseReader GetReader(string elementName) {
            GetAppMarketplaceUrlResponseReader instance = XmlReaderCache.Find<GetAppMarketplaceUrlResponseReader>(elementName);
            if (instance == null) {
                instance = new GetAppMarketplaceUrlResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetAppMarketplaceUrlResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    if (reader.LocalName == "AppMarketplaceUrl") {
                        // An empty element has no text node, so AppMarketplaceUrl keeps its earlier value;
                        // otherwise Read moves onto the text node and its value is taken.
                        if (!reader.IsEmptyElement) {
                            reader.Read();
                            item.AppMarketplaceUrl = reader.Value;
                        }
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
