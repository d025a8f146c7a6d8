/*
 * Writes an archive-item request as XML. It opens an optional wrapper element, adds the shared
 * request content from a base writer, then writes an optional ArchiveSourceFolderId and an ItemIds
 * list. Each id in the list goes to a per-kind writer chosen by its exact runtime type.
 * GetInstance hands out one cached instance per namespace and element name.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class ArchiveItemRequestSerializer : XmlObjectWriter<ArchiveItemType>
    {
        /// <summary>
        /// The constructor obtains this with a null element name, in the same way that this class's
        /// Write skips its own wrapper when ElementName is null.
        /// </summary>
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        private OccurrenceItemIdXmlWriter occurrenceItemIdSerializer;

        private RecurringMasterItemIdXmlWriter recurringMasterItemIdSerializer;

        private RecurringMasterItemIdRangesXmlWriter recurringMasterItemIdRangesSerializer;

        public ArchiveItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static ArchiveItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            // The cache key is namespace, slash, element name; for example, namespace N and
            // element ArchiveItem give "N/ArchiveItem". A null element name concatenates as empty
            // and gives "N/". On a miss a new writer is built and added, so later calls with the
            // same pair get that instance.
            ArchiveItemRequestSerializer serializer = XmlWriterCache.Find<ArchiveItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new ArchiveItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, ArchiveItemType request)
		{
            // With a null ElementName no wrapper is opened and the content joins the caller's open
            // element. The matching check at the end keeps start and end elements balanced.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            if (request.ArchiveSourceFolderId != null)
            {
                // This writer is fetched by name right before each use, so the field's earlier
                // value is never read.
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("ArchiveSourceFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.ArchiveSourceFolderId);
            }
            if (request.ItemIds != null)
            {
                // This element is opened for any non-null list, so an empty list still gives an
                // empty ItemIds element. It uses the literal prefix m rather than
                // XmlNamespacePrefixes.
                writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (BaseItemId itemId in request.ItemIds)
                {
                    // Ids are matched by exact runtime type, so at most one branch runs per id. An
                    // id of any other type, including a subclass, writes nothing, and a null entry
                    // throws NullReferenceException at GetType.
                    if (itemId.GetType() == typeof(ItemId))
                    {
                        this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemIdSerializer.Write(writer, (ItemId)itemId);
                    }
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
