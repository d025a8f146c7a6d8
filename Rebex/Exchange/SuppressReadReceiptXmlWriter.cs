using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it delegates to ReferenceItemResponseXmlWriter and wraps the output when a name is set.
    /// </summary>
    internal class SuppressReadReceiptXmlWriter : XmlObjectWriter<SuppressReadReceipt>
    {
        private ReferenceItemResponseXmlWriter baseWriter;

        /// <summary>
        /// The unnamed ReferenceItemResponseXmlWriter writes its content inline.
        /// </summary>
        public SuppressReadReceiptXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ReferenceItemResponseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static SuppressReadReceiptXmlWriter GetWriter(string name, string ns)
        {
            SuppressReadReceiptXmlWriter instance = XmlWriterCache.Find<SuppressReadReceiptXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new SuppressReadReceiptXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, SuppressReadReceipt value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseWriter.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
