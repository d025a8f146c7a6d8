using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the PostReplyItemBaseXmlWriter fields and then an optional NewBodyContent element.
    /// </summary>
    internal class PostReplyItemXmlWriter : XmlObjectWriter<PostReplyItem>
    {
        private PostReplyItemBaseXmlWriter baseWriter;

        private BodyXmlWriter bodyContentWriter;

        /// <summary>
        /// The unnamed PostReplyItemBaseXmlWriter writes its content inline.
        /// </summary>
        public PostReplyItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = PostReplyItemBaseXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static PostReplyItemXmlWriter GetWriter(string name, string ns)
        {
            PostReplyItemXmlWriter instance = XmlWriterCache.Find<PostReplyItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new PostReplyItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, PostReplyItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede NewBodyContent.
            baseWriter.Write(writer, value);
            // A null body writes no element. The writer is fetched from the cache on each call.
            if (value.NewBodyContent != null)
            {
                bodyContentWriter = BodyXmlWriter.GetObjectXmlWriter("NewBodyContent", "http://schemas.microsoft.com/exchange/services/2006/types");
                bodyContentWriter.Write(writer, value.NewBodyContent);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
