using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one entry of a contact's EmailAddresses list.
    /// </summary>
    internal class WDW : XmlObjectWriter<ROY>
    {
        public WDW(string name, string ns) : base(name, ns)
        {
        }

        public static WDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<WDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new WDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Key, Name, RoutingType and MailboxType are passed XmlValueKind.Attribute, not the XmlValueKind.Element used for the
        /// element fields elsewhere. Keep them ahead of the ValueWriter.D call.
        /// </summary>
        public override void Write(XmlWriter writer, ROY entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, entry.D, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.O, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // MailboxType is written only when T is set, so an unset value is not sent.
            if (entry.T)
            {
                ValueWriter.Write(writer, entry.A, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // The entry's own value is written last, through ValueWriter.D, after all the XmlValueKind.Attribute
            // fields.
            ValueWriter.WriteContent(writer, entry.J);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
