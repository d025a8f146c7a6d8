using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a post: base item fields first, then the post fields in a fixed order that the
    /// element sequence depends on.
    /// </summary>
    internal class PostItemXmlWriter : XmlObjectWriter<PostItem>
    {
        private ItemXmlWriter baseWriter;

        private SingleRecipientXmlWriter recipientWriter;

        /// <summary>
        /// The base writer has a null name, so its fields are written into this element instead of
        /// a nested one.
        /// </summary>
        public PostItemXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ItemXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name; the first call creates and registers the writer.
        /// </summary>
        public static PostItemXmlWriter GetWriter(string name, string ns)
        {
            PostItemXmlWriter instance = XmlWriterCache.Find<PostItemXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new PostItemXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, PostItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must come before ConversationIndex so that they precede the post fields
            // in the output.
            baseWriter.Write(writer, value);
            ValueWriter.Write(writer, value.property_ConversationIndex, "ConversationIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.property_ConversationTopic, "ConversationTopic", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null From writes no element at all. The recipient writer is looked up from the
            // cache on each use and is not built in the constructor.
            if (value.From != null)
            {
                recipientWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("From", "http://schemas.microsoft.com/exchange/services/2006/types");
                recipientWriter.Write(writer, value.From);
            }
            ValueWriter.Write(writer, value.property_InternetMessageId, "InternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // IsRead and PostedTime are written only when their Specified flag is set.
            if (value.property_IsReadSpecified)
            {
                ValueWriter.Write(writer, value.property_IsRead, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_PostedTimeSpecified)
            {
                ValueWriter.Write(writer, value.property_PostedTime, "PostedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.property_References, "References", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Sender follows References; moving it changes the element order.
            if (value.Sender != null)
            {
                recipientWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("Sender", "http://schemas.microsoft.com/exchange/services/2006/types");
                recipientWriter.Write(writer, value.Sender);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
