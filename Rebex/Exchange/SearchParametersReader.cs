using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads search parameters: a restriction, a traversal mode and the base folder ids.
	/// </summary>
	class SearchParametersReader : XmlObjectReader<SearchParameters>
	{
		private RestrictionReader restrictionReader;
		private DistinguishedFolderIdReader distinguishedFolderIdReader;
		private FolderIdReader folderIdReader;

		#region XmlReader
		public SearchParametersReader(string ns) : base(ns)
		{
		}

		public static SearchParametersReader GetReader(string ns)
		{
			SearchParametersReader reader = XmlReaderCache.Find<SearchParametersReader>(ns);
			if (reader == null)
			{
				reader = new SearchParametersReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, SearchParameters obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Restriction":
						{
							restrictionReader = RestrictionReader.GetReader("Restriction");
							obj.Restriction = restrictionReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "Restriction");
							break;
						}
						case @"Traversal":
						{
							// ReadContentAsString advances past the text. The shared HasMoreNodes step then
							// continues from the node that follows.
							string v = dr.ReadContentAsString();
							obj.Traversal = SearchFolderTraversalTypeParser.Parse(v);
							obj.TraversalSpecified = true;
							break;
						}
						case @"BaseFolderIds":
						{
							XmlReader sdr = dr.ReadSubtree();
							// Distinguished and ordinary folder ids go into one list, in document
							// order.
							List<BaseFolderId> __Arr_XDY = new List<BaseFolderId>();
							while (HasSubtreeNodes(sdr))
							{
								if (dr.NodeType == XmlNodeType.Element)
								{
									switch (sdr.LocalName)
									{
										case @"DistinguishedFolderId":
										{
											distinguishedFolderIdReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											__Arr_XDY.Add(distinguishedFolderIdReader.Read(sdr.ReadSubtree()));
											SkipToEndElement(dr, "DistinguishedFolderId");
											break;
										}
										case @"FolderId":
										{
											folderIdReader = FolderIdReader.GetReader("FolderId");
											__Arr_XDY.Add(folderIdReader.Read(sdr.ReadSubtree()));
											SkipToEndElement(dr, "FolderId");
											break;
										}
									}
								}
								Advance(sdr);
							}
							obj.BaseFolderIds = __Arr_XDY.ToArray();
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
