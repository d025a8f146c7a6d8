/*
 * Writes a delete-folder request as XML. After an optional wrapper and the shared request content,
 * it writes DeleteType as an attribute and then an optional FolderIds list. Each id in that list
 * goes to a writer chosen by its exact runtime type.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class DeleteFolderRequestSerializer : XmlObjectWriter<DeleteFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private DistinguishedFolderIdXmlWriter distinguishedFolderIdSerializer;

        private FolderIdXmlWriter folderIdSerializer;

        public DeleteFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so its output goes into this
            // writer's element rather than a wrapper of its own.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static DeleteFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            DeleteFolderRequestSerializer serializer = XmlWriterCache.Find<DeleteFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new DeleteFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, DeleteFolderType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // DeleteType has no Specified flag, so it is written on every call, including when it
            // holds its enum default. It must stay ahead of FolderIds, because XmlWriter rejects
            // attributes after element content.
            ValueWriter.Write(writer, (Enum)request.DeleteType, "DeleteType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            if (request.FolderIds != null)
            {
                // Any non-null list opens this element, so an empty list gives an empty FolderIds
                // element. It uses the literal prefix m.
                writer.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact DistinguishedFolderId and FolderId types are written; others are skipped. Each folder keeps
                // its position in the list.
                foreach (BaseFolderId folderId in request.FolderIds)
                {
                    // At most one branch matches each id, and a null entry throws
                    // NullReferenceException at GetType.
                    if (folderId.GetType() == typeof(DistinguishedFolderId))
                    {
                        this.distinguishedFolderIdSerializer = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.distinguishedFolderIdSerializer.Write(writer, (DistinguishedFolderId)folderId);
                    }
                    if (folderId.GetType() == typeof(FolderId))
                    {
                        this.folderIdSerializer = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderIdSerializer.Write(writer, (FolderId)folderId);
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
