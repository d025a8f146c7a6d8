using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the value through MeetingRegistrationResponseObjectXmlWriter as a MeetingRegistrationResponseObject.
    /// </summary>
    internal class TentativelyAcceptItemXmlWriter : XmlObjectWriter<TentativelyAcceptItem>
    {
        private MeetingRegistrationResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed MeetingRegistrationResponseObjectXmlWriter writes its content inline.
        /// </summary>
        public TentativelyAcceptItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static TentativelyAcceptItemXmlWriter GetWriter(string name, string ns)
        {
            TentativelyAcceptItemXmlWriter instance = XmlWriterCache.Find<TentativelyAcceptItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new TentativelyAcceptItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, TentativelyAcceptItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The cast to MeetingRegistrationResponseObject selects the overload that MeetingRegistrationResponseObjectXmlWriter accepts.
            baseWriter.Write(writer, value);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
