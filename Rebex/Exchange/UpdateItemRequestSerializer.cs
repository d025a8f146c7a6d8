/*
 * Writes an update-item request as XML. After an optional wrapper and the shared request content,
 * it writes ConflictResolution and up to three optional attributes. It then writes an optional
 * SavedItemFolderId and an optional ItemChanges list. Every change goes through the single
 * ItemChange serializer, with no dispatch by runtime type.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class UpdateItemRequestSerializer : XmlObjectWriter<UpdateItemType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private ItemChangeSerializer itemChangeSerializer;

        public UpdateItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it opens no wrapper and writes
            // into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static UpdateItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            UpdateItemRequestSerializer serializer = XmlWriterCache.Find<UpdateItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new UpdateItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, UpdateItemType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // ConflictResolution has no Specified flag, so it is written on every call, including
            // when it holds its enum default.
            ValueWriter.Write(writer, (Enum)request.ConflictResolution, "ConflictResolution", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            // MessageDisposition, SendMeetingInvitationsOrCancellations and SuppressReadReceipts
            // are each written only when their own Specified flag is true.
            if (request.MessageDispositionSpecified)
            {
                ValueWriter.Write(writer, (Enum)request.MessageDisposition, "MessageDisposition", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.SendMeetingInvitationsOrCancellationsSpecified)
            {
                ValueWriter.Write(writer, (Enum)request.SendMeetingInvitationsOrCancellations, "SendMeetingInvitationsOrCancellations", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.SuppressReadReceiptsSpecified)
            {
                ValueWriter.Write(writer, request.SuppressReadReceipts, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // Every attribute write must stay above this point, because XmlWriter cannot add an
            // attribute once SavedItemFolderId or ItemChanges has started element content.
            if (request.SavedItemFolderId != null)
            {
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("SavedItemFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.SavedItemFolderId);
            }
            if (request.ItemChanges != null)
            {
                // This element is opened for any non-null list and uses the literal prefix m.
                writer.WriteStartElement("m", "ItemChanges", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ItemChangeType change in request.ItemChanges)
                {
                    // This is fetched on each pass and returns the writer for the same name and
                    // namespace, so every change uses the ItemChange element name.
                    this.itemChangeSerializer = ItemChangeSerializer.GetInstance("ItemChange", "http://schemas.microsoft.com/exchange/services/2006/types");
                    this.itemChangeSerializer.Write(writer, change);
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
