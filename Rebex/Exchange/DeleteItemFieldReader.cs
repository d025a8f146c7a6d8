using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item field deletion; it holds only a field reference, so everything goes to the
	/// base reader.
	/// </summary>
	internal class DeleteItemFieldReader : XmlObjectReader<DeleteItemFieldType>
	{
		private ItemChangeDescriptionReader baseReader;
		public DeleteItemFieldReader(string name) : base(name)
		{
			this.baseReader = ItemChangeDescriptionReader.GetReader(null);
		}
		public static DeleteItemFieldReader GetReader(string name)
		{
			DeleteItemFieldReader a = XmlReaderCache.Find<DeleteItemFieldReader>(name);
			if (a == null)
			{
				a = new DeleteItemFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, DeleteItemFieldType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// DeleteItemFieldType is cast to ItemChangeDescriptionType so the shared item-update reader can fill it.
					this.baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
