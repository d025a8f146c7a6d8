using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields of its own; it writes only the base fields, wrapped when a name is set.
    /// </summary>
    internal class ReferenceItemResponseXmlWriter : XmlObjectWriter<ReferenceItemResponse>
    {
        private ResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The base writer has a null name, so its output nests directly in this element.
        /// </summary>
        public ReferenceItemResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ReferenceItemResponseXmlWriter GetWriter(string name, string ns)
        {
            ReferenceItemResponseXmlWriter instance = XmlWriterCache.Find<ReferenceItemResponseXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ReferenceItemResponseXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, ReferenceItemResponse value)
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
