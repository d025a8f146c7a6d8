namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads one client extension. Elements it does not list are ignored, since there is no
    /// response reader to fall back to.
    /// </summary>
    internal class GH : BE<DWY> {

        public GH(string elementName) : base(elementName) {
        }

        public static GH UE(string elementName) {
            GH instance = ZE.R<GH>(elementName);
            if (instance == null) {
                instance = new GH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, DWY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "SpecificUsers":
                            // Each String child of SpecificUsers becomes one entry in D; an empty
                            // list still sets D to a zero length array.
                            XmlReader subtree = reader.ReadSubtree();
                            List<string> users = new List<string>();
                            while (JE(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "String") {
                                    subtree.Read();
                                    users.Add(subtree.Value);
                                }
                                AE(subtree);
                            }
                            item.D = users.ToArray();
                            break;
                        case "Manifest":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                // The manifest text is Base64 and is decoded into C; text that is
                                // not valid Base64 throws a FormatException.
                                item.C = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        case "IsAvailable":
                            // Each boolean is paired with a flag set to true, so a false value
                            // read from the response can be told apart from an absent element.
                            item.O = reader.ReadContentAsBoolean();
                            item.A = true;
                            break;
                        case "IsMandatory":
                            item.T = reader.ReadContentAsBoolean();
                            item.J = true;
                            break;
                        case "IsEnabledByDefault":
                            item.R = reader.ReadContentAsBoolean();
                            item.Q = true;
                            break;
                        case "ProvidedTo":
                            // The enum values are mapped from their text by their own converters,
                            // and each again sets a matching presence flag.
                            item.U = ClientExtensionProvidedToTypeParser.Parse(reader.ReadContentAsString());
                            item.L = true;
                            break;
                        case "Type":
                            item.N = ClientExtensionTypeTypeParser.Parse(reader.ReadContentAsString());
                            item.V = true;
                            break;
                        case "Scope":
                            item.Z = ClientExtensionScopeTypeParser.Parse(reader.ReadContentAsString());
                            item.I = true;
                            break;
                        // These strings are stored as read, and no presence flag is kept for them.
                        case "MarketplaceAssetId":
                            item.B = reader.ReadContentAsString();
                            break;
                        case "MarketplaceContentMarket":
                            item.M = reader.ReadContentAsString();
                            break;
                        case "AppStatus":
                            item.DC = reader.ReadContentAsString();
                            break;
                        case "Etoken":
                            item.WC = reader.ReadContentAsString();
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
