using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the value through MeetingRegistrationResponseObjectXmlWriter as a MeetingRegistrationResponseObject.
    /// </summary>
    internal class DeclineItemXmlWriter : XmlObjectWriter<DeclineItem>
    {
        private MeetingRegistrationResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed MeetingRegistrationResponseObjectXmlWriter writes its content inline.
        /// </summary>
        public DeclineItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static DeclineItemXmlWriter GetWriter(string name, string ns)
        {
            DeclineItemXmlWriter instance = XmlWriterCache.Find<DeclineItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new DeclineItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, DeclineItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The explicit cast to MeetingRegistrationResponseObject selects the overload that MeetingRegistrationResponseObjectXmlWriter accepts.
            baseWriter.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
