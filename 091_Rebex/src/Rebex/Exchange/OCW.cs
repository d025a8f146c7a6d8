using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the value through MeetingRegistrationResponseObjectXmlWriter as a KWY.
    /// </summary>
    internal class OCW : XmlObjectWriter<KAY>
    {
        private MeetingRegistrationResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed MeetingRegistrationResponseObjectXmlWriter writes its content inline.
        /// </summary>
        public OCW(string name, string ns) : base(name, ns)
        {
            baseWriter = MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static OCW YE(string name, string ns)
        {
            OCW instance = (OCW)XmlWriterCache.Find<OCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new OCW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, KAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The cast to KWY selects the overload that MeetingRegistrationResponseObjectXmlWriter accepts.
            baseWriter.Write(writer, (KWY)value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
