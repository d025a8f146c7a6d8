/*
 * Fills an AppendToFolderFieldType from XML by checking each node at the current level by local
 * name. A TasksFolder, Folder, SearchFolder, CalendarFolder or ContactsFolder element is parsed by
 * the matching folder reader into target.Folder. Any other element or attribute goes, with the
 * same target, to a shared FolderChangeDescriptionReader. Readers are cached per name through
 * XmlReaderCache, so GetReader hands out a shared instance.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
	internal class AppendToFolderFieldReader : XmlObjectReader<AppendToFolderFieldType>
	{
		/// <summary>
		/// Obtained once in the constructor with a null name, then reused for every node the folder
		/// branches don't claim.
		/// </summary>
		private FolderChangeDescriptionReader baseReader;
		/// <summary>
		/// Each folder field holds only the reader fetched for the latest matching element, since
		/// every match fetches it again from the cache.
		/// </summary>
		private TasksFolderReader tasksFolderReader;
		private FolderReader folderReader;
		private SearchFolderReader searchFolderReader;
		private CalendarFolderReader calendarFolderReader;
		private ContactsFolderReader contactsFolderReader;
		public AppendToFolderFieldReader(string name) : base(name)
		{
			this.baseReader = FolderChangeDescriptionReader.GetReader(null);
		}
		/// <summary>
		/// Returns the cached reader for this name, creating and registering a new one only when
		/// the lookup returns null.
		/// </summary>
		public static AppendToFolderFieldReader GetReader(string name)
		{
			AppendToFolderFieldReader a = XmlReaderCache.Find<AppendToFolderFieldReader>(name);
			if (a == null)
			{
				a = new AppendToFolderFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, AppendToFolderFieldType target)
		{
			// When the reader is at its start, it is moved onto a node before the loop inspects
			// NodeType.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// All five folder kinds write target.Folder, so a second folder element replaces
					// the first.
					if (name == "TasksFolder")
					{
						tasksFolderReader = TasksFolderReader.GetReader("TasksFolder");
						// ReadSubtree gives the folder reader a separate reader bounded to this
						// element; SkipToEndElement is then called with the same name to bring the
						// outer reader in line with the element's end.
						target.Folder = tasksFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TasksFolder");
					}
					else if (name == "Folder")
					{
						folderReader = FolderReader.GetReader("Folder");
						target.Folder = folderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Folder");
					}
					else if (name == "SearchFolder")
					{
						searchFolderReader = SearchFolderReader.GetReader("SearchFolder");
						target.Folder = searchFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SearchFolder");
					}
					else if (name == "CalendarFolder")
					{
						calendarFolderReader = CalendarFolderReader.GetReader("CalendarFolder");
						target.Folder = calendarFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "CalendarFolder");
					}
					else if (name == "ContactsFolder")
					{
						contactsFolderReader = ContactsFolderReader.GetReader("ContactsFolder");
						target.Folder = contactsFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ContactsFolder");
					}
					else
					{
						// Unmatched names are read by baseReader on the same XmlReader and target,
						// so it consumes the node in place.
						this.baseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
