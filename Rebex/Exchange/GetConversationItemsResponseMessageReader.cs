namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response whose Conversation element goes into Conversation; other children go to the shared
    /// response reader.
    /// </summary>
    internal class GetConversationItemsResponseMessageReader : XmlObjectReader<GetConversationItemsResponseMessage> {

        private ResponseMessageReader responseReader;

        private ConversationReader conversationReader;

        public GetConversationItemsResponseMessageReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static GetConversationItemsResponseMessageReader GetReader(string elementName) {
            GetConversationItemsResponseMessageReader instance = XmlReaderCache.Find<GetConversationItemsResponseMessageReader>(elementName);
            if (instance == null) {
                instance = new GetConversationItemsResponseMessageReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetConversationItemsResponseMessage item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The conversation subtree is parsed by the cached conversation reader, and SkipToEndElement
                    // then moves past the element so the loop continues at the next sibling.
                    if (reader.LocalName == "Conversation") {
                        this.conversationReader = ConversationReader.GetReader("Conversation");
                        item.Conversation = this.conversationReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Conversation");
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
