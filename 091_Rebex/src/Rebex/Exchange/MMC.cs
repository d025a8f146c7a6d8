using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the online-meeting settings of an AOY as three optional child elements in the
    /// Exchange types namespace.
    /// </summary>
    internal class MMC : TPC<AOY>
    {
        public MMC(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Looks up a writer under the key ns + "/" + name. If none is found, it builds one and
        /// registers it through VE.J, so later calls with the same name and namespace go through
        /// the same lookup.
        /// </summary>
        public static MMC YE(string name, string ns)
        {
            var writer = VE.T<MMC>(ns + "/" + name);
            if (writer == null)
            {
                writer = new MMC(name, ns);
                VE.J(writer);
            }
            return writer;
        }

        /// <summary>
        /// When ElementName is null, no wrapper element is written and the three fields go straight
        /// into whatever element the caller has open.
        /// </summary>
        public override void WE(XmlWriter writer, AOY settings)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // These three calls must stay in this order, LobbyBypass, AccessLevel, then
            // Presenters, because the server schema reads child elements as a fixed sequence.
            ValueWriter.Write(writer, settings.D, "LobbyBypass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, settings.C, "AccessLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, settings.O, "Presenters", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
