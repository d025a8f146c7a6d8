namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads one conversation node: InternetMessageId into D, ParentInternetMessageId into C and
    /// its Items into O.
    /// </summary>
    internal class EH : BE<YWY> {

        private SH itemsReader;

        public EH(string elementName) : base(elementName) {
        }

        public static EH UE(string elementName) {
            EH instance = ZE.R<EH>(elementName);
            if (instance == null) {
                instance = new EH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, YWY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "InternetMessageId":
                            // An empty message id element leaves the field unchanged instead of
                            // setting it to an empty string.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.D = reader.Value;
                            }
                            break;
                        case "ParentInternetMessageId":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.C = reader.Value;
                            }
                            break;
                        case "Items":
                            // Items is parsed by the item list reader, and TE moves past the
                            // element so any siblings that follow are still read.
                            this.itemsReader = SH.UE("Items");
                            item.O = this.itemsReader.WE(reader.ReadSubtree());
                            TE(reader, "Items");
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
