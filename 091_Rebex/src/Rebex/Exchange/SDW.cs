using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it delegates to EDW and wraps the output when a name is set.
    /// </summary>
    internal class SDW : TPC<BOY>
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
            SDW instance = (SDW)VE.T<SDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new SDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, BOY value)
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
