using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes everything through SmartResponseXmlWriter, wrapped only if a name is set.
    /// </summary>
    internal class CancelCalendarItemXmlWriter : XmlObjectWriter<CancelCalendarItem>
    {
        private SmartResponseXmlWriter baseWriter;

        /// <summary>
        /// The unnamed SmartResponseXmlWriter writes its content inline.
        /// </summary>
        public CancelCalendarItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = SmartResponseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static CancelCalendarItemXmlWriter GetWriter(string name, string ns)
        {
            CancelCalendarItemXmlWriter instance = XmlWriterCache.Find<CancelCalendarItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new CancelCalendarItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, CancelCalendarItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            baseWriter.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
