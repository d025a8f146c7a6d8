using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the SharingFolderId child into target.SharingFolderId; the rest goes to the fallback reader.
	/// </summary>
	internal class RefreshSharingFolderRequestReader : XmlObjectReader<RefreshSharingFolderType>
	{
		private BaseRequestReader baseSerializer;

		private FolderIdReader folderIdSerializer;

		public RefreshSharingFolderRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static RefreshSharingFolderRequestReader GetReader(string elementName)
		{
			RefreshSharingFolderRequestReader serializer = XmlReaderCache.Find<RefreshSharingFolderRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new RefreshSharingFolderRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, RefreshSharingFolderType target)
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
					string localName;
					if ((localName = reader.LocalName) != null && localName == "SharingFolderId")
					{
						this.folderIdSerializer = FolderIdReader.GetReader("SharingFolderId");
						// A subtree view keeps the folder id reader inside its own element.
						target.SharingFolderId = this.folderIdSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "SharingFolderId");
					}
					else
					{
						this.baseSerializer.Read(reader, target);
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
