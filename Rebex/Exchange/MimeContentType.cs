/*
 * MIME content as a string Value plus its CharacterSet name.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MimeContentType {
        public string CharacterSet;
        public string Value;
        public MimeContentType() {
        }
    }
}
