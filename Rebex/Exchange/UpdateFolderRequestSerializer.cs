/*
 * Writes an update-folder request as XML. It opens an optional wrapper element, adds the shared
 * request content, then an optional FolderChanges list. Every change in the list goes through the
 * same FolderChange writer, with no dispatch by runtime type.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class UpdateFolderRequestSerializer : XmlObjectWriter<UpdateFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private FolderChangeXmlWriter folderChangeSerializer;

        public UpdateFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it opens no wrapper and writes
            // into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static UpdateFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            UpdateFolderRequestSerializer serializer = XmlWriterCache.Find<UpdateFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new UpdateFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, UpdateFolderType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            if (request.FolderChanges != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m. An
                // empty list gives an empty FolderChanges element.
                writer.WriteStartElement("m", "FolderChanges", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (FolderChangeType change in request.FolderChanges)
                {
                    // Fetching inside the loop returns the writer for the same name and namespace
                    // on each pass, so every change uses the FolderChange element name whatever
                    // its subtype.
                    this.folderChangeSerializer = FolderChangeXmlWriter.GetWriter("FolderChange", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.folderChangeSerializer.Write(writer, change);
                }
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
