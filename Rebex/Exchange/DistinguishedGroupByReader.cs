using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a standard grouping; every element other than StandardGroupBy goes to the shared Order
	/// helper.
	/// </summary>
	internal class DistinguishedGroupByReader : XmlObjectReader<DistinguishedGroupByType>
	{
		private BaseGroupByReader baseReader;
		public DistinguishedGroupByReader(string name) : base(name)
		{
			// The helper is fetched with a null name, so every instance shares the same cached
			// unnamed helper.
			this.baseReader = BaseGroupByReader.GetReader(null);
		}
		public static DistinguishedGroupByReader GetReader(string name)
		{
			DistinguishedGroupByReader a = XmlReaderCache.Find<DistinguishedGroupByReader>(name);
			if (a == null)
			{
				a = new DistinguishedGroupByReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, DistinguishedGroupByType target)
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
					if (reader.LocalName == "StandardGroupBy")
					{
						// An empty StandardGroupBy is skipped, leaving target.StandardGroupBy unset; otherwise
						// the next text node holds the value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string groupBy = reader.Value;
							target.StandardGroupBy = StandardGroupByTypeTextParser.Parse(groupBy);
						}
					}
					else
					{
						this.baseReader.Read(reader, target);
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
