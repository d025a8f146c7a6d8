/*
 * Writes a get-item request as XML. It opens an optional wrapper element, adds the shared request
 * content, then an optional ItemShape and an optional ItemIds list. Each id in the list goes to a
 * per-kind writer chosen by its exact runtime type. Because each writer field is fetched by name
 * right before use, the fields only remember the writer fetched last.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class GetItemRequestSerializer : XmlObjectWriter<GetItemType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private ItemShapeXmlWriter itemShapeSerializer;

        private OccurrenceItemIdXmlWriter occurrenceItemIdSerializer;

        private RecurringMasterItemIdXmlWriter recurringMasterItemIdSerializer;

        private RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        public GetItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it adds no wrapper and its
            // output joins this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static GetItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            // The cache key joins namespace and element name with a slash, so each distinct pair
            // gets its own instance.
            GetItemRequestSerializer serializer = XmlWriterCache.Find<GetItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new GetItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, GetItemType request)
		{
            // A null ElementName opens no wrapper, and the matching check at the end closes none.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // ItemShape is written before ItemIds, so reordering these blocks reorders the XML. A
            // null shape writes nothing.
            if (request.ItemShape != null)
            {
                this.itemShapeSerializer = ItemShapeXmlWriter.GetWriter("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemShapeSerializer.Write(writer, request.ItemShape);
            }
            if (request.ItemIds != null)
            {
                // Any non-null list opens this element, so an empty list gives an empty ItemIds
                // element. It uses the literal prefix m.
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact OccurrenceItemId, RecurringMasterItemId, RecurringMasterItemIdRanges and ItemId types are written, and others are silently
                // skipped. Each id keeps its position in the list.
                foreach (BaseItemId itemId in request.ItemIds)
                {
                    // At most one branch can match each id, since each compares the exact runtime
                    // type. A null entry throws NullReferenceException at GetType.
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
                    if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
                    {
                        this.recurringMasterItemIdRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
                    }
                    if (itemId.GetType() == typeof(ItemId))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (ItemId)itemId);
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
