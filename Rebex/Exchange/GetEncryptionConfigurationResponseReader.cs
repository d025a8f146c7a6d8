/*
 * Fills a GetEncryptionConfigurationResponse from an XML element by walking its child nodes in one
 * loop. It copies the text of four known children into matching string properties and hands every
 * other element or attribute to a shared ResponseMessageReader. GetReader caches readers per
 * element name through XmlReaderCache, so callers asking for the same name get one shared
 * instance.
 */
namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads branding texts: ImageBase64 into ImageBase64, EmailText into EmailText, PortalText into PortalText and
    /// DisclaimerText into SC.
    /// </summary>
    internal class GetEncryptionConfigurationResponseReader : XmlObjectReader<GetEncryptionConfigurationResponse> {

        /// <summary>
        /// Created once in the constructor and reused for every child whose name is not matched
        /// below.
        /// </summary>
        private ResponseMessageReader responseReader;

        public GetEncryptionConfigurationResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        /// <summary>
        /// Checks the cache first and creates and registers a reader only on a miss, so repeated
        /// calls for one name share the same responseReader.
        /// </summary>
        public static GetEncryptionConfigurationResponseReader GetReader(string elementName) {
            GetEncryptionConfigurationResponseReader instance = XmlReaderCache.Find<GetEncryptionConfigurationResponseReader>(elementName);
            if (instance == null) {
                instance = new GetEncryptionConfigurationResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, GetEncryptionConfigurationResponse item) {
            // When positioned on the wrapping element itself, step past it so the loop starts at
            // its first child.
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "ImageBase64":
                            // For each of these four cases, an empty element leaves the property
                            // unchanged; otherwise reader.Read moves onto the first child node and
                            // its Value is stored as is.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.ImageBase64 = reader.Value;
                            }
                            break;
                        case "EmailText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.EmailText = reader.Value;
                            }
                            break;
                        case "PortalText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.PortalText = reader.Value;
                            }
                            break;
                        case "DisclaimerText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.DisclaimerText = reader.Value;
                            }
                            break;
                        // Unrecognised names fall through here so the common response fields are
                        // still parsed.
                        default:
                            this.responseReader.Read(reader, item);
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
