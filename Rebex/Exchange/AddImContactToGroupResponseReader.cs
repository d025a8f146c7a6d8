namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element whose children all go to the shared response reader, which fills
    /// the fields the item shares as a ResponseMessage.
    /// </summary>
    internal class AddImContactToGroupResponseReader : XmlObjectReader<AddImContactToGroupResponse> {

        private ResponseMessageReader responseReader;

        public AddImContactToGroupResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        /// <summary>
        /// Returns the reader cached for this element name, creating and registering one on first
        /// use so later calls share it.
        /// </summary>
        public static AddImContactToGroupResponseReader GetReader(string elementName) {
            AddImContactToGroupResponseReader instance = XmlReaderCache.Find<AddImContactToGroupResponseReader>(elementName);
            if (instance == null) {
                instance = new AddImContactToGroupResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Children are visited one at a time; IsAtStart and Advance position the reader before the loop, and
        /// NeedsAdvance decides whether to advance again after each child.
        /// </summary>
        public override void Read(XmlReader reader, AddImContactToGroupResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    this.responseReader.Read(reader, item);
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
        }
    }
}
