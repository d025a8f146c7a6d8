namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element with no fields of its own; every child goes to the shared response
    /// reader.
    /// </summary>
    internal class DisableAppResponseReader : XmlObjectReader<DisableAppResponse> {

        private ResponseMessageReader responseReader;

        public DisableAppResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static DisableAppResponseReader GetReader(string elementName) {
            DisableAppResponseReader instance = XmlReaderCache.Find<DisableAppResponseReader>(elementName);
            if (instance == null) {
                instance = new DisableAppResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as a ResponseMessage, so DisableAppResponse must derive from ResponseMessage or the cast throws.
        /// </summary>
        public override void Read(XmlReader reader, DisableAppResponse item) {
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
