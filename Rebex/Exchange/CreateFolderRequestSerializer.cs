/*
 * Writes a create-folder request as XML. It opens an optional wrapper element, adds the shared
 * request content, then an optional ParentFolderId and an optional Folders list. Each folder goes
 * to a writer chosen by its exact runtime type and is written under that type's element name. The
 * writer fields hold only the last writer fetched, because each is fetched right before its use.
 */
using System.Xml;

namespace Rebex.Exchange
{
    internal class CreateFolderRequestSerializer : XmlObjectWriter<CreateFolderType>
    {
        private BaseRequestXmlWriter requestSerializer;

        private TargetFolderIdWriter folderIdSerializer;

        private FolderXmlWriter folderSerializer;

        private ContactsFolderXmlWriter contactsFolderSerializer;

        private CalendarFolderXmlWriter calendarFolderSerializer;

        private SearchFolderXmlWriter searchFolderSerializer;

        private TasksFolderXmlWriter tasksFolderSerializer;

        public CreateFolderRequestSerializer(string elementName, string xmlNamespace)
		: base(elementName, xmlNamespace)
		{
            // This writer is obtained with a null element name, so it adds no wrapper and its
            // output joins this writer's element.
            this.requestSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
        }

        public static CreateFolderRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
            // The key is namespace + "/" + element name, so two different element names in one
            // namespace get separate cached instances.
            CreateFolderRequestSerializer serializer = XmlWriterCache.Find<CreateFolderRequestSerializer>(xmlNamespace + "/" + elementName);
            if (serializer == null)
            {
                serializer = new CreateFolderRequestSerializer(elementName, xmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }

        public override void Write(XmlWriter writer, CreateFolderType request)
		{
            if (base.ElementName != null)
            {
                // A null ElementName skips the wrapper, and the matching check at the end skips
                // its close, so the elements stay balanced.
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(base.XmlNamespace), base.ElementName, base.XmlNamespace);
            }
            // Shared request content comes first, then ParentFolderId, then Folders; the block
            // order is the XML order.
            this.requestSerializer.Write(writer, request);
            if (request.ParentFolderId != null)
            {
                // ParentFolderId is written in the messages namespace, while each folder below it
                // uses the types namespace.
                this.folderIdSerializer = TargetFolderIdWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                this.folderIdSerializer.Write(writer, request.ParentFolderId);
            }
            if (request.Folders != null)
            {
                // Any non-null list opens this element, so an empty list gives an empty Folders
                // element. It uses the literal prefix m.
                writer.WriteStartElement("m", "Folders", "http://schemas.microsoft.com/exchange/services/2006/messages");
                // Only the exact types Folder, ContactsFolder, CalendarFolder, SearchFolder and TasksFolder are written, each as its own
                // folder kind. A folder of any other type is skipped without an error, so it is
                // never created.
                foreach (BaseFolder folder in request.Folders)
                {
                    // Exact type comparison means at most one branch matches per folder. A null
                    // entry throws NullReferenceException at GetType.
                    if (folder.GetType() == typeof(Folder))
                    {
                        this.folderSerializer = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.folderSerializer.Write(writer, (Folder)folder);
                    }
                    if (folder.GetType() == typeof(ContactsFolder))
                    {
                        this.contactsFolderSerializer = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.contactsFolderSerializer.Write(writer, (ContactsFolder)folder);
                    }
                    if (folder.GetType() == typeof(CalendarFolder))
                    {
                        this.calendarFolderSerializer = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.calendarFolderSerializer.Write(writer, (CalendarFolder)folder);
                    }
                    if (folder.GetType() == typeof(SearchFolder))
                    {
                        this.searchFolderSerializer = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.searchFolderSerializer.Write(writer, (SearchFolder)folder);
                    }
                    if (folder.GetType() == typeof(TasksFolder))
                    {
                        this.tasksFolderSerializer = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
                        this.tasksFolderSerializer.Write(writer, (TasksFolder)folder);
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
