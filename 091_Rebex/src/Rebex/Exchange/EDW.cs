using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields of its own; it writes only the base fields, wrapped when a name is set.
    /// </summary>
    internal class EDW : XmlObjectWriter<IOY>
    {
        private ResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The base writer has a null name, so its output nests directly in this element.
        /// </summary>
        public EDW(string name, string ns) : base(name, ns)
        {
            baseWriter = ResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static EDW YE(string name, string ns)
        {
            EDW instance = (EDW)XmlWriterCache.Find<EDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new EDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, IOY value)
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
