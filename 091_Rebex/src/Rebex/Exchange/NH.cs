namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads one conversation: its id into D, the sync state bytes into C and its nodes into O. Any
    /// other element is ignored.
    /// </summary>
    internal class NH : BE<WWY> {

        private JS conversationIdReader;

        private EH conversationNodeReader;

        public NH(string elementName) : base(elementName) {
        }

        public static NH UE(string elementName) {
            NH instance = ZE.R<NH>(elementName);
            if (instance == null) {
                instance = new NH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, WWY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "ConversationId":
                            this.conversationIdReader = JS.UE("ConversationId");
                            item.D = this.conversationIdReader.WE(reader.ReadSubtree());
                            TE(reader, "ConversationId");
                            break;
                        // SyncState is Base64 text decoded into C; an empty element leaves C
                        // unchanged and invalid text throws a FormatException.
                        case "SyncState":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.C = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        case "ConversationNodes":
                            // Each ConversationNode child is read by its own cached reader, in
                            // document order; an empty list yields a zero length array in O.
                            XmlReader subtree = reader.ReadSubtree();
                            List<YWY> nodes = new List<YWY>();
                            while (JE(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "ConversationNode") {
                                    this.conversationNodeReader = EH.UE("ConversationNode");
                                    nodes.Add(this.conversationNodeReader.WE(subtree.ReadSubtree()));
                                    TE(reader, "ConversationNode");
                                }
                                AE(subtree);
                            }
                            item.O = nodes.ToArray();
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
