using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a get-items request: the item shape, then the item ids to fetch.
    /// </summary>
    internal class GetItemRequestSerializer : XmlObjectWriter<FBY>
    {
        private BaseRequestXmlWriter requestSerializer;

        private ItemShapeXmlWriter itemShapeSerializer;

        private PPC occurrenceItemIdSerializer;

        private HPC recurringMasterItemIdSerializer;

        private XPC recurringMasterItemIdRangesSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        public GetItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static GetItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            GetItemRequestSerializer serializer = XmlWriterCache.Find<GetItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new GetItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The shape comes before the ids in the output.
        /// </summary>
        public override void Write(XmlWriter writer, FBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // The shape is left out when null.
            if (request.ItemShape != null)
            {
                this.itemShapeSerializer = ItemShapeXmlWriter.GetWriter("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemShapeSerializer.Write(writer, request.ItemShape);
            }
            if (request.ItemIds != null)
            {
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact CMW, DMW, AMW and ItemId types are written, and others are silently
                // skipped. Each id keeps its position in the list.
                foreach (XXW itemId in request.ItemIds)
                {
                    if (itemId.GetType() == typeof(CMW))
                    {
                        this.occurrenceItemIdSerializer = PPC.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdSerializer.Write(writer, (CMW)itemId);
                    }
                    if (itemId.GetType() == typeof(DMW))
                    {
                        this.recurringMasterItemIdSerializer = HPC.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdSerializer.Write(writer, (DMW)itemId);
                    }
                    if (itemId.GetType() == typeof(AMW))
                    {
                        this.recurringMasterItemIdRangesSerializer = XPC.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesSerializer.Write(writer, (AMW)itemId);
                    }
                    if (itemId.GetType() == typeof(ItemId))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (ItemId)itemId);
                    }
                }
                // An empty list still produces an empty ItemIds element.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
