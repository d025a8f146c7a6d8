/*
 * Writes a find-folder request as XML. After an optional wrapper and the shared request content,
 * it writes Traversal as an attribute. It then writes FolderShape, a paging view, Restriction and
 * ParentFolderIds, each only when set and in that order. The paging view is chosen by exact
 * runtime type and written under a folder-specific element name. Each writer field is fetched
 * right before use, so it holds only the last writer fetched.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class FindFolderRequestSerializer : XmlObjectWriter<FindFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private ResponseShapeXmlWriter folderShapeSerializer;

        private FractionalPageViewXmlWriter fractionalPageViewSerializer;

        private IndexedPageViewXmlWriter indexedPageViewSerializer;

        private RestrictionXmlWriter restrictionSerializer;

        private FolderIdXmlWriter folderIdSerializer;

        private DistinguishedFolderIdXmlWriter distinguishedFolderIdSerializer;

        public FindFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so its output joins this writer's
            // element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static FindFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            FindFolderRequestSerializer serializer = XmlWriterCache.Find<FindFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new FindFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, FindFolderType request)
		{
            // A null ElementName skips both the wrapper's start here and its end at the close of
            // the method, so the elements stay balanced.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // Traversal has no Specified flag and is written on every call. It must come before
            // FolderShape, because XmlWriter rejects attributes after element content.
            ValueWriter.Write(writer, (Enum)request.Traversal, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            if (request.FolderShape != null)
            {
                // FolderShape uses the response-shape writer; a null shape writes nothing.
                this.folderShapeSerializer = ResponseShapeXmlWriter.GetWriter("FolderShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderShapeSerializer.Write(writer, request.FolderShape);
            }
            // The paging view is written as a fractional view for an FractionalPageViewType or an indexed view for a
            // IndexedPageViewType. A view of any other type, including a subclass, writes nothing, as if no paging
            // had been asked for.
            if (request.PageView != null)
            {
                if (request.PageView.GetType() == typeof(FractionalPageViewType))
                {
                    // Both view kinds are written under element names that differ from their type
                    // names. For example, an IndexedPageViewType comes out as
                    // IndexedPageFolderView.
                    this.fractionalPageViewSerializer = FractionalPageViewXmlWriter.GetWriter("FractionalPageFolderView", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.fractionalPageViewSerializer.Write(writer, (FractionalPageViewType)request.PageView);
                }
                // Exact type comparison means at most one of the two branches can run.
                if (request.PageView.GetType() == typeof(IndexedPageViewType))
                {
                    this.indexedPageViewSerializer = IndexedPageViewXmlWriter.GetWriter("IndexedPageFolderView", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.indexedPageViewSerializer.Write(writer, (IndexedPageViewType)request.PageView);
                }
            }
            if (request.Restriction != null)
            {
                // Restriction follows the paging view and comes before ParentFolderIds, so moving
                // this block changes the element order.
                this.restrictionSerializer = RestrictionXmlWriter.GetWriter("Restriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.restrictionSerializer.Write(writer, request.Restriction);
            }
            if (request.ParentFolderIds != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m.
                writer.WriteStartElement("m", "ParentFolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact FolderId and DistinguishedFolderId types are written. An empty list writes an empty
                // ParentFolderIds element.
                foreach (BaseFolderId folderId in request.ParentFolderIds)
                {
                    // A null entry throws NullReferenceException at GetType, and ids of any other
                    // type write nothing.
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
