using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the parts of a complete name as optional child elements, in the order the server's
    /// schema expects.
    /// </summary>
    internal class CompleteNameXmlWriter : XmlObjectWriter<CompleteName>
    {
        public CompleteNameXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        public static CompleteNameXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<CompleteNameXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new CompleteNameXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// A field that is null or unset is left to ValueWriter.C. No check for it happens here.
        /// </summary>
        public override void Write(XmlWriter writer, CompleteName completeName)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Keep the order Title, FirstName, MiddleName, LastName, Suffix, Initials, FullName,
            // Nickname, YomiFirstName, YomiLastName. Reordering these breaks the schema sequence.
            ValueWriter.Write(writer, completeName.Title, "Title", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.FirstName, "FirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.MiddleName, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.LastName, "LastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.Suffix, "Suffix", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.Initials, "Initials", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.FullName, "FullName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.Nickname, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.YomiFirstName, "YomiFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.YomiLastName, "YomiLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
