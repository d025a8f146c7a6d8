/*
 * Writes a copy-item request by optionally opening its own wrapper element and passing the whole
 * request to the shared move/copy item writer. That writer adds no wrapper of its own, so the only
 * copy-specific output is this writer's element name.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class CopyItemRequestSerializer : XmlObjectWriter<CopyItemType>
    {
        private MoveCopyItemRequestSerializer moveCopySerializer;

        public CopyItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This is fetched with a null element name, which gives the cache key namespace + "/".
            // MoveItemRequestSerializer asks for the same key, so both are handed whatever
            // instance the cache holds for it.
            this.moveCopySerializer = MoveCopyItemRequestSerializer.GetInstance(null, xmlNamespace);
        }

        public static CopyItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            CopyItemRequestSerializer serializer = XmlWriterCache.Find<CopyItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CopyItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The cast needs the request to be an BaseMoveCopyItemType; any other type throws InvalidCastException.
        /// </summary>
        public override void Write(XmlWriter writer, CopyItemType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.moveCopySerializer.Write(writer, request);
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
