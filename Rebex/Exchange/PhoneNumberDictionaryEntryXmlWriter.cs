using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one PhoneNumbers entry: a Key written with XmlValueKind.Attribute, then the number itself written
    /// through ValueWriter.D.
    /// </summary>
    internal class PhoneNumberDictionaryEntryXmlWriter : XmlObjectWriter<PhoneNumberDictionaryEntry>
    {
        public PhoneNumberDictionaryEntryXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        public static PhoneNumberDictionaryEntryXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<PhoneNumberDictionaryEntryXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new PhoneNumberDictionaryEntryXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, PhoneNumberDictionaryEntry entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Key has to come before the ValueWriter.D call, the same as in the other entry
            // writers.
            ValueWriter.Write(writer, entry.Key, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.WriteContent(writer, entry.Value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
