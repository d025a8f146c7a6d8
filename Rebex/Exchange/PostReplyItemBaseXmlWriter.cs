using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Adds no fields; it writes the base fields, wrapped only if a name is set.
    /// </summary>
    internal class PostReplyItemBaseXmlWriter : XmlObjectWriter<PostReplyItemBase>
    {
        private ResponseObjectXmlWriter baseWriter;

        /// <summary>
        /// The unnamed base writer emits its content inline.
        /// </summary>
        public PostReplyItemBaseXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ResponseObjectXmlWriter.GetObjectXmlWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static PostReplyItemBaseXmlWriter GetWriter(string name, string ns)
        {
            PostReplyItemBaseXmlWriter instance = XmlWriterCache.Find<PostReplyItemBaseXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new PostReplyItemBaseXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, PostReplyItemBase value)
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
