/*
 * Writes a copy-folder request by optionally opening its own wrapper element and passing the whole
 * request to the shared move/copy folder writer. That writer adds no wrapper of its own, so the
 * only copy-specific output is this writer's element name.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class CopyFolderRequestSerializer : XmlObjectWriter<CopyFolderType>
    {
        private MoveCopyFolderRequestSerializer moveCopySerializer;

        public CopyFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This is fetched with a null element name, which gives the cache key namespace + "/".
            // MoveFolderRequestSerializer asks for the same key, so both are handed whatever
            // instance the cache holds for it.
            this.moveCopySerializer = MoveCopyFolderRequestSerializer.GetInstance(null, xmlNamespace);
        }

        public static CopyFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            CopyFolderRequestSerializer serializer = XmlWriterCache.Find<CopyFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CopyFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The cast needs the request to be a BaseMoveCopyFolderType; any other type throws InvalidCastException.
        /// </summary>
        public override void Write(XmlWriter writer, CopyFolderType request)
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
