/*
 * Writes a move-item request by optionally opening its own wrapper element and passing the whole
 * request to the shared move/copy item writer. That writer adds no wrapper of its own, so the only
 * move-specific output is this writer's element name.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class MoveItemRequestSerializer : XmlObjectWriter<MoveItemType>
    {
        private MoveCopyItemRequestSerializer moveCopySerializer;

        public MoveItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This is fetched with a null element name, which gives the cache key namespace + "/".
            // CopyItemRequestSerializer asks for the same key, so both are handed whatever
            // instance the cache holds for it.
            this.moveCopySerializer = MoveCopyItemRequestSerializer.GetInstance(null, xmlNamespace);
        }

        public static MoveItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            MoveItemRequestSerializer serializer = XmlWriterCache.Find<MoveItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new MoveItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The cast needs the request to be an BaseMoveCopyItemType; any other type throws InvalidCastException.
        /// </summary>
        public override void Write(XmlWriter writer, MoveItemType request)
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
