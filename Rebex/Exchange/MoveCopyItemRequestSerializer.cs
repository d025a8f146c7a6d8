/*
 * Writes the part that move-item and copy-item requests share. That is the shared request content,
 * an optional ToFolderId, an optional ItemIds list and, when flagged, ReturnNewItemIds.
 * MoveItemRequestSerializer and CopyItemRequestSerializer fetch it with a null element name, so it
 * opens no wrapper and writes into their element. Each item id goes to a per-kind writer chosen by
 * its exact runtime type.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class MoveCopyItemRequestSerializer : XmlObjectWriter<BaseMoveCopyItemType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private OccurrenceItemIdXmlWriter occurrenceItemIdSerializer;

        private RecurringMasterItemIdXmlWriter recurringMasterItemIdSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        private RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesSerializer;

        public MoveCopyItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so its output also lands inside
            // the caller's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static MoveCopyItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            MoveCopyItemRequestSerializer serializer = XmlWriterCache.Find<MoveCopyItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new MoveCopyItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, BaseMoveCopyItemType request)
		{
            // When the callers pass a null name, this wrapper and its close at the end are both
            // skipped.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The order is shared request content, ToFolderId, ItemIds, then ReturnNewItemIds;
            // moving a block moves its XML.
            this.requestSerializer.Write(writer, request);
            if (request.ToFolderId != null)
            {
                // ToFolderId is written in the messages namespace, while each id inside ItemIds
                // uses the types namespace.
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("ToFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.ToFolderId);
            }
            if (request.ItemIds != null)
            {
                // Any non-null list opens this element, so an empty list gives an empty ItemIds
                // element. It uses the literal prefix m.
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (BaseItemId itemId in request.ItemIds)
                {
                    // Ids are written in list order, and exact type comparison lets at most one
                    // branch match each id. A null entry throws NullReferenceException at GetType.
                    if (itemId.GetType() == typeof(OccurrenceItemId))
                    {
                        this.occurrenceItemIdSerializer = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdSerializer.Write(writer, (OccurrenceItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(RecurringMasterItemId))
                    {
                        this.recurringMasterItemIdSerializer = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdSerializer.Write(writer, (RecurringMasterItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(ItemId))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (ItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
                    {
                        this.recurringMasterItemIdRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
                    }
                }
                writer.WriteEndElement();
            }
            // ReturnNewItemIds is written only when its Specified flag is true. It is an element,
            // so it can follow ItemIds without breaking XmlWriter's rule that attributes must come
            // before content.
            if (request.ReturnNewItemIdsSpecified)
            {
                // This call uses XmlValueKind.Element, where the other options in these serializers use XmlValueKind.Attribute.
                ValueWriter.Write(writer, request.ReturnNewItemIds, "ReturnNewItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
