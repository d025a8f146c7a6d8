using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes an update-items request: the resolution and disposition options, the folder to save
    /// into, then the item changes.
    /// </summary>
    internal class UpdateItemRequestSerializer : XmlObjectWriter<IBY>
    {
        private TNW requestSerializer;

        private TYW folderIdSerializer;

        private ItemChangeSerializer itemChangeSerializer;

        public UpdateItemRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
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

        public override void Write(XmlWriter writer, IBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.WE(writer, request);
            // ConflictResolution is always written; the options after it depend on their flags.
            ValueWriter.Write(writer, (Enum)request.SQ, "ConflictResolution", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            // Each flag decides on its own whether its value is written, and a value whose flag is
            // false is left out.
            if (request.ZQ)
            {
                ValueWriter.Write(writer, (Enum)request.VQ, "MessageDisposition", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.PQ)
            {
                ValueWriter.Write(writer, (Enum)request.HQ, "SendMeetingInvitationsOrCancellations", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            if (request.UQ)
            {
                ValueWriter.Write(writer, request.MW, "SuppressReadReceipts", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
            }
            // The save folder is written before ItemChanges and is left out when null.
            if (request.DQ != null)
            {
                this.folderIdSerializer = TYW.YE("SavedItemFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.DQ);
            }
            if (request.EQ != null)
            {
                writer.WriteStartElement("m", "ItemChanges", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Every element of the list is written as an ItemChange, with no type filter. An
                // empty list writes an empty ItemChanges element.
                foreach (ZVY change in request.EQ)
                {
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
