using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder change: one folder payload chosen by element name, with the field reference
	/// handled by the base reader.
	/// </summary>
	internal class RQC : BE<FVY>
	{
		private JQC baseReader;
		private HCC tasksFolderReader;
		private ZCC folderReader;
		private PCC searchFolderReader;
		private KCC calendarFolderReader;
		private SCC contactsFolderReader;
		public RQC(string name) : base(name)
		{
			this.baseReader = JQC.UE(null);
		}
		public static RQC UE(string name)
		{
			RQC a = ZE.R<RQC>(name);
			if (a == null)
			{
				a = new RQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, FVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// All five folder kinds write target.C, so a second folder element replaces
					// the first.
					if (name == "TasksFolder")
					{
						tasksFolderReader = HCC.UE("TasksFolder");
						target.C = tasksFolderReader.WE(reader.ReadSubtree());
						TE(reader, "TasksFolder");
					}
					else if (name == "Folder")
					{
						folderReader = ZCC.UE("Folder");
						target.C = folderReader.WE(reader.ReadSubtree());
						TE(reader, "Folder");
					}
					else if (name == "SearchFolder")
					{
						searchFolderReader = PCC.UE("SearchFolder");
						target.C = searchFolderReader.WE(reader.ReadSubtree());
						TE(reader, "SearchFolder");
					}
					else if (name == "CalendarFolder")
					{
						calendarFolderReader = KCC.UE("CalendarFolder");
						target.C = calendarFolderReader.WE(reader.ReadSubtree());
						TE(reader, "CalendarFolder");
					}
					else if (name == "ContactsFolder")
					{
						// Each branch fetches its reader from the cache by name before use, so the
						// fields hold the last reader used and no state between calls.
						contactsFolderReader = SCC.UE("ContactsFolder");
						target.C = contactsFolderReader.WE(reader.ReadSubtree());
						TE(reader, "ContactsFolder");
					}
					else
					{
						// The cast sends unmatched elements, including field URIs, to the base
						// folder-field reader.
						this.baseReader.WE(reader, (BVY)target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
