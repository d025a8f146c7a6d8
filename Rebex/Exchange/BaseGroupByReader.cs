using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Shared helper for the group and aggregate readers; it reads only Order and ignores every
	/// other element.
	/// </summary>
	internal class BaseGroupByReader : XmlObjectReader
	{
		public BaseGroupByReader(string name) : base(name)
		{
		}
		public static BaseGroupByReader GetReader(string name)
		{
			BaseGroupByReader a = XmlReaderCache.Find<BaseGroupByReader>(name);
			if (a == null)
			{
				a = new BaseGroupByReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		/// <summary>
		/// Callers hand their own reader and target to this method, so it must leave the reader
		/// where the caller's loop expects it.
		/// </summary>
		public void Read(System.Xml.XmlReader reader, BaseGroupBy target)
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
					if (reader.LocalName == "Order")
					{
						string order = reader.ReadContentAsString();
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
