using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one entry of a contact's PhysicalAddresses list.
    /// </summary>
    internal class YDW : TPC<QOY>
    {
        public YDW(string name, string ns) : base(name, ns)
        {
        }

        public static YDW YE(string name, string ns)
        {
            var writer = VE.T<YDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new YDW(name, ns);
                VE.J(writer);
            }
            return writer;
        }

        public override void WE(XmlWriter writer, QOY entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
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
