using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a delete-items request: DeleteType, the optional flags, then the item ids.
    /// </summary>
    internal class DeleteItemRequestSerializer : XmlObjectWriter<HBY>
    {
        private TNW requestSerializer;

        private PPC occurrenceItemIdSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        private HPC recurringMasterItemIdSerializer;

        private XPC recurringMasterItemIdRangesSerializer;

        public DeleteItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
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

        /// <summary>
        /// The order of the steps fixes the order of the elements in the output.
        /// </summary>
        public override void Write(XmlWriter writer, HBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.WE(writer, request);
            // DeleteType is always written, with no flag guarding it, so the request must carry a
            // meaningful value for it.
            ValueWriter.Write(writer, (Enum)request.TQ, "DeleteType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            // Each optional value is written only when its paired flag is true. When the flag is
            // false the element is left out even if the value is set.
            if (request.RQ)
            {
                ValueWriter.Write(writer, (Enum)request.JQ, "SendMeetingCancellations", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.KQ)
            {
                ValueWriter.Write(writer, (Enum)request.QQ, "AffectedTaskOccurrences", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.UQ)
            {
                ValueWriter.Write(writer, request.MW, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.YW != null)
            {
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only exact CMW, MXW, DMW and AMW types produce output; ids of any other type are
                // skipped. An empty list still writes an empty ItemIds element.
                foreach (XXW itemId in request.YW)
                {
                    if (itemId.GetType() == typeof(CMW))
                    {
                        this.occurrenceItemIdSerializer = PPC.YE("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.occurrenceItemIdSerializer.Write(writer, (CMW)itemId);
                    }
                    if (itemId.GetType() == typeof(MXW))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (MXW)itemId);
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
                }
                // Closes ItemIds before the outer element is closed.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
