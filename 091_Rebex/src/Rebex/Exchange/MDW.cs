using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the value through MeetingRegistrationResponseObjectXmlWriter as a KWY.
    /// </summary>
    internal class MDW : XmlObjectWriter<AAY>
    {
        private MeetingRegistrationResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed MeetingRegistrationResponseObjectXmlWriter writes its content inline.
        /// </summary>
        public MDW(string name, string ns) : base(name, ns)
        {
            baseWriter = MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static MDW YE(string name, string ns)
        {
            MDW instance = (MDW)XmlWriterCache.Find<MDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new MDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, AAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The explicit cast to KWY selects the overload that MeetingRegistrationResponseObjectXmlWriter accepts.
            baseWriter.Write(writer, (KWY)value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
