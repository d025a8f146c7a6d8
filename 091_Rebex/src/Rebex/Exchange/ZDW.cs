using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the base fields, wrapped only if a name is set.
    /// </summary>
    internal class ZDW : TPC<XOY>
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
            ZDW instance = (ZDW)VE.T<ZDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ZDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, XOY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            baseWriter.WE(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
