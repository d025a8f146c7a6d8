/*
 * Header with a Version string and an array of arbitrary XML attributes kept untyped.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RequestServerVersionHeader : Rebex.Exchange.SoapHeaderBase {
        public System.Xml.XmlAttribute[] AnyAttributes;
        public string Version;
        public RequestServerVersionHeader() {
        }
    }
}
