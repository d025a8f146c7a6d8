/*
 * Writes a request that updates an item in recoverable items. After an optional wrapper and the
 * shared request content, it writes an optional ItemId and an Updates list dispatched by exact
 * type. Then come an Attachments list dispatched by exact type and, when flagged,
 * MakeItemImmutable. The update and attachment writers are obtained through three different
 * factory methods: GetInstance, GetWriter and GetObjectXmlWriter.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class UpdateItemInRecoverableItemsRequestSerializer : XmlObjectWriter<UpdateItemInRecoverableItemsType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        /// <summary>
        /// This field holds the writer used for AppendToItemField entries. Its declared type is the
        /// general item-change-description serializer, which is obtained through GetInstance rather
        /// than GetWriter.
        /// </summary>
        private ItemChangeDescriptionSerializer appendToItemFieldSerializer;

        private DeleteItemFieldSerializer deleteItemFieldSerializer;

        private SetItemFieldSerializer setItemFieldSerializer;

        private ItemAttachmentXmlWriter itemAttachmentSerializer;

        private FileAttachmentXmlWriter fileAttachmentSerializer;

        public UpdateItemInRecoverableItemsRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it adds no wrapper and writes
            // into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static UpdateItemInRecoverableItemsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            UpdateItemInRecoverableItemsRequestSerializer serializer = XmlWriterCache.Find<UpdateItemInRecoverableItemsRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new UpdateItemInRecoverableItemsRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, UpdateItemInRecoverableItemsType request)
		{
            // A null ElementName skips this wrapper, and the matching check at the end skips its
            // close.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The order is shared request content, ItemId, Updates, Attachments, then
            // MakeItemImmutable; moving a block reorders the XML.
            this.requestSerializer.Write(writer, request);
            if (request.ItemId != null)
            {
                // ItemId is written in the messages namespace here, while the update and
                // attachment entries below use the types namespace.
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemIdSerializer.Write(writer, request.ItemId);
            }
            if (request.Updates != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m.
                writer.WriteStartElement("m", "Updates", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact AppendToItemFieldType, DeleteItemFieldType and SetItemFieldType types are written, as append, delete and set;
                // any other update is skipped. An empty list writes an empty Updates element.
                foreach (ItemChangeDescriptionType update in request.Updates)
                {
                    // At most one branch matches each update, because each compares the exact
                    // runtime type. A null entry throws NullReferenceException at GetType.
                    if (update.GetType() == typeof(AppendToItemFieldType))
                    {
                        this.appendToItemFieldSerializer = ItemChangeDescriptionSerializer.GetInstance("AppendToItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.appendToItemFieldSerializer.Write(writer, (AppendToItemFieldType)update);
                    }
                    if (update.GetType() == typeof(DeleteItemFieldType))
                    {
                        this.deleteItemFieldSerializer = DeleteItemFieldSerializer.GetWriter("DeleteItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.deleteItemFieldSerializer.Write(writer, (DeleteItemFieldType)update);
                    }
                    if (update.GetType() == typeof(SetItemFieldType))
                    {
                        this.setItemFieldSerializer = SetItemFieldSerializer.GetWriter("SetItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.setItemFieldSerializer.Write(writer, (SetItemFieldType)update);
                    }
                }
                writer.WriteEndElement();
            }
            if (request.Attachments != null)
            {
                // Any non-null list opens this element, so an empty list gives an empty
                // Attachments element. It uses the literal prefix m.
                writer.WriteStartElement("m", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact ItemAttachment and FileAttachment types are written, as an item or a file attachment;
                // others are skipped.
                foreach (EwsAttachment attachment in request.Attachments)
                {
                    // Attachments are written in list order. A null entry throws
                    // NullReferenceException at GetType, and at most one branch matches each
                    // attachment.
                    if (attachment.GetType() == typeof(ItemAttachment))
                    {
                        // Attachment writers come from GetObjectXmlWriter rather than GetWriter or
                        // GetInstance, and are fetched by name right before use.
                        this.itemAttachmentSerializer = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemAttachmentSerializer.Write(writer, (ItemAttachment)attachment);
                    }
                    if (attachment.GetType() == typeof(FileAttachment))
                    {
                        this.fileAttachmentSerializer = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.fileAttachmentSerializer.Write(writer, (FileAttachment)attachment);
                    }
                }
                writer.WriteEndElement();
            }
            // MakeItemImmutable is written only when this flag is true, and uses XmlValueKind.Element like
            // ReturnNewItemIds does.
            if (request.MakeItemImmutableSpecified)
            {
                ValueWriter.Write(writer, request.MakeItemImmutable, "MakeItemImmutable", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
