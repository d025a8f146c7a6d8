using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a find-folders request: traversal, shape, paging view, restriction, then the parent
    /// folders to search.
    /// </summary>
    internal class FindFolderRequestSerializer : XmlObjectWriter<AFY>
    {
        private TNW requestSerializer;

        private ANW folderShapeSerializer;

        private WNW fractionalPageViewSerializer;

        private YNW indexedPageViewSerializer;

        private ATW restrictionSerializer;

        private HBC folderIdSerializer;

        private IBC distinguishedFolderIdSerializer;

        public FindFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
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

        /// <summary>
        /// The elements come out in the order of the steps below, so changing that order changes
        /// the output.
        /// </summary>
        public override void Write(XmlWriter writer, AFY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.WE(writer, request);
            // Traversal is always written; everything after it depends on null checks.
            ValueWriter.Write(writer, (Enum)request.IR, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            if (request.YJ != null)
            {
                this.folderShapeSerializer = ANW.YE("FolderShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderShapeSerializer.Write(writer, request.YJ);
            }
            // The paging view is written as a fractional view for an RZY or an indexed view for a
            // QZY. A view of any other type, including a subclass, writes nothing, as if no paging
            // had been asked for.
            if (request.RJ != null)
            {
                if (request.RJ.GetType() == typeof(RZY))
                {
                    this.fractionalPageViewSerializer = WNW.YE("FractionalPageFolderView", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.fractionalPageViewSerializer.Write(writer, (RZY)request.RJ);
                }
                if (request.RJ.GetType() == typeof(QZY))
                {
                    this.indexedPageViewSerializer = YNW.YE("IndexedPageFolderView", "http://schemas.microsoft.com/exchange/services/2006/messages");
                    this.indexedPageViewSerializer.Write(writer, (QZY)request.RJ);
                }
            }
            if (request.ER != null)
            {
                // The restriction is left out when null.
                this.restrictionSerializer = ATW.YE("Restriction", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.restrictionSerializer.Write(writer, request.ER);
            }
            if (request.BJ != null)
            {
                writer.WriteStartElement("m", "ParentFolderIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact MDY and CCY types are written. An empty list writes an empty
                // ParentFolderIds element.
                foreach (XDY folderId in request.BJ)
                {
                    if (folderId.GetType() == typeof(MDY))
                    {
                        this.folderIdSerializer = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderIdSerializer.Write(writer, (MDY)folderId);
                    }
                    if (folderId.GetType() == typeof(CCY))
                    {
                        this.distinguishedFolderIdSerializer = IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.distinguishedFolderIdSerializer.Write(writer, (CCY)folderId);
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
