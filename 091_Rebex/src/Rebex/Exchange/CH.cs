namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying a Persona element into QC; every other child is handed to the
    /// shared response reader.
    /// </summary>
    internal class CH : BE<SCY> {

        private CS responseReader;

        private YZ personaReader;

        public CH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static CH UE(string elementName) {
            CH instance = ZE.R<CH>(elementName);
            if (instance == null) {
                instance = new CH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, SCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The Persona subtree is read separately, and TE moves the outer reader past
                    // it so the loop resumes at the next sibling.
                    if (reader.LocalName == "Persona") {
                        this.personaReader = YZ.UE("Persona");
                        item.QC = this.personaReader.WE(reader.ReadSubtree());
                        TE(reader, "Persona");
                    } else {
                        this.responseReader.WE(reader, (HXW)item);
                    }
                }
                if (YE) {
                    AE(reader);
                }
            } while (RE(reader));
        }
    }
}
