using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the base fields and then an optional NewBodyContent element.
    /// </summary>
    internal class SmartResponseXmlWriter : XmlObjectWriter<SmartResponse>
    {
        private SmartResponseBaseXmlWriter baseWriter;

        private BodyXmlWriter bodyContentWriter;

        /// <summary>
        /// The unnamed SmartResponseBaseXmlWriter writes its content inline.
        /// </summary>
        public SmartResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = SmartResponseBaseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static SmartResponseXmlWriter GetWriter(string name, string ns)
        {
            SmartResponseXmlWriter instance = XmlWriterCache.Find<SmartResponseXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new SmartResponseXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, SmartResponse value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede NewBodyContent.
            baseWriter.Write(writer, value);
            // A null body writes no element. The writer is looked up from the cache on each call.
            if (value.NewBodyContent != null)
            {
                bodyContentWriter = BodyXmlWriter.GetObjectXmlWriter("NewBodyContent", "http://schemas.microsoft.com/exchange/services/2006/types");
                bodyContentWriter.Write(writer, value.NewBodyContent);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
