using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-path element into an XBY: a parent folder id and the folder list under
	/// RelativeFolderPath.
	/// </summary>
	internal class QNC : BE<XBY>
	{
		// Fields
		private FQC baseReader;
		private XX parentFolderReader;
		private KCC calendarFolderReader;
		private ZCC folderReader;
		private HCC tasksFolderReader;
		private SCC contactsFolderReader;
		private PCC searchFolderReader;

		public QNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static QNC UE(String elementName)
		{
			QNC instance = ZE.R<QNC>(elementName);
			if (instance == null)
			{
				instance = new QNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, XBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ParentFolderId":
						{
							parentFolderReader = XX.UE("ParentFolderId");
							target.VR = parentFolderReader.WE(reader.ReadSubtree());
							TE(reader, "ParentFolderId");
							break;
						}

						case "RelativeFolderPath":
						{
							XmlReader foldersReader = reader.ReadSubtree();
							// The five folder kinds are cast to XQY and stored together in
							// document order, so path order is preserved.
							List<XQY> folders = new List<XQY>();
							while (JE(foldersReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Folder elements with other names are ignored and do not
									// shorten or break the path.
									switch(foldersReader.LocalName)
									{
										case "CalendarFolder":
										{
											calendarFolderReader = KCC.UE("CalendarFolder");
											folders.Add((XQY)calendarFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "CalendarFolder");
											break;
										}

										case "Folder":
										{
											folderReader = ZCC.UE("Folder");
											folders.Add((XQY)folderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "Folder");
											break;
										}

										case "TasksFolder":
										{
											tasksFolderReader = HCC.UE("TasksFolder");
											folders.Add((XQY)tasksFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "TasksFolder");
											break;
										}

										case "ContactsFolder":
										{
											contactsFolderReader = SCC.UE("ContactsFolder");
											folders.Add((XQY)contactsFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "ContactsFolder");
											break;
										}

										case "SearchFolder":
										{
											searchFolderReader = PCC.UE("SearchFolder");
											folders.Add((XQY)searchFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "SearchFolder");
											break;
										}
									}
								}
								AE(foldersReader);
							}
							// XQ is replaced as a whole each time RelativeFolderPath is read. An
							// empty path gives an empty array.
							target.XQ = folders.ToArray();
							break;
						}

						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) QNC
} // (ns) Rebex.Exchange
