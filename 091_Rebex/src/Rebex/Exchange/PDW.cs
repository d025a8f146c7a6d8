using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the base fields and then an optional NewBodyContent element.
    /// </summary>
    internal class PDW : TPC<DAY>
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
            PDW instance = (PDW)VE.T<PDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new PDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, DAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede NewBodyContent.
            baseWriter.WE(writer, value);
            // A null body writes no element. The writer is looked up from the cache on each call.
            if (value.QU != null)
            {
                bodyContentWriter = BodyXmlWriter.GetObjectXmlWriter("NewBodyContent", "http://schemas.microsoft.com/exchange/services/2006/types");
                bodyContentWriter.WE(writer, value.QU);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
