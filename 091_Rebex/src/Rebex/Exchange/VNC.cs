using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-creation element into a TFY: the parent folder id and the folders to create.
	/// </summary>
	internal class VNC : BE<TFY>
	{
		// Fields
		private FQC baseReader;
		private XX parentFolderReader;
		private ZCC folderReader;
		private SCC contactsFolderReader;
		private KCC calendarFolderReader;
		private PCC searchFolderReader;
		private HCC tasksFolderReader;

		public VNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static VNC UE(String elementName)
		{
			VNC instance = ZE.R<VNC>(elementName);
			if (instance == null)
			{
				instance = new VNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, TFY target)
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

						case "Folders":
						{
							XmlReader foldersReader = reader.ReadSubtree();
							// The five folder kinds are cast to XQY and kept in one array in
							// document order.
							List<XQY> folders = new List<XQY>();
							while (JE(foldersReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									// Folder elements with other names add no entry.
									switch(foldersReader.LocalName)
									{
										case "Folder":
										{
											folderReader = ZCC.UE("Folder");
											folders.Add((XQY)folderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "Folder");
											break;
										}

										case "ContactsFolder":
										{
											contactsFolderReader = SCC.UE("ContactsFolder");
											folders.Add((XQY)contactsFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "ContactsFolder");
											break;
										}

										case "CalendarFolder":
										{
											calendarFolderReader = KCC.UE("CalendarFolder");
											folders.Add((XQY)calendarFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "CalendarFolder");
											break;
										}

										case "SearchFolder":
										{
											searchFolderReader = PCC.UE("SearchFolder");
											folders.Add((XQY)searchFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "SearchFolder");
											break;
										}

										case "TasksFolder":
										{
											tasksFolderReader = HCC.UE("TasksFolder");
											folders.Add((XQY)tasksFolderReader.WE(foldersReader.ReadSubtree()));
											TE(reader, "TasksFolder");
											break;
										}
									}
								}
								AE(foldersReader);
							}
							// CK is replaced whenever Folders is read. An empty Folders element
							// gives an empty array.
							target.CK = folders.ToArray();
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
	} // (class) VNC
} // (ns) Rebex.Exchange
