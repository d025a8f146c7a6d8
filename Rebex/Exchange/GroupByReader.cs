using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a field grouping: the field to group on, optional AggregateOn details, and through the
	/// helper the Order.
	/// </summary>
	internal class GroupByReader : XmlObjectReader<GroupBy>
	{
		private BaseGroupByReader baseReader;
		private PathToUnindexedFieldReader fieldReader;
		private PathToExtendedFieldReader extendedFieldReader;
		private PathToIndexedFieldReader indexedFieldReader;
		private AggregateOnReader aggregateOnReader;
		public GroupByReader(string name) : base(name)
		{
			this.baseReader = BaseGroupByReader.GetReader(null);
		}
		public static GroupByReader GetReader(string name)
		{
			GroupByReader a = XmlReaderCache.Find<GroupByReader>(name);
			if (a == null)
			{
				a = new GroupByReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, GroupBy target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// FieldURI, ExtendedFieldURI and IndexedFieldURI all write target.Path, so only
					// the last one read is kept.
					if (name == "FieldURI")
					{
						this.fieldReader = PathToUnindexedFieldReader.GetReader("FieldURI");
						target.Path = this.fieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FieldURI");
					}
					else if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
						target.Path = extendedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ExtendedFieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						this.indexedFieldReader = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
						target.Path = this.indexedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "IndexedFieldURI");
					}
					else if (name == "AggregateOn")
					{
						// AggregateOn is passed to its own reader and stored in target.AggregateOn, separate
						// from the grouping field.
						aggregateOnReader = AggregateOnReader.GetReader("AggregateOn");
						target.AggregateOn = aggregateOnReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "AggregateOn");
					}
					else
					{
						// Unmatched elements go to the shared helper, so Order is read here even
						// though this loop never names it.
						this.baseReader.Read(reader, target);
					}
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
