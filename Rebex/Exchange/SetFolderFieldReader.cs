/*
 * Fills a SetFolderFieldType from XML by checking each node at the current level by local name.
 * Folder, TasksFolder, CalendarFolder, ContactsFolder and SearchFolder elements are parsed by
 * their own cached readers into target.Folder, so only the last folder element read remains. Any
 * other node goes, with the same target, to a shared FolderChangeDescriptionReader obtained once
 * in the constructor.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
	internal class SetFolderFieldReader : XmlObjectReader<SetFolderFieldType>
	{
		private FolderChangeDescriptionReader baseReader;
		private FolderReader folderReader;
		private TasksFolderReader tasksFolderReader;
		private CalendarFolderReader calendarFolderReader;
		private ContactsFolderReader contactsFolderReader;
		private SearchFolderReader searchFolderReader;
		public SetFolderFieldReader(string name) : base(name)
		{
			this.baseReader = FolderChangeDescriptionReader.GetReader(null);
		}
		/// <summary>
		/// Looks up the reader cached under this name and, only when none is found, creates and
		/// registers a new one.
		/// </summary>
		public static SetFolderFieldReader GetReader(string name)
		{
			SetFolderFieldReader a = XmlReaderCache.Find<SetFolderFieldReader>(name);
			if (a == null)
			{
				a = new SetFolderFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, SetFolderFieldType target)
		{
			// When the reader is at its start, it is moved onto a node before NodeType is checked.
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				// Both element and attribute nodes are dispatched by local name.
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					if (name == "Folder")
					{
						folderReader = FolderReader.GetReader("Folder");
						// ReadSubtree limits the folder reader to this element; SkipToEndElement
						// then brings the outer reader to that element's end so the loop continues
						// from there.
						target.Folder = folderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Folder");
					}
					else if (name == "TasksFolder")
					{
						tasksFolderReader = TasksFolderReader.GetReader("TasksFolder");
						target.Folder = tasksFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "TasksFolder");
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
					else if (name == "SearchFolder")
					{
						searchFolderReader = SearchFolderReader.GetReader("SearchFolder");
						target.Folder = searchFolderReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SearchFolder");
					}
					else
					{
						// Remaining names are read by baseReader against this same target and
						// XmlReader.
						this.baseReader.Read(reader, target);
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// HasMoreNodes is checked only after any advance, so the loop condition reflects
				// the reader's new position.
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
