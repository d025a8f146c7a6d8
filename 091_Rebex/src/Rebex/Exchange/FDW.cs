using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through PDW, wrapped only if a name is set.
    /// </summary>
    internal class FDW : XmlObjectWriter<YAY>
    {
        private PDW baseWriter;

        /// <summary>
        /// The unnamed PDW writes its content inline.
        /// </summary>
        public FDW(string name, string ns) : base(name, ns)
        {
            baseWriter = PDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static FDW YE(string name, string ns)
        {
            FDW instance = (FDW)XmlWriterCache.Find<FDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new FDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, YAY value)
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
