using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the parts of a complete name as optional child elements, in the order the server's
    /// schema expects.
    /// </summary>
    internal class CDW : XmlObjectWriter<JOY>
    {
        public CDW(string name, string ns) : base(name, ns)
        {
        }

        public static CDW YE(string name, string ns)
        {
            var writer = XmlWriterCache.Find<CDW>(ns + "/" + name);
            if (writer == null)
            {
                writer = new CDW(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// A field that is null or unset is left to ValueWriter.C. No check for it happens here.
        /// </summary>
        public override void Write(XmlWriter writer, JOY completeName)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Keep the order Title, FirstName, MiddleName, LastName, Suffix, Initials, FullName,
            // Nickname, YomiFirstName, YomiLastName. Reordering these breaks the schema sequence.
            ValueWriter.Write(writer, completeName.D, "Title", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.C, "FirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.O, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.A, "LastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.T, "Suffix", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.J, "Initials", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.R, "FullName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.Q, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.U, "YomiFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, completeName.L, "YomiLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
