using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the online-meeting settings of an OnlineMeetingSettings as three optional child elements in the
    /// Exchange types namespace.
    /// </summary>
    internal class OnlineMeetingSettingsXmlWriter : XmlObjectWriter<OnlineMeetingSettings>
    {
        public OnlineMeetingSettingsXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Looks up a writer under the key ns + "/" + name. If none is found, it builds one and
        /// registers it through XmlWriterCache.Add, so later calls with the same name and namespace go through
        /// the same lookup.
        /// </summary>
        public static OnlineMeetingSettingsXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<OnlineMeetingSettingsXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new OnlineMeetingSettingsXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// When ElementName is null, no wrapper element is written and the three fields go straight
        /// into whatever element the caller has open.
        /// </summary>
        public override void Write(XmlWriter writer, OnlineMeetingSettings settings)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // These three calls must stay in this order, LobbyBypass, AccessLevel, then
            // Presenters, because the server schema reads child elements as a fixed sequence.
            ValueWriter.Write(writer, settings.LobbyBypass, "LobbyBypass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, settings.AccessLevel, "AccessLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, settings.Presenters, "Presenters", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
