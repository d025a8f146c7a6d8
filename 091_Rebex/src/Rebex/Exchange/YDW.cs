using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one entry of a contact's PhysicalAddresses list.
    /// </summary>
    internal class YDW : XmlObjectWriter<QOY>
    {
        public YDW(string name, string ns) : base(name, ns)
        {
        }

        public static YDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<YDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new YDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        public override void Write(XmlWriter writer, QOY entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Only Key uses XmlValueKind.Attribute. The address parts below it use XmlValueKind.Element and must stay in the order
            // Street, City, State, CountryOrRegion, PostalCode.
            ValueWriter.Write(writer, entry.J, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.D, "Street", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.C, "City", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.O, "State", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.A, "CountryOrRegion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, entry.T, "PostalCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
