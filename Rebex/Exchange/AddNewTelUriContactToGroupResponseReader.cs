namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying a Persona element into Persona; every other child is handed to the
    /// shared response reader.
    /// </summary>
    internal class AddNewTelUriContactToGroupResponseReader : XmlObjectReader<AddNewTelUriContactToGroupResponse> {

        private ResponseMessageReader responseReader;

        private PersonaReader personaReader;

        public AddNewTelUriContactToGroupResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static AddNewTelUriContactToGroupResponseReader GetReader(string elementName) {
            AddNewTelUriContactToGroupResponseReader instance = XmlReaderCache.Find<AddNewTelUriContactToGroupResponseReader>(elementName);
            if (instance == null) {
                instance = new AddNewTelUriContactToGroupResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, AddNewTelUriContactToGroupResponse item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The Persona subtree is read by its own reader, and SkipToEndElement then moves the outer
                    // reader past that element so the loop resumes after it.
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
