using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through PDW, wrapped only if a name is set.
    /// </summary>
    internal class BDW : XmlObjectWriter<WAY>
    {
        private PDW baseWriter;

        /// <summary>
        /// The unnamed PDW writes its content inline.
        /// </summary>
        public BDW(string name, string ns) : base(name, ns)
        {
            baseWriter = PDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static BDW YE(string name, string ns)
        {
            BDW instance = (BDW)XmlWriterCache.Find<BDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new BDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, WAY value)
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
