using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one entry of a contact's PhysicalAddresses list.
    /// </summary>
    internal class PhysicalAddressDictionaryEntryXmlWriter : XmlObjectWriter<PhysicalAddressDictionaryEntry>
    {
        public PhysicalAddressDictionaryEntryXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        public static PhysicalAddressDictionaryEntryXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<PhysicalAddressDictionaryEntryXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new PhysicalAddressDictionaryEntryXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, PhysicalAddressDictionaryEntry entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Only Key uses XmlValueKind.Attribute. The address parts below it use XmlValueKind.Element and must stay in the order
            // Street, City, State, CountryOrRegion, PostalCode.
            ValueWriter.Write(writer, entry.Key, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.Street, "Street", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.City, "City", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.State, "State", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.CountryOrRegion, "CountryOrRegion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.PostalCode, "PostalCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
