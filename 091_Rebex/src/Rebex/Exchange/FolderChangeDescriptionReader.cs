using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field reference; all elements are passed to the shared field helper.
	/// </summary>
	internal class FolderChangeDescriptionReader : XmlObjectReader<BVY>
	{
		private OQC baseReader;
		public FolderChangeDescriptionReader(string name) : base(name)
		{
			this.baseReader = OQC.GetReader(null);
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
		public override void Read(System.Xml.XmlReader reader, BVY target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// BVY goes to the HVY helper, so BVY must derive from HVY for this call to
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
