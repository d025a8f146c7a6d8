namespace Rebex.Exchange {
    using System;
    using System.Xml;

    /// <summary>
    /// Reads branding texts: ImageBase64 into LC, EmailText into NC, PortalText into EC and
    /// DisclaimerText into SC.
    /// </summary>
    internal class QH : BE<XCY> {

        private CS responseReader;

        public QH(string elementName) : base(elementName) {
            this.responseReader = CS.UE(null);
        }

        public static QH UE(string elementName) {
            QH instance = ZE.R<QH>(elementName);
            if (instance == null) {
                instance = new QH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Each text field is set only when its element has content; an empty element leaves the
        /// field untouched rather than clearing it.
        /// </summary>
        public override void WE(XmlReader reader, XCY item) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        // The image is kept as its Base64 text here and is not decoded.
                        case "ImageBase64":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.LC = reader.Value;
                            }
                            break;
                        case "EmailText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.NC = reader.Value;
                            }
                            break;
                        case "PortalText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.EC = reader.Value;
                            }
                            break;
                        case "DisclaimerText":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                item.SC = reader.Value;
                            }
                            break;
                        // Any other element, including the response status fields, goes to the
                        // shared response reader.
                        default:
                            this.responseReader.WE(reader, (HXW)item);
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
