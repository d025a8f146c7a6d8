using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through PDW, wrapped only if a name is set.
    /// </summary>
    internal class XDW : TPC<OAY>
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
            XDW instance = (XDW)VE.T<XDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new XDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, OAY value)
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
