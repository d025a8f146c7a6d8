using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a get-items request: the item shape, then the item ids to fetch.
    /// </summary>
    internal class GetItemRequestSerializer : XmlObjectWriter<FBY>
    {
        private TNW requestSerializer;

        private BLW itemShapeSerializer;

        private PPC occurrenceItemIdSerializer;

        private HPC recurringMasterItemIdSerializer;

        private XPC recurringMasterItemIdRangesSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        public GetItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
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
            this.requestSerializer.WE(writer, request);
            // The shape is left out when null.
            if (request.EW != null)
            {
                this.itemShapeSerializer = BLW.YE("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemShapeSerializer.Write(writer, request.EW);
            }
            if (request.YW != null)
            {
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact CMW, DMW, AMW and MXW types are written, and others are silently
                // skipped. Each id keeps its position in the list.
                foreach (XXW itemId in request.YW)
                {
                    if (itemId.GetType() == typeof(CMW))
                    {
                        this.occurrenceItemIdSerializer = PPC.YE("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdSerializer.Write(writer, (CMW)itemId);
                    }
                    if (itemId.GetType() == typeof(DMW))
                    {
                        this.recurringMasterItemIdSerializer = HPC.YE("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdSerializer.Write(writer, (DMW)itemId);
                    }
                    if (itemId.GetType() == typeof(AMW))
                    {
                        this.recurringMasterItemIdRangesSerializer = XPC.YE("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.recurringMasterItemIdRangesSerializer.Write(writer, (AMW)itemId);
                    }
                    if (itemId.GetType() == typeof(MXW))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (MXW)itemId);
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
