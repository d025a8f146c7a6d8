using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the position fields through RCW and then the Address value.
    /// </summary>
    internal class QCW : TPC<EAY>
    {
        private RCW baseWriter;

        /// <summary>
        /// The unnamed RCW writes the Position elements inline.
        /// </summary>
        public QCW(string name, string ns) : base(name, ns)
        {
            baseWriter = RCW.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static QCW YE(string name, string ns)
        {
            QCW instance = (QCW)VE.T<QCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new QCW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, EAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // The Position elements must precede Address.
            baseWriter.WE(writer, value);
            ValueWriter.Write(writer, value.property_Address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
