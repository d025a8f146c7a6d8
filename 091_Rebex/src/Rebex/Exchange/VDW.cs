using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it delegates to EDW and wraps the output when a name is set.
    /// </summary>
    internal class VDW : TPC<FOY>
    {
        private EDW baseWriter;

        /// <summary>
        /// The unnamed EDW writes its content inline.
        /// </summary>
        public VDW(string name, string ns) : base(name, ns)
        {
            baseWriter = EDW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static VDW YE(string name, string ns)
        {
            VDW instance = (VDW)VE.T<VDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new VDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, FOY value)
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
