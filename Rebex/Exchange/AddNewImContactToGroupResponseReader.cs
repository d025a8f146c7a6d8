namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying a Persona element into Persona; every other child is handed to the
    /// shared response reader.
    /// </summary>
    internal class AddNewImContactToGroupResponseReader : XmlObjectReader<AddNewImContactToGroupResponse> {

        private ResponseMessageReader responseReader;

        private PersonaReader personaReader;

        public AddNewImContactToGroupResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static AddNewImContactToGroupResponseReader GetReader(string elementName) {
            AddNewImContactToGroupResponseReader instance = XmlReaderCache.Find<AddNewImContactToGroupResponseReader>(elementName);
            if (instance == null) {
                instance = new AddNewImContactToGroupResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, AddNewImContactToGroupResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The Persona subtree is read separately, and SkipToEndElement moves the outer reader past
                    // it so the loop resumes at the next sibling.
                    if (reader.LocalName == "Persona") {
                        this.personaReader = PersonaReader.GetReader("Persona");
                        item.Persona = this.personaReader.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Persona");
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
