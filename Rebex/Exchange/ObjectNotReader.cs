using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads Not, which has a single operand in obj.C. A later operand overwrites an earlier one.
	/// </summary>
	class ObjectNotReader : XmlObjectReader<ObjectNot>
	{
		private SearchExpressionReader baseReader;
		private IsEqualToReader isEqualToReader;
		private OrReader orReader;
		private ContainsExpressionReader containsReader;
		private AndReader andReader;
		private IsGreaterThanReader isGreaterThanReader;
		private ObjectNotReader notReader;
		private ExcludesReader excludesReader;
		private ExistsReader existsReader;
		private IsGreaterThanOrEqualToReader isGreaterThanOrEqualToReader;
		private IsLessThanReader isLessThanReader;
		private IsLessThanOrEqualToReader isLessThanOrEqualToReader;
		private IsNotEqualToReader isNotEqualToReader;

		#region XmlReader
		public ObjectNotReader(string ns) : base(ns)
		{
			this.baseReader = SearchExpressionReader.GetReader(null);
		}

		public static ObjectNotReader GetReader(string ns)
		{
			ObjectNotReader reader = XmlReaderCache.Find<ObjectNotReader>(ns);
			if (reader == null)
			{
				reader = new ObjectNotReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, ObjectNot obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"IsEqualTo":
						{
							isEqualToReader = IsEqualToReader.GetReader("IsEqualTo");
							obj.Inner = isEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsEqualTo");
							break;
						}
						case @"Or":
						{
							orReader = OrReader.GetReader("Or");
							obj.Inner = orReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Or");
							break;
						}
						case @"SearchExpression":
						{
							break;
						}
						case @"Contains":
						{
							containsReader = ContainsExpressionReader.GetReader("Contains");
							obj.Inner = containsReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Contains");
							break;
						}
						case @"And":
						{
							andReader = AndReader.GetReader("And");
							obj.Inner = andReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "And");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = IsGreaterThanReader.GetReader("IsGreaterThan");
							obj.Inner = isGreaterThanReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsGreaterThan");
							break;
						}
						case @"Not":
						{
							// This calls its own factory without a class prefix, so nested Not
							// elements reuse the cached Not reader recursively.
							notReader = GetReader("Not");
							obj.Inner = notReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Not");
							break;
						}
						case @"Excludes":
						{
							excludesReader = ExcludesReader.GetReader("Excludes");
							obj.Inner = excludesReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Excludes");
							break;
						}
						case @"Exists":
						{
							existsReader = ExistsReader.GetReader("Exists");
							obj.Inner = existsReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Exists");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = IsGreaterThanOrEqualToReader.GetReader("IsGreaterThanOrEqualTo");
							obj.Inner = isGreaterThanOrEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = IsLessThanReader.GetReader("IsLessThan");
							obj.Inner = isLessThanReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsLessThan");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = IsLessThanOrEqualToReader.GetReader("IsLessThanOrEqualTo");
							obj.Inner = isLessThanOrEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsLessThanOrEqualTo");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = IsNotEqualToReader.GetReader("IsNotEqualTo");
							obj.Inner = isNotEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsNotEqualTo");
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
