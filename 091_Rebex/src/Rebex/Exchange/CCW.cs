using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the DCW fields and then an optional NewBodyContent element.
    /// </summary>
    internal class CCW : XmlObjectWriter<JAY>
    {
        private DCW baseWriter;

        private BodyXmlWriter bodyContentWriter;

        /// <summary>
        /// The unnamed DCW writes its content inline.
        /// </summary>
        public CCW(string name, string ns) : base(name, ns)
        {
            baseWriter = DCW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static CCW YE(string name, string ns)
        {
            CCW instance = (CCW)XmlWriterCache.Find<CCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new CCW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, JAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede NewBodyContent.
            baseWriter.Write(writer, value);
            // A null body writes no element. The writer is fetched from the cache on each call.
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
