using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-creation element into a CreateFolderType: the parent folder id and the folders to create.
	/// </summary>
	internal class CreateFolderRequestReader : XmlObjectReader<CreateFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private TargetFolderIdReader parentFolderReader;
		private FolderReader folderReader;
		private ContactsFolderReader contactsFolderReader;
		private CalendarFolderReader calendarFolderReader;
		private SearchFolderReader searchFolderReader;
		private TasksFolderReader tasksFolderReader;

		public CreateFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static CreateFolderRequestReader GetReader(String elementName)
		{
			CreateFolderRequestReader instance = XmlReaderCache.Find<CreateFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CreateFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CreateFolderType target)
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

						case "Folders":
						{
							XmlReader foldersReader = reader.ReadSubtree();
							// The five folder kinds are cast to BaseFolder and kept in one array in
							// document order.
							List<BaseFolder> folders = new List<BaseFolder>();
							while (HasSubtreeNodes(foldersReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Folder elements with other names add no entry.
									switch(foldersReader.LocalName)
									{
										case "Folder":
										{
											folderReader = FolderReader.GetReader("Folder");
											folders.Add(folderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "Folder");
											break;
										}

										case "ContactsFolder":
										{
											contactsFolderReader = ContactsFolderReader.GetReader("ContactsFolder");
											folders.Add(contactsFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "ContactsFolder");
											break;
										}

										case "CalendarFolder":
										{
											calendarFolderReader = CalendarFolderReader.GetReader("CalendarFolder");
											folders.Add(calendarFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "CalendarFolder");
											break;
										}

										case "SearchFolder":
										{
											searchFolderReader = SearchFolderReader.GetReader("SearchFolder");
											folders.Add(searchFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "SearchFolder");
											break;
										}

										case "TasksFolder":
										{
											tasksFolderReader = TasksFolderReader.GetReader("TasksFolder");
											folders.Add(tasksFolderReader.Read(foldersReader.ReadSubtree()));
											SkipToEndElement(reader, "TasksFolder");
											break;
										}
									}
								}
								Advance(foldersReader);
							}
							// Folders is replaced whenever Folders is read. An empty Folders element
							// gives an empty array.
							target.Folders = folders.ToArray();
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
	} // (class) CreateFolderRequestReader
} // (ns) Rebex.Exchange
