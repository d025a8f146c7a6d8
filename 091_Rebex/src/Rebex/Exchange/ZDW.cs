using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the base fields, wrapped only if a name is set.
    /// </summary>
    internal class ZDW : XmlObjectWriter<XOY>
    {
        private ResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed base writer emits its content inline.
        /// </summary>
        public ZDW(string name, string ns) : base(name, ns)
        {
            baseWriter = ResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ZDW YE(string name, string ns)
        {
            ZDW instance = (ZDW)XmlWriterCache.Find<ZDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ZDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, XOY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseWriter.WE(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
