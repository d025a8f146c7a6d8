namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads one conversation node: InternetMessageId into InternetMessageId, ParentInternetMessageId into ParentInternetMessageId and
    /// its Items into O.
    /// </summary>
    internal class ConversationNodeReader : XmlObjectReader<ConversationNode> {

        private ArrayOfItemsReader itemsReader;

        public ConversationNodeReader(string elementName) : base(elementName) {
        }

        public static ConversationNodeReader GetReader(string elementName) {
            ConversationNodeReader instance = XmlReaderCache.Find<ConversationNodeReader>(elementName);
            if (instance == null) {
                instance = new ConversationNodeReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ConversationNode item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "InternetMessageId":
                            // An empty message id element leaves the field unchanged instead of
                            // setting it to an empty string.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.InternetMessageId = reader.Value;
                            }
                            break;
                        case "ParentInternetMessageId":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.ParentInternetMessageId = reader.Value;
                            }
                            break;
                        case "Items":
                            // Items is parsed by the item list reader, and SkipToEndElement moves past the
                            // element so any siblings that follow are still read.
                            this.itemsReader = ArrayOfItemsReader.GetReader("Items");
                            item.Items = this.itemsReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "Items");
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
