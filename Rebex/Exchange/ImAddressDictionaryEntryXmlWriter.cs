using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one ImAddresses entry with the same layout as a phone entry: a Key, then the value.
    /// </summary>
    internal class ImAddressDictionaryEntryXmlWriter : XmlObjectWriter<ImAddressDictionaryEntry>
    {
        public ImAddressDictionaryEntryXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        public static ImAddressDictionaryEntryXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<ImAddressDictionaryEntryXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new ImAddressDictionaryEntryXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, ImAddressDictionaryEntry entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Key has to come before the ValueWriter.D call.
            ValueWriter.Write(writer, entry.Key, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.WriteContent(writer, entry.Value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
