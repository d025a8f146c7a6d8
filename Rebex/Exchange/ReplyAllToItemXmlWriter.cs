using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through SmartResponseXmlWriter, wrapped only if a name is set.
    /// </summary>
    internal class ReplyAllToItemXmlWriter : XmlObjectWriter<ReplyAllToItem>
    {
        private SmartResponseXmlWriter baseWriter;

        /// <summary>
        /// The unnamed SmartResponseXmlWriter writes its content inline.
        /// </summary>
        public ReplyAllToItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = SmartResponseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ReplyAllToItemXmlWriter GetWriter(string name, string ns)
        {
            ReplyAllToItemXmlWriter instance = XmlWriterCache.Find<ReplyAllToItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ReplyAllToItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, ReplyAllToItem value)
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
