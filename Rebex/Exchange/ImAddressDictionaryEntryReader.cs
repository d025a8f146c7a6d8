using System.Xml;
using System;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
    internal partial class ImAddressDictionaryEntryReader : XmlObjectReader<ImAddressDictionaryEntry>
    {
        public ImAddressDictionaryEntryReader(string virtualTag) : base(virtualTag) {
        }

        public static ImAddressDictionaryEntryReader GetReader(string virtualTag) {
            ImAddressDictionaryEntryReader ret = XmlReaderCache.Find<ImAddressDictionaryEntryReader>(virtualTag);
            if (ret == null) {
                ret = new ImAddressDictionaryEntryReader(virtualTag);
                XmlReaderCache.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Reads one chat address Entry. Key is converted through ImAddressKeyTypeTextParser.Parse, and the address itself
        /// comes from the text node.
        /// </summary>
        public override void Read(XmlReader r, ImAddressDictionaryEntry xmlResponse) {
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
                            xmlResponse.Key = ImAddressKeyTypeTextParser.Parse (key);
                        }
                    }
                }
                // The last text node seen becomes the address.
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
