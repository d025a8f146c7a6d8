using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it delegates to EDW and wraps the output when a name is set.
    /// </summary>
    internal class SDW : XmlObjectWriter<BOY>
    {
        private EDW baseWriter;

        /// <summary>
        /// The unnamed EDW writes its content inline.
        /// </summary>
        public SDW(string name, string ns) : base(name, ns)
        {
            baseWriter = EDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static SDW YE(string name, string ns)
        {
            SDW instance = (SDW)XmlWriterCache.Find<SDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new SDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, BOY value)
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
