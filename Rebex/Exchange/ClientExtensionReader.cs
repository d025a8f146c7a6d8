namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads one client extension. Elements it does not list are ignored, since there is no
    /// response reader to fall back to.
    /// </summary>
    internal class ClientExtensionReader : XmlObjectReader<ClientExtension> {

        public ClientExtensionReader(string elementName) : base(elementName) {
        }

        public static ClientExtensionReader GetReader(string elementName) {
            ClientExtensionReader instance = XmlReaderCache.Find<ClientExtensionReader>(elementName);
            if (instance == null) {
                instance = new ClientExtensionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ClientExtension item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "SpecificUsers":
                            // Each String child of SpecificUsers becomes one entry in SpecificUsers; an empty
                            // list still sets SpecificUsers to a zero length array.
                            XmlReader subtree = reader.ReadSubtree();
                            List<string> users = new List<string>();
                            while (HasSubtreeNodes(subtree)) {
                                if (reader.NodeType == XmlNodeType.Element && subtree.LocalName == "String") {
                                    subtree.Read();
                                    users.Add(subtree.Value);
                                }
                                Advance(subtree);
                            }
                            item.SpecificUsers = users.ToArray();
                            break;
                        case "Manifest":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                // The manifest text is Base64 and is decoded into Manifest; text that is
                                // not valid Base64 throws a FormatException.
                                item.Manifest = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        case "IsAvailable":
                            // Each boolean is paired with a flag set to true, so a false value
                            // read from the response can be told apart from an absent element.
                            item.IsAvailable = reader.ReadContentAsBoolean();
                            item.IsAvailableSpecified = true;
                            break;
                        case "IsMandatory":
                            item.IsMandatory = reader.ReadContentAsBoolean();
                            item.IsMandatorySpecified = true;
                            break;
                        case "IsEnabledByDefault":
                            item.IsEnabledByDefault = reader.ReadContentAsBoolean();
                            item.IsEnabledByDefaultSpecified = true;
                            break;
                        case "ProvidedTo":
                            // The enum values are mapped from their text by their own converters,
                            // and each again sets a matching presence flag.
                            item.ProvidedTo = ClientExtensionProvidedToTypeParser.Parse(reader.ReadContentAsString());
                            item.ProvidedToSpecified = true;
                            break;
                        case "Type":
                            item.Type = ClientExtensionTypeTypeParser.Parse(reader.ReadContentAsString());
                            item.TypeSpecified = true;
                            break;
                        case "Scope":
                            item.Scope = ClientExtensionScopeTypeParser.Parse(reader.ReadContentAsString());
                            item.ScopeSpecified = true;
                            break;
                        // These strings are stored as read, and no presence flag is kept for them.
                        case "MarketplaceAssetId":
                            item.MarketplaceAssetId = reader.ReadContentAsString();
                            break;
                        case "MarketplaceContentMarket":
                            item.MarketplaceContentMarket = reader.ReadContentAsString();
                            break;
                        case "AppStatus":
                            item.AppStatus = reader.ReadContentAsString();
                            break;
                        case "Etoken":
                            item.Etoken = reader.ReadContentAsString();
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
