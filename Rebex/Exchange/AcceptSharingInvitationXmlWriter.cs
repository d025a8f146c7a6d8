using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it delegates to ReferenceItemResponseXmlWriter and wraps the output when a name is set.
    /// </summary>
    internal class AcceptSharingInvitationXmlWriter : XmlObjectWriter<AcceptSharingInvitation>
    {
        private ReferenceItemResponseXmlWriter baseWriter;

        /// <summary>
        /// The unnamed ReferenceItemResponseXmlWriter writes its content inline.
        /// </summary>
        public AcceptSharingInvitationXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ReferenceItemResponseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static AcceptSharingInvitationXmlWriter GetWriter(string name, string ns)
        {
            AcceptSharingInvitationXmlWriter instance = XmlWriterCache.Find<AcceptSharingInvitationXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new AcceptSharingInvitationXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, AcceptSharingInvitation value)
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
