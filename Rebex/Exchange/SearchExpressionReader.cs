using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Base expression reader. It reads no fields and only consumes the element, which lets derived
	/// readers hand off unknown elements without losing their place.
	/// </summary>
	class SearchExpressionReader : XmlObjectReader
	{
		#region XmlReader
		public SearchExpressionReader(string ns) : base(ns)
		{
		}

		public static SearchExpressionReader GetReader(string ns)
		{
			SearchExpressionReader reader = XmlReaderCache.Find<SearchExpressionReader>(ns);
			if (reader == null)
			{
				reader = new SearchExpressionReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public void Read(XmlReader dr, SearchExpression obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (NeedsAdvance) Advance(dr);
			} while (HasMoreNodes(dr));
		}
		#endregion
	}
}
