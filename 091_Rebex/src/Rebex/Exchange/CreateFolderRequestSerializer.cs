using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a create-folders request: the parent folder, then the new folders in list order.
    /// </summary>
    internal class CreateFolderRequestSerializer : XmlObjectWriter<TFY>
    {
        private TNW requestSerializer;

        private TYW folderIdSerializer;

        private CTW folderSerializer;

        private MAW contactsFolderSerializer;

        private HAW calendarFolderSerializer;

        private YTW searchFolderSerializer;

        private WTW tasksFolderSerializer;

        public CreateFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
        }

        public static CreateFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            CreateFolderRequestSerializer serializer = XmlWriterCache.Find<CreateFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CreateFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, TFY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.WE(writer, request);
            // The parent folder comes before Folders and is left out when null.
            if (request.VR != null)
            {
                this.folderIdSerializer = TYW.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.VR);
            }
            if (request.CK != null)
            {
                writer.WriteStartElement("m", "Folders", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact types JKY, AKY, MQY, QKY and RKY are written, each as its own
                // folder kind. A folder of any other type is skipped without an error, so it is
                // never created.
                foreach (XQY folder in request.CK)
                {
                    if (folder.GetType() == typeof(JKY))
                    {
                        this.folderSerializer = CTW.YE("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderSerializer.Write(writer, (JKY)folder);
                    }
                    if (folder.GetType() == typeof(AKY))
                    {
                        this.contactsFolderSerializer = MAW.YE("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.contactsFolderSerializer.Write(writer, (AKY)folder);
                    }
                    if (folder.GetType() == typeof(MQY))
                    {
                        this.calendarFolderSerializer = HAW.YE("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.calendarFolderSerializer.Write(writer, (MQY)folder);
                    }
                    if (folder.GetType() == typeof(QKY))
                    {
                        this.searchFolderSerializer = YTW.YE("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.searchFolderSerializer.Write(writer, (QKY)folder);
                    }
                    if (folder.GetType() == typeof(RKY))
                    {
                        this.tasksFolderSerializer = WTW.YE("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.tasksFolderSerializer.Write(writer, (RKY)folder);
                    }
                }
                // An empty list writes an empty Folders element.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
