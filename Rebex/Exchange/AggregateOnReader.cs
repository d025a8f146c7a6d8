using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the field an aggregate applies to, plus the aggregate kind; it mirrors the sort-entry
	/// reader but fills AggregateOn.
	/// </summary>
	internal class AggregateOnReader : XmlObjectReader<AggregateOn>
	{
		private PathToExtendedFieldReader extendedFieldReader;
		private PathToIndexedFieldReader indexedFieldReader;
		private PathToUnindexedFieldReader fieldReader;
		public AggregateOnReader(string name) : base(name)
		{
		}
		public static AggregateOnReader GetReader(string name)
		{
			AggregateOnReader a = XmlReaderCache.Find<AggregateOnReader>(name);
			if (a == null)
			{
				a = new AggregateOnReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, AggregateOn target)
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
					// Field kinds can appear in any order; whichever is read last overwrites
					// target.Path.
					if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
						target.Path = extendedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ExtendedFieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						indexedFieldReader = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
						target.Path = indexedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "IndexedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = PathToUnindexedFieldReader.GetReader("FieldURI");
						target.Path = fieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FieldURI");
					}
					else if (name == "Aggregate")
					{
						string aggregate = reader.ReadContentAsString();
						// The aggregate text is converted by AggregateTypeTextParser.Parse; the reader itself does no
						// validation.
						target.Aggregate = AggregateTypeTextParser.Parse(aggregate);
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
