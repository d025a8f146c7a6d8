using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a restriction. It holds a single expression, so if there are several, each later one
	/// overwrites obj.Item and only the last is kept.
	/// </summary>
	class RestrictionReader : XmlObjectReader<Restriction>
	{
		private OrReader orReader;
		private IsEqualToReader isEqualToReader;
		private ObjectNotReader notReader;
		private IsGreaterThanReader isGreaterThanReader;
		private IsGreaterThanOrEqualToReader isGreaterThanOrEqualToReader;
		private IsNotEqualToReader isNotEqualToReader;
		private AndReader andReader;
		private ContainsExpressionReader containsReader;
		private ExcludesReader excludesReader;
		private ExistsReader existsReader;
		private IsLessThanReader isLessThanReader;
		private IsLessThanOrEqualToReader isLessThanOrEqualToReader;

		#region XmlReader
		public RestrictionReader(string ns) : base(ns)
		{
		}

		public static RestrictionReader GetReader(string ns)
		{
			RestrictionReader reader = XmlReaderCache.Find<RestrictionReader>(ns);
			if (reader == null)
			{
				reader = new RestrictionReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, Restriction obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Or":
						{
							orReader = OrReader.GetReader("Or");
							obj.Item = orReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Or");
							break;
						}
						case @"IsEqualTo":
						{
							isEqualToReader = IsEqualToReader.GetReader("IsEqualTo");
							obj.Item = isEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsEqualTo");
							break;
						}
						case @"Not":
						{
							notReader = ObjectNotReader.GetReader("Not");
							obj.Item = notReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Not");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = IsGreaterThanReader.GetReader("IsGreaterThan");
							obj.Item = isGreaterThanReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsGreaterThan");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = IsGreaterThanOrEqualToReader.GetReader("IsGreaterThanOrEqualTo");
							obj.Item = isGreaterThanOrEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = IsNotEqualToReader.GetReader("IsNotEqualTo");
							obj.Item = isNotEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsNotEqualTo");
							break;
						}
						case @"And":
						{
							andReader = AndReader.GetReader("And");
							obj.Item = andReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "And");
							break;
						}
						case @"Contains":
						{
							containsReader = ContainsExpressionReader.GetReader("Contains");
							obj.Item = containsReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Contains");
							break;
						}
						case @"Excludes":
						{
							excludesReader = ExcludesReader.GetReader("Excludes");
							obj.Item = excludesReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Excludes");
							break;
						}
						case @"Exists":
						{
							existsReader = ExistsReader.GetReader("Exists");
							obj.Item = existsReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Exists");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = IsLessThanReader.GetReader("IsLessThan");
							obj.Item = isLessThanReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsLessThan");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = IsLessThanOrEqualToReader.GetReader("IsLessThanOrEqualTo");
							obj.Item = isLessThanOrEqualToReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "IsLessThanOrEqualTo");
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
