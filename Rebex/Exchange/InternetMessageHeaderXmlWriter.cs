using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a message header: the name goes into HeaderName and the value goes into the element
    /// content.
    /// </summary>
    internal class InternetMessageHeaderXmlWriter : XmlObjectWriter<InternetMessageHeader>
    {
        public InternetMessageHeaderXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static InternetMessageHeaderXmlWriter GetWriter(string name, string ns)
        {
            InternetMessageHeaderXmlWriter instance = XmlWriterCache.Find<InternetMessageHeaderXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new InternetMessageHeaderXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, InternetMessageHeader value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // This call passes XmlValueKind.Attribute instead of the XmlValueKind.Element used elsewhere, so HeaderName is written
            // in a different mode from the other fields.
            ValueWriter.Write(writer, value.HeaderName, "HeaderName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            // The header value is written directly into the current element and not into a child
            // element.
            ValueWriter.WriteContent(writer, value.property_HeaderValue);
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
