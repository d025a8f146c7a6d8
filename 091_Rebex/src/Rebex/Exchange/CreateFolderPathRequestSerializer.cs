using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a request that creates a path of folders under a parent. Each folder in the list is
    /// written as a step of RelativeFolderPath, in list order.
    /// </summary>
    internal class CreateFolderPathRequestSerializer : XmlObjectWriter<XBY>
    {
        private TNW requestSerializer;

        private TYW folderIdSerializer;

        private HAW calendarFolderSerializer;

        private CTW folderSerializer;

        private WTW tasksFolderSerializer;

        private MAW contactsFolderSerializer;

        private YTW searchFolderSerializer;

        public CreateFolderPathRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            this.requestSerializer = TNW.YE(null, xmlNamespace);
        }

        public static CreateFolderPathRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            CreateFolderPathRequestSerializer serializer = XmlWriterCache.Find<CreateFolderPathRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CreateFolderPathRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        /// <summary>
        /// The parent folder comes before the path in the output.
        /// </summary>
        public override void Write(XmlWriter writer, XBY request)
		{
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            this.requestSerializer.WE(writer, request);
            // The parent folder is left out when null.
            if (request.VR != null)
            {
                this.folderIdSerializer = TYW.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.VR);
            }
            if (request.XQ != null)
            {
                writer.WriteStartElement("m", "RelativeFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact types MQY, JKY, RKY, AKY and QKY are written, as the calendar,
                // plain, tasks, contacts and search folder kinds. A folder of any other type is
                // skipped, which drops a step from the path.
                foreach (XQY folder in request.XQ)
                {
                    if (folder.GetType() == typeof(MQY))
                    {
                        this.calendarFolderSerializer = HAW.YE("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.calendarFolderSerializer.Write(writer, (MQY)folder);
                    }
                    if (folder.GetType() == typeof(JKY))
                    {
                        this.folderSerializer = CTW.YE("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderSerializer.Write(writer, (JKY)folder);
                    }
                    if (folder.GetType() == typeof(RKY))
                    {
                        this.tasksFolderSerializer = WTW.YE("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.tasksFolderSerializer.Write(writer, (RKY)folder);
                    }
                    if (folder.GetType() == typeof(AKY))
                    {
                        this.contactsFolderSerializer = MAW.YE("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.contactsFolderSerializer.Write(writer, (AKY)folder);
                    }
                    if (folder.GetType() == typeof(QKY))
                    {
                        this.searchFolderSerializer = YTW.YE("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.searchFolderSerializer.Write(writer, (QKY)folder);
                    }
                }
                // An empty list writes an empty RelativeFolderPath element.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
