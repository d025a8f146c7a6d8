/*
 * Writes the part that move-folder and copy-folder requests share: the shared request content, an
 * optional ToFolderId and an optional FolderIds list. CopyFolderRequestSerializer and
 * MoveFolderRequestSerializer fetch it with a null element name, so it opens no wrapper and writes
 * into their element. Each folder id goes to a writer chosen by its exact runtime type.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class MoveCopyFolderRequestSerializer : XmlObjectWriter<BaseMoveCopyFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter targetFolderIdSerializer;

        private FolderIdXmlWriter folderIdSerializer;

        private DistinguishedFolderIdXmlWriter distinguishedFolderIdSerializer;

        public MoveCopyFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is also obtained with a null element name, so there are two levels of
            // writers without a wrapper under the copy or move element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static MoveCopyFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            MoveCopyFolderRequestSerializer serializer = XmlWriterCache.Find<MoveCopyFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new MoveCopyFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, BaseMoveCopyFolderType request)
		{
            // When both callers pass a null name, the wrapper here is skipped, and so is its close
            // at the end.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The shared request content is written first, then ToFolderId, then FolderIds; this
            // order is the XML order.
            this.requestSerializer.Write(writer, request);
            if (request.ToFolderId != null)
            {
                // ToFolderId is written in the messages namespace, while the ids inside FolderIds
                // use the types namespace.
                this.targetFolderIdSerializer = TargetFolderIdWriter.GetWriter("ToFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.targetFolderIdSerializer.Write(writer, request.ToFolderId);
            }
            if (request.FolderIds != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m.
                writer.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact FolderId and DistinguishedFolderId types are written, as a plain folder id or a
                // distinguished one; others are skipped. An empty list writes an empty FolderIds
                // element.
                foreach (BaseFolderId folderId in request.FolderIds)
                {
                    // A null entry throws NullReferenceException at GetType, and at most one
                    // branch matches each id.
                    if (folderId.GetType() == typeof(FolderId))
                    {
                        this.folderIdSerializer = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderIdSerializer.Write(writer, (FolderId)folderId);
                    }
                    if (folderId.GetType() == typeof(DistinguishedFolderId))
                    {
                        this.distinguishedFolderIdSerializer = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.distinguishedFolderIdSerializer.Write(writer, (DistinguishedFolderId)folderId);
                    }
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
