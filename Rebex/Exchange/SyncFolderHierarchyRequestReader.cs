using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the folder shape, the sync folder id and the sync state.
	/// </summary>
	internal class SyncFolderHierarchyRequestReader : XmlObjectReader<SyncFolderHierarchyType>
	{
		private BaseRequestReader baseSerializer;

		private ResponseShapeReader folderShapeSerializer;

		private TargetFolderIdReader syncFolderIdSerializer;

		public SyncFolderHierarchyRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static SyncFolderHierarchyRequestReader GetReader(string elementName)
		{
			SyncFolderHierarchyRequestReader serializer = XmlReaderCache.Find<SyncFolderHierarchyRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new SyncFolderHierarchyRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, SyncFolderHierarchyType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "FolderShape":
						this.folderShapeSerializer = ResponseShapeReader.GetReader("FolderShape");
						target.FolderShape = this.folderShapeSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FolderShape");
						break;
					case "SyncFolderId":
						this.syncFolderIdSerializer = TargetFolderIdReader.GetReader("SyncFolderId");
						target.SyncFolderId = this.syncFolderIdSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SyncFolderId");
						break;
					case "SyncState":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The sync state is stored as raw text; an empty element leaves SyncState
							// unchanged.
							target.SyncState = reader.Value;
						}
						break;
					default:
						this.baseSerializer.Read(reader, target);
						break;
					}
				}
				if (base.NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
