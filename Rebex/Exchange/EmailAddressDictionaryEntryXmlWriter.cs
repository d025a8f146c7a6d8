using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one entry of a contact's EmailAddresses list.
    /// </summary>
    internal class EmailAddressDictionaryEntryXmlWriter : XmlObjectWriter<EmailAddressDictionaryEntry>
    {
        public EmailAddressDictionaryEntryXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        public static EmailAddressDictionaryEntryXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<EmailAddressDictionaryEntryXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new EmailAddressDictionaryEntryXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Key, Name, RoutingType and MailboxType are passed XmlValueKind.Attribute, not the XmlValueKind.Element used for the
        /// element fields elsewhere. Keep them ahead of the ValueWriter.D call.
        /// </summary>
        public override void Write(XmlWriter writer, EmailAddressDictionaryEntry entry)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            ValueWriter.Write(writer, entry.Key, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            ValueWriter.Write(writer, entry.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // MailboxType is written only when MailboxTypeSpecified is set, so an unset value is not sent.
            if (entry.MailboxTypeSpecified)
            {
                ValueWriter.Write(writer, entry.MailboxType, "MailboxType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }
            // The entry's own value is written last, through ValueWriter.D, after all the XmlValueKind.Attribute
            // fields.
            ValueWriter.WriteContent(writer, entry.Value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
