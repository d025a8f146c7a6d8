using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a Contains expression. Any of the three field URI forms goes into the same field, so
	/// the last one read wins.
	/// </summary>
	class ContainsExpressionReader : XmlObjectReader<ContainsExpression>
	{
		private SearchExpressionReader baseReader;
		private PathToExtendedFieldReader extendedFieldUriReader;
		private PathToIndexedFieldReader indexedFieldUriReader;
		private PathToUnindexedFieldReader fieldUriReader;
		private ConstantValueReader constantReader;

		#region XmlReader
		public ContainsExpressionReader(string ns) : base(ns)
		{
			this.baseReader = SearchExpressionReader.GetReader(null);
		}

		public static ContainsExpressionReader GetReader(string ns)
		{
			ContainsExpressionReader reader = XmlReaderCache.Find<ContainsExpressionReader>(ns);
			if (reader == null)
			{
				reader = new ContainsExpressionReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, ContainsExpression obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"ExtendedFieldURI":
						{
							extendedFieldUriReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
							obj.Field = extendedFieldUriReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "ExtendedFieldURI");
							break;
						}
						case @"IndexedFieldURI":
						{
							indexedFieldUriReader = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
							obj.Field = indexedFieldUriReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IndexedFieldURI");
							break;
						}
						case @"FieldURI":
						{
							fieldUriReader = PathToUnindexedFieldReader.GetReader("FieldURI");
							obj.Field = fieldUriReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "FieldURI");
							break;
						}
						case @"Constant":
						{
							constantReader = ConstantValueReader.GetReader("Constant");
							obj.Constant = constantReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Constant");
							break;
						}
						case @"ContainmentMode":
						{
							// The mode and comparison are attributes, read as text and then parsed
							// into enums. Each one also sets a presence flag.
							string v = dr.ReadContentAsString();
							obj.ContainmentMode = ContainmentModeTypeParser.Parse(v);
							obj.ContainmentModeSpecified = true;
							break;
						}
						case @"ContainmentComparison":
						{
							string v_A = dr.ReadContentAsString();
							obj.ContainmentComparison = ContainmentComparisonTypeParser.Parse(v_A);
							obj.ContainmentComparisonSpecified = true;
							break;
						}
						default:
						{
							baseReader.Read(dr, obj);
							break;
						}
					}
				}
				if (NeedsAdvance) Advance(dr);
			} while (HasMoreNodes(dr));
		}
		#endregion
	}
}
