using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes an update of an item held among recoverable items: the item id, the field updates,
    /// the attachments and, optionally, MakeItemImmutable.
    /// </summary>
    internal class UpdateItemInRecoverableItemsRequestSerializer : XmlObjectWriter<PBY>
    {
        private BaseRequestXmlWriter requestSerializer;

        private ItemIdXmlWriter itemIdSerializer;

        private ItemChangeDescriptionSerializer appendToItemFieldSerializer;

        private DeleteItemFieldSerializer deleteItemFieldSerializer;

        private SetItemFieldSerializer setItemFieldSerializer;

        private ItemAttachmentXmlWriter itemAttachmentSerializer;

        private FileAttachmentXmlWriter fileAttachmentSerializer;

        public UpdateItemInRecoverableItemsRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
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

        /// <summary>
        /// The elements come out in the order of the steps below.
        /// </summary>
        public override void Write(XmlWriter writer, PBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            if (request.ItemId != null)
            {
                // This ItemId goes in the messages namespace, unlike the ItemIds inside lists,
                // which use the types namespace.
                this.itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemIdSerializer.Write(writer, request.ItemId);
            }
            if (request.Updates != null)
            {
                writer.WriteStartElement("m", "Updates", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact IVY, DZY and CZY types are written, as append, delete and set;
                // any other update is skipped. An empty list writes an empty Updates element.
                foreach (PVY update in request.Updates)
                {
                    if (update.GetType() == typeof(IVY))
                    {
                        this.appendToItemFieldSerializer = ItemChangeDescriptionSerializer.GetInstance("AppendToItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.appendToItemFieldSerializer.Write(writer, (IVY)update);
                    }
                    if (update.GetType() == typeof(DZY))
                    {
                        this.deleteItemFieldSerializer = DeleteItemFieldSerializer.GetWriter("DeleteItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.deleteItemFieldSerializer.Write(writer, (DZY)update);
                    }
                    if (update.GetType() == typeof(CZY))
                    {
                        this.setItemFieldSerializer = SetItemFieldSerializer.GetWriter("SetItemField", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.setItemFieldSerializer.Write(writer, (CZY)update);
                    }
                }
                writer.WriteEndElement();
            }
            if (request.Attachments != null)
            {
                writer.WriteStartElement("m", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact BWY and PWY types are written, as an item or a file attachment;
                // others are skipped.
                foreach (HWY attachment in request.Attachments)
                {
                    if (attachment.GetType() == typeof(BWY))
                    {
                        this.itemAttachmentSerializer = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.itemAttachmentSerializer.Write(writer, (BWY)attachment);
                    }
                    if (attachment.GetType() == typeof(PWY))
                    {
                        this.fileAttachmentSerializer = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.fileAttachmentSerializer.Write(writer, (PWY)attachment);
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
