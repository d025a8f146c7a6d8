using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes each entry of Name as a Position element, in enumeration order.
    /// </summary>
    internal class ExtractedEntityXmlWriter : XmlObjectWriter<ExtractedEntity>
    {
        public ExtractedEntityXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ExtractedEntityXmlWriter GetWriter(string name, string ns)
        {
            ExtractedEntityXmlWriter instance = XmlWriterCache.Find<ExtractedEntityXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ExtractedEntityXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, ExtractedEntity value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null list writes no Position elements, and neither does an empty one.
            if (value.property_Name != null)
            {
                foreach (EmailPositionType item in value.property_Name)
                {
                    // The exact-type check skips entries whose runtime type is not exactly
                    // EmailPositionType.
                    if (item.GetType() == typeof(EmailPositionType))
                    {
                        ValueWriter.Write(writer, item, "Position", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                    }
                }
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
