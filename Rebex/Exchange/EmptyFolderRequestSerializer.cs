/*
 * Writes an empty-folder request as XML. After an optional wrapper and the shared request content,
 * it writes the DeleteType and DeleteSubFolders attributes, then an optional FolderIds list. Each
 * id goes to the folder-id writer or the distinguished-folder-id writer according to its exact
 * runtime type.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class EmptyFolderRequestSerializer : XmlObjectWriter<EmptyFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private FolderIdXmlWriter folderIdSerializer;

        private DistinguishedFolderIdXmlWriter distinguishedFolderIdSerializer;

        public EmptyFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it adds no wrapper and writes
            // into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static EmptyFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            EmptyFolderRequestSerializer serializer = XmlWriterCache.Find<EmptyFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new EmptyFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, EmptyFolderType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // Neither attribute has a Specified flag, so both are written on every call. A false
            // DeleteSubFolders still appears as an attribute.
            ValueWriter.Write(writer, (Enum)request.DeleteType, "DeleteType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            // These attribute writes must come before FolderIds, because XmlWriter cannot add
            // attributes once element content has begun.
            ValueWriter.Write(writer, request.DeleteSubFolders, "DeleteSubFolders", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            if (request.FolderIds != null)
            {
                // This element uses the literal prefix m, while each id inside it uses the types
                // namespace.
                writer.WriteStartElement("m", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact FolderId and DistinguishedFolderId types are written; any other type is skipped. An empty
                // list writes an empty FolderIds element.
                foreach (BaseFolderId folderId in request.FolderIds)
                {
                    // At most one branch matches each id, and a null entry throws
                    // NullReferenceException at GetType.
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
