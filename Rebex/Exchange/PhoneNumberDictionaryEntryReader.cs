using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class PhoneNumberDictionaryEntryReader : XmlObjectReader<PhoneNumberDictionaryEntry>
    {
        public PhoneNumberDictionaryEntryReader(string virtualTag) : base(virtualTag) {
        }

        public static PhoneNumberDictionaryEntryReader GetReader(string virtualTag) {
            PhoneNumberDictionaryEntryReader ret = XmlReaderCache.Find<PhoneNumberDictionaryEntryReader>(virtualTag);
            if (ret == null) {
                ret = new PhoneNumberDictionaryEntryReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one phone Entry. Key is converted through PhoneNumberKeyTypeTextParser.Parse, and the number itself comes from
        /// the text node.
        /// </summary>
        public override void Read(XmlReader r, PhoneNumberDictionaryEntry xmlResponse) {
            if (IsAtStart(r)) {
                Advance(r);
            }
            bool more;
            do {
                if ((r.NodeType == XmlNodeType.Element || r.NodeType == XmlNodeType.Attribute)) {
                    string localName;
                    if ((localName = r.LocalName) != null) {
                        if (localName == "Key") {
                            string key = r.ReadContentAsString ();
                            xmlResponse.Key = PhoneNumberKeyTypeTextParser.Parse (key);
                        }
                    }
                }
                // The last text node seen becomes the number.
                if (r.NodeType == XmlNodeType.Text) {
                    xmlResponse.Value = r.Value;
                }
                if (NeedsAdvance) {
                    Advance(r);
                }
                more = HasMoreNodes(r);
            } while (more);
        }
    }
}
