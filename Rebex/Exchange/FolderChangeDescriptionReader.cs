using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field reference; all elements are passed to the shared field helper.
	/// </summary>
	internal class FolderChangeDescriptionReader : XmlObjectReader<FolderChangeDescriptionType>
	{
		private ChangeDescriptionReader baseReader;
		public FolderChangeDescriptionReader(string name) : base(name)
		{
			this.baseReader = ChangeDescriptionReader.GetReader(null);
		}
		public static FolderChangeDescriptionReader GetReader(string name)
		{
			FolderChangeDescriptionReader a = XmlReaderCache.Find<FolderChangeDescriptionReader>(name);
			if (a == null)
			{
				a = new FolderChangeDescriptionReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, FolderChangeDescriptionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// FolderChangeDescriptionType goes to the ChangeDescriptionType helper, so FolderChangeDescriptionType must derive from ChangeDescriptionType for this call to
					// compile.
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
