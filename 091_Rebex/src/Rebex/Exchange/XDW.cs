using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through PDW, wrapped only if a name is set.
    /// </summary>
    internal class XDW : XmlObjectWriter<OAY>
    {
        private PDW baseWriter;

        /// <summary>
        /// The unnamed PDW writes its content inline.
        /// </summary>
        public XDW(string name, string ns) : base(name, ns)
        {
            baseWriter = PDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static XDW YE(string name, string ns)
        {
            XDW instance = (XDW)XmlWriterCache.Find<XDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new XDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, OAY value)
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
