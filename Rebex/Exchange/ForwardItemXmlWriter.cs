using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through SmartResponseXmlWriter, wrapped only if a name is set.
    /// </summary>
    internal class ForwardItemXmlWriter : XmlObjectWriter<ForwardItem>
    {
        private SmartResponseXmlWriter baseWriter;

        /// <summary>
        /// The unnamed SmartResponseXmlWriter writes its content inline.
        /// </summary>
        public ForwardItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = SmartResponseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ForwardItemXmlWriter GetWriter(string name, string ns)
        {
            ForwardItemXmlWriter instance = XmlWriterCache.Find<ForwardItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ForwardItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, ForwardItem value)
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
