using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the position fields through RCW and then the Address value.
    /// </summary>
    internal class QCW : XmlObjectWriter<EAY>
    {
        private ExtractedEntityXmlWriter baseWriter;

        /// <summary>
        /// The unnamed RCW writes the Position elements inline.
        /// </summary>
        public QCW(string name, string ns) : base(name, ns)
        {
            baseWriter = ExtractedEntityXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static QCW YE(string name, string ns)
        {
            QCW instance = (QCW)XmlWriterCache.Find<QCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new QCW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, EAY value)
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
