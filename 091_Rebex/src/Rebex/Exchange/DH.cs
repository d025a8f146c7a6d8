namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response carrying a Persona element into QC; every other child is handed to the
    /// shared response reader.
    /// </summary>
    internal class DH : BE<ECY> {

        private CS responseReader;

        private YZ personaReader;

        public DH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static DH UE(string elementName) {
            DH instance = ZE.R<DH>(elementName);
            if (instance == null) {
                instance = new DH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, ECY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // The Persona subtree is read by its own reader, and TE then moves the outer
                    // reader past that element so the loop resumes after it.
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
