using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field set or append: one folder payload plus the field reference.
	/// </summary>
	internal class KQC : BE<MVY>
	{
		private JQC baseReader;
		private ZCC folderReader;
		private HCC tasksFolderReader;
		private KCC calendarFolderReader;
		private SCC contactsFolderReader;
		private PCC searchFolderReader;
		public KQC(string name) : base(name)
		{
			this.baseReader = JQC.UE(null);
		}
		public static KQC UE(string name)
		{
			KQC a = ZE.R<KQC>(name);
			if (a == null)
			{
				a = new KQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, MVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// Folder kinds are checked in a different order from the other folder reader;
					// only the element name matters, not this order.
					if (name == "Folder")
					{
						folderReader = ZCC.UE("Folder");
						target.C = folderReader.WE(reader.ReadSubtree());
						TE(reader, "Folder");
					}
					else if (name == "TasksFolder")
					{
						tasksFolderReader = HCC.UE("TasksFolder");
						target.C = tasksFolderReader.WE(reader.ReadSubtree());
						TE(reader, "TasksFolder");
					}
					else if (name == "CalendarFolder")
					{
						calendarFolderReader = KCC.UE("CalendarFolder");
						target.C = calendarFolderReader.WE(reader.ReadSubtree());
						TE(reader, "CalendarFolder");
					}
					else if (name == "ContactsFolder")
					{
						contactsFolderReader = SCC.UE("ContactsFolder");
						target.C = contactsFolderReader.WE(reader.ReadSubtree());
						TE(reader, "ContactsFolder");
					}
					else if (name == "SearchFolder")
					{
						searchFolderReader = PCC.UE("SearchFolder");
						target.C = searchFolderReader.WE(reader.ReadSubtree());
						TE(reader, "SearchFolder");
					}
					else
					{
						// Unmatched elements go to the base reader, so FieldURI and related
						// elements are read through it.
						this.baseReader.WE(reader, (BVY)target);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				more = RE(reader);
			}
			while (more);
		}
	}
}
