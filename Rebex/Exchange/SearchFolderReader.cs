using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a search folder. SearchParameters is handled here and everything else goes to the
	/// folder reader.
	/// </summary>
	class SearchFolderReader : XmlObjectReader<SearchFolder>
	{
		private FolderReader baseReader;
		private SearchParametersReader searchParametersReader;

		#region XmlReader
		public SearchFolderReader(string ns) : base(ns)
		{
			this.baseReader = FolderReader.GetReader(null);
		}

		public static SearchFolderReader GetReader(string ns)
		{
			SearchFolderReader reader = XmlReaderCache.Find<SearchFolderReader>(ns);
			if (reader == null)
			{
				reader = new SearchFolderReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, SearchFolder obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"SearchParameters":
						{
							searchParametersReader = SearchParametersReader.GetReader("SearchParameters");
							obj.SearchParameters = searchParametersReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "SearchParameters");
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
