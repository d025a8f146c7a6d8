using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the operands of a multi-operand expression such as And.
	/// </summary>
	internal class MultipleOperandExpressionReader : XmlObjectReader
	{
		private SearchExpressionReader baseReader;
		private ExcludesReader excludesReader;
		private IsNotEqualToReader isNotEqualToReader;
		private IsLessThanOrEqualToReader isLessThanOrEqualToReader;
		private IsEqualToReader isEqualToReader;
		private IsGreaterThanReader isGreaterThanReader;
		private ObjectNotReader notReader;
		private OrReader orReader;
		private IsGreaterThanOrEqualToReader isGreaterThanOrEqualToReader;
		private IsLessThanReader isLessThanReader;
		private AndReader andReader;
		private ContainsExpressionReader containsReader;
		private ExistsReader existsReader;

		#region XmlReader
		public MultipleOperandExpressionReader(string ns) : base(ns)
		{
			this.baseReader = SearchExpressionReader.GetReader(null);
		}

		public static MultipleOperandExpressionReader GetReader(string ns)
		{
			MultipleOperandExpressionReader reader = XmlReaderCache.Find<MultipleOperandExpressionReader>(ns);
			if (reader == null)
			{
				reader = new MultipleOperandExpressionReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public void Read(XmlReader dr, MultipleOperandExpression obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			// The list starts from any existing operands, so calling this more than once appends
			// instead of replacing.
			List<SearchExpression> __Arr_GKY = obj.Items == null ? new List<SearchExpression>() : new List<SearchExpression>(obj.Items);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"SearchExpression":
						{
							// A SearchExpression wrapper is stepped into, not parsed, so the
							// operands inside it are reached on later iterations.
							break;
						}
						case @"Excludes":
						{
							excludesReader = ExcludesReader.GetReader("Excludes");
							__Arr_GKY.Add(excludesReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "Excludes");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = IsNotEqualToReader.GetReader("IsNotEqualTo");
							__Arr_GKY.Add(isNotEqualToReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsNotEqualTo");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = IsLessThanOrEqualToReader.GetReader("IsLessThanOrEqualTo");
							__Arr_GKY.Add(isLessThanOrEqualToReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsLessThanOrEqualTo");
							break;
						}
						case @"IsEqualTo":
						{
							isEqualToReader = IsEqualToReader.GetReader("IsEqualTo");
							__Arr_GKY.Add(isEqualToReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsEqualTo");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = IsGreaterThanReader.GetReader("IsGreaterThan");
							__Arr_GKY.Add(isGreaterThanReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsGreaterThan");
							break;
						}
						case @"Not":
						{
							notReader = ObjectNotReader.GetReader("Not");
							__Arr_GKY.Add(notReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "Not");
							break;
						}
						case @"Or":
						{
							orReader = OrReader.GetReader("Or");
							__Arr_GKY.Add(orReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "Or");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = IsGreaterThanOrEqualToReader.GetReader("IsGreaterThanOrEqualTo");
							__Arr_GKY.Add(isGreaterThanOrEqualToReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = IsLessThanReader.GetReader("IsLessThan");
							__Arr_GKY.Add(isLessThanReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "IsLessThan");
							break;
						}
						case @"And":
						{
							andReader = AndReader.GetReader("And");
							__Arr_GKY.Add(andReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "And");
							break;
						}
						case @"Contains":
						{
							containsReader = ContainsExpressionReader.GetReader("Contains");
							__Arr_GKY.Add(containsReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "Contains");
							break;
						}
						case @"Exists":
						{
							existsReader = ExistsReader.GetReader("Exists");
							__Arr_GKY.Add(existsReader.Read(dr.ReadSubtree()));
							SkipToEndElement(dr, "Exists");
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
			// The array is assigned only after the whole element has been read. An exception part
			// way through leaves the earlier operands in place.
			obj.Items = __Arr_GKY.ToArray();
		}
		#endregion
	}
}
