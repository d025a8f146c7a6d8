using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-path element into an CreateFolderPathType: a parent folder id and the folder list under
	/// RelativeFolderPath.
	/// </summary>
	internal class CreateFolderPathRequestReader : XmlObjectReader<CreateFolderPathType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private TargetFolderIdReader parentFolderReader;
		private CalendarFolderReader calendarFolderReader;
		private FolderReader folderReader;
		private TasksFolderReader tasksFolderReader;
		private ContactsFolderReader contactsFolderReader;
		private SearchFolderReader searchFolderReader;

		public CreateFolderPathRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static CreateFolderPathRequestReader GetReader(String elementName)
		{
			CreateFolderPathRequestReader instance = XmlReaderCache.Find<CreateFolderPathRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateFolderPathRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CreateFolderPathType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ParentFolderId":
						{
							parentFolderReader = TargetFolderIdReader.GetReader("ParentFolderId");
							target.ParentFolderId = parentFolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ParentFolderId");
							break;
						}

						case "RelativeFolderPath":
						{
							XmlReader foldersReader = reader.ReadSubtree();
							// The five folder kinds are cast to BaseFolder and stored together in
							// document order, so path order is preserved.
							List<BaseFolder> folders = new List<BaseFolder>();
							while (HasSubtreeNodes(foldersReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Folder elements with other names are ignored and do not
									// shorten or break the path.
									switch(foldersReader.LocalName)
									{
										case "CalendarFolder":
										{
											calendarFolderReader = CalendarFolderReader.GetReader("CalendarFolder");
											folders.Add(calendarFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "CalendarFolder");
											break;
										}

										case "Folder":
										{
											folderReader = FolderReader.GetReader("Folder");
											folders.Add(folderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "Folder");
											break;
										}

										case "TasksFolder":
										{
											tasksFolderReader = TasksFolderReader.GetReader("TasksFolder");
											folders.Add(tasksFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "TasksFolder");
											break;
										}

										case "ContactsFolder":
										{
											contactsFolderReader = ContactsFolderReader.GetReader("ContactsFolder");
											folders.Add(contactsFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "ContactsFolder");
											break;
										}

										case "SearchFolder":
										{
											searchFolderReader = SearchFolderReader.GetReader("SearchFolder");
											folders.Add(searchFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "SearchFolder");
											break;
										}
									}
								}
								Advance(foldersReader);
							}
							// RelativeFolderPath is replaced as a whole each time RelativeFolderPath is read. An
							// empty path gives an empty array.
							target.RelativeFolderPath = folders.ToArray();
							break;
						}

						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				if (NeedsAdvance)
					Advance(reader);
			} while (HasMoreNodes(reader));
		}
	} // (class) CreateFolderPathRequestReader
} // (ns) Rebex.Exchange
