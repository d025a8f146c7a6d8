using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the position fields through ExtractedEntityXmlWriter and then the Address value.
    /// </summary>
    internal class AddressEntityXmlWriter : XmlObjectWriter<AddressEntity>
    {
        private ExtractedEntityXmlWriter baseWriter;

        /// <summary>
        /// The unnamed ExtractedEntityXmlWriter writes the Position elements inline.
        /// </summary>
        public AddressEntityXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ExtractedEntityXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static AddressEntityXmlWriter GetWriter(string name, string ns)
        {
            AddressEntityXmlWriter instance = XmlWriterCache.Find<AddressEntityXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new AddressEntityXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, AddressEntity value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The Position elements must precede Address.
            baseWriter.Write(writer, value);
            ValueWriter.Write(writer, value.property_Address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
