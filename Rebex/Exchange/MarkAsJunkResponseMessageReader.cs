namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a move or copy style response whose MovedItemId goes into MovedItemId; other children go to the
    /// shared response reader.
    /// </summary>
    internal class MarkAsJunkResponseMessageReader : XmlObjectReader<MarkAsJunkResponseMessage> {

        private ResponseMessageReader responseReader;

        private ItemIdReader itemIdReader;

        public MarkAsJunkResponseMessageReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static MarkAsJunkResponseMessageReader GetReader(string elementName) {
            MarkAsJunkResponseMessageReader instance = XmlReaderCache.Find<MarkAsJunkResponseMessageReader>(elementName);
            if (instance == null) {
                instance = new MarkAsJunkResponseMessageReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, MarkAsJunkResponseMessage item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The id subtree is read by the id reader, and SkipToEndElement then moves the outer reader
                    // past MovedItemId so later siblings are still seen.
                    if (reader.LocalName == "MovedItemId") {
                        this.itemIdReader = ItemIdReader.GetReader("MovedItemId");
                        item.MovedItemId = this.itemIdReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MovedItemId");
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
