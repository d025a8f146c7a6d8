using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a copy-folder request by wrapping the shared move/copy folder body in this
    /// serializer's own element.
    /// </summary>
    internal class CopyFolderRequestSerializer : XmlObjectWriter<WFY>
    {
        private MoveCopyFolderRequestSerializer moveCopySerializer;

        public CopyFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // The shared serializer is obtained with a null name, so it writes only the content
            // and never a second wrapper.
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
        /// The cast needs the request to be a DFY; any other type throws InvalidCastException.
        /// </summary>
        public override void Write(XmlWriter writer, WFY request)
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
