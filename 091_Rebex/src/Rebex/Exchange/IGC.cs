using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the folder shape, the sync folder id and the sync state.
	/// </summary>
	internal class IGC : BE<KIY>
	{
		private FQC baseSerializer;

		private BQC folderShapeSerializer;

		private XX syncFolderIdSerializer;

		public IGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static IGC UE(string elementName)
		{
			IGC serializer = ZE.R<IGC>(elementName);
			if (serializer == null)
			{
				serializer = new IGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, KIY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "FolderShape":
						this.folderShapeSerializer = BQC.UE("FolderShape");
						target.YJ = this.folderShapeSerializer.WE(reader.ReadSubtree());
						TE(reader, "FolderShape");
						break;
					case "SyncFolderId":
						this.syncFolderIdSerializer = XX.UE("SyncFolderId");
						target.FT = this.syncFolderIdSerializer.WE(reader.ReadSubtree());
						TE(reader, "SyncFolderId");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The sync state is stored as raw text; an empty element leaves XT
							// unchanged.
							target.XT = reader.Value;
						}
						break;
					default:
						this.baseSerializer.WE(reader, target);
						break;
					}
				}
				if (base.YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
