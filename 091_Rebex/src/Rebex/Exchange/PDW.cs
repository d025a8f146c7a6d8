using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the base fields and then an optional NewBodyContent element.
    /// </summary>
    internal class PDW : XmlObjectWriter<DAY>
    {
        private HDW baseWriter;

        private BodyXmlWriter bodyContentWriter;

        /// <summary>
        /// The unnamed HDW writes its content inline.
        /// </summary>
        public PDW(string name, string ns) : base(name, ns)
        {
            baseWriter = HDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static PDW YE(string name, string ns)
        {
            PDW instance = (PDW)XmlWriterCache.Find<PDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new PDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, DAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede NewBodyContent.
            baseWriter.Write(writer, value);
            // A null body writes no element. The writer is looked up from the cache on each call.
            if (value.QU != null)
            {
                bodyContentWriter = BodyXmlWriter.GetObjectXmlWriter("NewBodyContent", "http://schemas.microsoft.com/exchange/services/2006/types");
                bodyContentWriter.Write(writer, value.QU);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
