/*
 * Serializes a folder field change. It opens an optional wrapper element, has the folder change
 * description serializer write the shared part, writes the attached folder with the writer for its
 * exact runtime type, and closes the wrapper. All writers come from a cache searched by namespace
 * and element name.
 */
using System.Xml;
namespace Rebex.Exchange
{
	internal class SetFolderFieldWriter : XmlObjectWriter<SetFolderFieldType>
	{
		private FolderChangeDescriptionSerializer baseWriter;
		private FolderXmlWriter folderWriter;
		private TasksFolderXmlWriter tasksFolderWriter;
		private CalendarFolderXmlWriter calendarFolderWriter;
		private ContactsFolderXmlWriter contactsFolderWriter;
		private SearchFolderXmlWriter searchFolderWriter;
		public SetFolderFieldWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = FolderChangeDescriptionSerializer.GetInstance(null, xmlNamespace);
		}
		public static SetFolderFieldWriter GetWriter(string elementName, string xmlNamespace)
		{
			SetFolderFieldWriter instance = XmlWriterCache.Find<SetFolderFieldWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SetFolderFieldWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, SetFolderFieldType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The shared change description is written before any folder, so it comes first inside
			// the wrapper element.
			baseWriter.Write(writer, value);
			if (value.Folder != null)
			{
				// GetType() equality matches exact types only, so a subclass of one of these
				// folder types matches none of the checks and no folder element is written.
				if (value.Folder.GetType() == typeof(Folder))
				{
					// Each branch fetches its writer on every call, using a fixed element name and
					// the Exchange types namespace. It stores the writer in a field that only this
					// branch reads.
					folderWriter = FolderXmlWriter.GetWriter("Folder", "http://schemas.microsoft.com/exchange/services/2006/types");
					folderWriter.Write(writer, (Folder)value.Folder);
				}
				if (value.Folder.GetType() == typeof(TasksFolder))
				{
					tasksFolderWriter = TasksFolderXmlWriter.GetWriter("TasksFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					tasksFolderWriter.Write(writer, (TasksFolder)value.Folder);
				}
				if (value.Folder.GetType() == typeof(CalendarFolder))
				{
					calendarFolderWriter = CalendarFolderXmlWriter.GetWriter("CalendarFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarFolderWriter.Write(writer, (CalendarFolder)value.Folder);
				}
				if (value.Folder.GetType() == typeof(ContactsFolder))
				{
					contactsFolderWriter = ContactsFolderXmlWriter.GetWriter("ContactsFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					contactsFolderWriter.Write(writer, (ContactsFolder)value.Folder);
				}
				if (value.Folder.GetType() == typeof(SearchFolder))
				{
					searchFolderWriter = SearchFolderXmlWriter.GetWriter("SearchFolder", "http://schemas.microsoft.com/exchange/services/2006/types");
					searchFolderWriter.Write(writer, (SearchFolder)value.Folder);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
