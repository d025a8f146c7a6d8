/*
 * Reads an FCY element by passing every child element or attribute to the shared
 * ResponseMessageReader, so only the common response fields get filled. GetReader caches one
 * instance per element name through XmlReaderCache.
 */
namespace Rebex.Exchange {
    using System;
    using System.Xml;

    internal class RH : XmlObjectReader<FCY> {

        private ResponseMessageReader responseReader;

        public RH(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static RH GetReader(string elementName) {
            RH instance = XmlReaderCache.Find<RH>(elementName);
            if (instance == null) {
                instance = new RH(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as a ResponseMessage, so FCY must derive from ResponseMessage or the cast throws.
        /// </summary>
        public override void Read(XmlReader reader, FCY item) {
            // Skips the wrapping element so the loop begins at its first child.
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    // No names are matched here; each element or attribute node goes to
                    // responseReader unchanged.
                    this.responseReader.Read(reader, item);
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
        }
    }
}
