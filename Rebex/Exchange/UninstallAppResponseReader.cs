namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads a response element with no fields of its own; every child goes to the shared response
    /// reader.
    /// </summary>
    internal class UninstallAppResponseReader : XmlObjectReader<UninstallAppResponse> {

        private ResponseMessageReader responseReader;

        public UninstallAppResponseReader(string elementName) : base(elementName) {
            this.responseReader = ResponseMessageReader.GetReader(null);
        }

        public static UninstallAppResponseReader GetReader(string elementName) {
            UninstallAppResponseReader instance = XmlReaderCache.Find<UninstallAppResponseReader>(elementName);
            if (instance == null) {
                instance = new UninstallAppResponseReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each child is passed on as a ResponseMessage, so UninstallAppResponse must derive from ResponseMessage or the cast throws.
        /// </summary>
        public override void Read(XmlReader reader, UninstallAppResponse item) {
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
