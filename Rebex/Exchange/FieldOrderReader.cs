using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one sort entry: a field reference of one of three kinds, plus its sort order.
	/// </summary>
	internal class FieldOrderReader : XmlObjectReader<FieldOrderType>
	{
		private PathToExtendedFieldReader extendedFieldReader;
		private PathToUnindexedFieldReader fieldReader;
		private PathToIndexedFieldReader indexedFieldReader;
		public FieldOrderReader(string name) : base(name)
		{
		}
		public static FieldOrderReader GetReader(string name)
		{
			FieldOrderReader a = XmlReaderCache.Find<FieldOrderReader>(name);
			if (a == null)
			{
				a = new FieldOrderReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, FieldOrderType target)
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
					string name = reader.LocalName;
					// The three field kinds all write target.Path, so when more than one is present
					// the last one in document order wins.
					if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
						target.Path = extendedFieldReader.Read(reader.ReadSubtree());
						// ReadSubtree leaves the outer reader on the child's start tag; SkipToEndElement is
						// called after it with the element name so the outer loop carries on past
						// that element.
						SkipToEndElement(reader, "ExtendedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = PathToUnindexedFieldReader.GetReader("FieldURI");
						target.Path = fieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						indexedFieldReader = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
						target.Path = indexedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "IndexedFieldURI");
					}
					else if (name == "Order")
					{
						string order = reader.ReadContentAsString();
						// The order text is turned into a value by SortDirectionTypeParser.Parse, so unknown text follows
						// that method's rules.
						target.Order = SortDirectionTypeParser.Parse(order);
					}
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
