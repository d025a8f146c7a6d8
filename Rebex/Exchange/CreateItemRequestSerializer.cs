/*
 * Writes a create-item request as XML. After an optional wrapper and the shared request content,
 * it adds the MessageDisposition and SendMeetingInvitations attributes when their Specified flags
 * are set. It then writes an optional SavedItemFolderId and hands the Items array, whole, to an
 * items writer.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class CreateItemRequestSerializer : XmlObjectWriter<CreateItemType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private ArrayOfItemsXmlWriter itemsSerializer;

        public CreateItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it adds no wrapper and writes
            // into this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static CreateItemRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            CreateItemRequestSerializer serializer = XmlWriterCache.Find<CreateItemRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CreateItemRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, CreateItemType request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.Write(writer, request);
            // The attribute is written only when the Specified flag is true; otherwise the
            // MessageDisposition value is ignored even if it was set. The (Enum) conversion passes
            // the value as System.Enum.
            if (request.MessageDispositionSpecified)
            {
                ValueWriter.Write(writer, (Enum)request.MessageDisposition, "MessageDisposition", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // Both attribute writes come before SavedItemFolderId and Items, because XmlWriter
            // cannot add an attribute to an element once its content has started.
            if (request.SendMeetingInvitationsSpecified)
            {
                ValueWriter.Write(writer, (Enum)request.SendMeetingInvitations, "SendMeetingInvitations", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.SavedItemFolderId != null)
            {
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("SavedItemFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.SavedItemFolderId);
            }
            if (request.Items != null)
            {
                // The Items array is passed whole; how each item is written is left to
                // ArrayOfItemsXmlWriter.
                this.itemsSerializer = ArrayOfItemsXmlWriter.GetWriter("Items", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.itemsSerializer.Write(writer, request.Items);
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
