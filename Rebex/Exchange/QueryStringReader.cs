using System;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the view-option flags into QueryString; each flag read also sets a companion field, so a flag
	/// present as false stays distinct from one never sent.
	/// </summary>
	internal class QueryStringReader : XmlObjectReader<QueryString>
	{
		public QueryStringReader(string name) : base(name)
		{
		}
		public static QueryStringReader GetReader(string name)
		{
			QueryStringReader a = XmlReaderCache.Find<QueryStringReader>(name);
			if (a == null)
			{
				a = new QueryStringReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		/// <summary>
		/// If the first node is a wrapper, it is skipped before the loop, so element and attribute
		/// names are matched at the same level.
		/// </summary>
		public override void Read(System.Xml.XmlReader reader, QueryString target)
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
					if (name == "ResetCache")
					{
						target.ResetCache = reader.ReadContentAsBoolean();
						target.ResetCacheSpecified = true;
					}
					else if (name == "ReturnHighlightTerms")
					{
						target.ReturnHighlightTerms = reader.ReadContentAsBoolean();
						target.ReturnHighlightTermsSpecified = true;
					}
					else if (name == "ReturnDeletedItems")
					{
						target.ReturnDeletedItems = reader.ReadContentAsBoolean();
						target.ReturnDeletedItemsSpecified = true;
					}
				}
				// Text content is stored as it arrives; if several text nodes occur, only the last
				// one is kept.
				if (reader.NodeType == System.Xml.XmlNodeType.Text)
				{
					target.Value = reader.Value;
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
