/*
 * Writes a create-folder-path request as XML. It opens an optional wrapper element, adds the
 * shared request content, then an optional ParentFolderId and an optional RelativeFolderPath list
 * of folders. Each folder in the path goes to a writer chosen by its exact runtime type, and its
 * element name follows that type. The writer fields hold only the writer fetched last, since each
 * one is fetched again right before use.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class CreateFolderPathRequestSerializer : XmlObjectWriter<CreateFolderPathType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private CalendarFolderXmlWriter calendarFolderSerializer;

        private FolderXmlWriter folderSerializer;

        private TasksFolderXmlWriter tasksFolderSerializer;

        private ContactsFolderXmlWriter contactsFolderSerializer;

        private SearchFolderXmlWriter searchFolderSerializer;

        public CreateFolderPathRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it opens no wrapper; its output
            // joins this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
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

        public override void Write(XmlWriter writer, CreateFolderPathType request)
		{
            // A null ElementName opens no wrapper, and the check at the end mirrors this one so
            // start and end elements stay balanced.
            if (base.ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // The shared request content is written first, then ParentFolderId, then
            // RelativeFolderPath. Moving these blocks changes the order of the emitted XML.
            this.requestSerializer.Write(writer, request);
            if (request.ParentFolderId != null)
            {
                // ParentFolderId is written in the messages namespace, while the folders inside
                // the path use the types namespace.
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.ParentFolderId);
            }
            if (request.RelativeFolderPath != null)
            {
                // Any non-null list opens this element, so an empty path still writes an empty
                // RelativeFolderPath element. The prefix m is literal here, not taken from
                // XmlNamespacePrefixes.
                writer.WriteStartElement("m", "RelativeFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact types CalendarFolder, Folder, TasksFolder, ContactsFolder and SearchFolder are written, as the calendar,
                // plain, tasks, contacts and search folder kinds. A folder of any other type is
                // skipped, which drops a step from the path.
                foreach (BaseFolder folder in request.RelativeFolderPath)
                {
                    // Folders are written in list order. At most one branch can match each folder,
                    // and a null entry throws NullReferenceException at GetType.
                    if (folder.GetType() == typeof(CalendarFolder))
                    {
                        this.calendarFolderSerializer = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.calendarFolderSerializer.Write(writer, (CalendarFolder)folder);
                    }
                    if (folder.GetType() == typeof(Folder))
                    {
                        this.folderSerializer = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderSerializer.Write(writer, (Folder)folder);
                    }
                    if (folder.GetType() == typeof(TasksFolder))
                    {
                        this.tasksFolderSerializer = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.tasksFolderSerializer.Write(writer, (TasksFolder)folder);
                    }
                    if (folder.GetType() == typeof(ContactsFolder))
                    {
                        this.contactsFolderSerializer = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.contactsFolderSerializer.Write(writer, (ContactsFolder)folder);
                    }
                    if (folder.GetType() == typeof(SearchFolder))
                    {
                        this.searchFolderSerializer = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.searchFolderSerializer.Write(writer, (SearchFolder)folder);
                    }
                }
                // This closes RelativeFolderPath before the optional wrapper is closed.
                writer.WriteEndElement();
            }
            if (base.ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
