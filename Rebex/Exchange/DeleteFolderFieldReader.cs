using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field deletion; it adds nothing over the base folder-field reader.
	/// </summary>
	internal class DeleteFolderFieldReader : XmlObjectReader<DeleteFolderFieldType>
	{
		private FolderChangeDescriptionReader baseReader;
		public DeleteFolderFieldReader(string name) : base(name)
		{
			this.baseReader = FolderChangeDescriptionReader.GetReader(null);
		}
		public static DeleteFolderFieldReader GetReader(string name)
		{
			DeleteFolderFieldReader a = XmlReaderCache.Find<DeleteFolderFieldReader>(name);
			if (a == null)
			{
				a = new DeleteFolderFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, DeleteFolderFieldType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// The cast lets DeleteFolderFieldType reuse the FolderChangeDescriptionType reader, which needs DeleteFolderFieldType to derive from FolderChangeDescriptionType.
					this.baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
