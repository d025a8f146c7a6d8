/*
 * Writes a delete-item request as XML. After an optional wrapper and the shared request content,
 * it writes DeleteType and up to three optional attributes, each gated by its Specified flag. It
 * then writes an optional ItemIds list whose entries go to per-kind writers chosen by exact
 * runtime type.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class DeleteItemRequestSerializer : XmlObjectWriter<DeleteItemType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private OccurrenceItemIdXmlWriter occurrenceItemIdSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        private RecurringMasterItemIdXmlWriter recurringMasterItemIdSerializer;

        private RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesSerializer;

        public DeleteItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it opens no wrapper and its
            // output goes into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static DeleteItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            DeleteItemRequestSerializer serializer = XmlWriterCache.Find<DeleteItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new DeleteItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, DeleteItemType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // DeleteType has no Specified flag and is written on every call. Unlike
            // SendMeetingCancellations, it is passed without an (Enum) conversion, so overload
            // resolution goes by its declared type.
            ValueWriter.Write(writer, request.DeleteType, "DeleteType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            // SendMeetingCancellations, AffectedTaskOccurrences and SuppressReadReceipts are each
            // written only when their own Specified flag is true, whatever their values are.
            if (request.SendMeetingCancellationsSpecified)
            {
                ValueWriter.Write(writer, (Enum)request.SendMeetingCancellations, "SendMeetingCancellations", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.AffectedTaskOccurrencesSpecified)
            {
                ValueWriter.Write(writer, request.AffectedTaskOccurrences, "AffectedTaskOccurrences", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // All attribute writes must come before the ItemIds element, because XmlWriter cannot
            // add an attribute once element content has started.
            if (request.SuppressReadReceiptsSpecified)
            {
                ValueWriter.Write(writer, request.SuppressReadReceipts, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.ItemIds != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m.
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact OccurrenceItemId, ItemId, RecurringMasterItemId and RecurringMasterItemIdRanges types produce output; ids of any other type are
                // skipped. An empty list still writes an empty ItemIds element.
                foreach (BaseItemId itemId in request.ItemIds)
                {
                    // Ids are written in list order, and at most one branch matches each id
                    // because types are compared exactly. A null entry throws
                    // NullReferenceException at GetType.
                    if (itemId.GetType() == typeof(OccurrenceItemId))
                    {
                        this.occurrenceItemIdSerializer = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdSerializer.Write(writer, (OccurrenceItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(ItemId))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (ItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(RecurringMasterItemId))
                    {
                        this.recurringMasterItemIdSerializer = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdSerializer.Write(writer, (RecurringMasterItemId)itemId);
                    }
                    if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
                    {
                        this.recurringMasterItemIdRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
                    }
                }
                // This closes ItemIds before the optional wrapper is closed.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
