using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the base fields, wrapped only if a name is set.
    /// </summary>
    internal class SmartResponseBaseXmlWriter : XmlObjectWriter<SmartResponseBase>
    {
        private ResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed base writer emits its content inline.
        /// </summary>
        public SmartResponseBaseXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static SmartResponseBaseXmlWriter GetWriter(string name, string ns)
        {
            SmartResponseBaseXmlWriter instance = XmlWriterCache.Find<SmartResponseBaseXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new SmartResponseBaseXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, SmartResponseBase value)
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
