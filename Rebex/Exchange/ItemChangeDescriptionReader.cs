using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a field-deletion style update: only the field reference, through the shared helper.
	/// </summary>
	internal class ItemChangeDescriptionReader : XmlObjectReader<ItemChangeDescriptionType>
	{
		private ChangeDescriptionReader baseReader;
		public ItemChangeDescriptionReader(string name) : base(name)
		{
			this.baseReader = ChangeDescriptionReader.GetReader(null);
		}
		public static ItemChangeDescriptionReader GetReader(string name)
		{
			ItemChangeDescriptionReader a = XmlReaderCache.Find<ItemChangeDescriptionReader>(name);
			if (a == null)
			{
				a = new ItemChangeDescriptionReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, ItemChangeDescriptionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// Every element is handed on, so the helper decides what counts and ignores
					// the rest.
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
