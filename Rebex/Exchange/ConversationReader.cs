namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads one conversation: its id into ConversationId, the sync state bytes into SyncState and its nodes into O. Any
    /// other element is ignored.
    /// </summary>
    internal class ConversationReader : XmlObjectReader<Conversation> {

        private ItemIdReader conversationIdReader;

        private ConversationNodeReader conversationNodeReader;

        public ConversationReader(string elementName) : base(elementName) {
        }

        public static ConversationReader GetReader(string elementName) {
            ConversationReader instance = XmlReaderCache.Find<ConversationReader>(elementName);
            if (instance == null) {
                instance = new ConversationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, Conversation item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "ConversationId":
                            this.conversationIdReader = ItemIdReader.GetReader("ConversationId");
                            item.ConversationId = this.conversationIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "ConversationId");
                            break;
                        // SyncState is Base64 text decoded into SyncState; an empty element leaves SyncState
                        // unchanged and invalid text throws a FormatException.
                        case "SyncState":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.SyncState = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        case "ConversationNodes":
                            // Each ConversationNode child is read by its own cached reader, in
                            // document order; an empty list yields a zero length array in O.
                            XmlReader subtree = reader.ReadSubtree();
                            List<ConversationNode> nodes = new List<ConversationNode>();
                            while (HasSubtreeNodes(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "ConversationNode") {
                                    this.conversationNodeReader = ConversationNodeReader.GetReader("ConversationNode");
                                    nodes.Add(this.conversationNodeReader.Read(subtree.ReadSubtree()));
                                    SkipToEndElement(reader, "ConversationNode");
                                }
                                Advance(subtree);
                            }
                            item.ConversationNodes = nodes.ToArray();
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
