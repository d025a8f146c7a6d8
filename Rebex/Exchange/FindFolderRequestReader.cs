using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder search into an FindFolderType: the shape, a paging view, a restriction, parent folders
	/// and a traversal mode.
	/// </summary>
	internal class FindFolderRequestReader : XmlObjectReader<FindFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private ResponseShapeReader folderShapeReader;
		private FractionalPageViewReader fractionalViewReader;
		private IndexedPageViewReader indexedViewReader;
		private RestrictionReader restrictionReader;
		private FolderIdReader folderIdReader;
		private DistinguishedFolderIdReader distinguishedFolderIdReader;

		public FindFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static FindFolderRequestReader GetReader(String elementName)
		{
			FindFolderRequestReader instance = XmlReaderCache.Find<FindFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new FindFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, FindFolderType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderShape":
						{
							folderShapeReader = ResponseShapeReader.GetReader("FolderShape");
							target.FolderShape = folderShapeReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FolderShape");
							break;
						}

						case "FractionalPageFolderView":
						{
							fractionalViewReader = FractionalPageViewReader.GetReader("FractionalPageFolderView");
							// Both paging views write PageView. If both are present, the one later in
							// the document wins.
							target.PageView = fractionalViewReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FractionalPageFolderView");
							break;
						}

						case "IndexedPageFolderView":
						{
							indexedViewReader = IndexedPageViewReader.GetReader("IndexedPageFolderView");
							target.PageView = indexedViewReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "IndexedPageFolderView");
							break;
						}

						case "Restriction":
						{
							restrictionReader = RestrictionReader.GetReader("Restriction");
							target.Restriction = restrictionReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Restriction");
							break;
						}

						case "ParentFolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// Parent folder ids of both kinds go into ParentFolderIds in document order. An
							// empty element gives an empty array.
							List<BaseFolderId> ids = new List<BaseFolderId>();
							while (HasSubtreeNodes(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "FolderId":
										{
											folderIdReader = FolderIdReader.GetReader("FolderId");
											ids.Add(folderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(idsReader, "FolderId");
											break;
										}

										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											ids.Add(distinguishedFolderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(idsReader, "DistinguishedFolderId");
											break;
										}
									}
								}
								Advance(idsReader);
							}
							target.ParentFolderIds = ids.ToArray();
							break;
						}

						case "Traversal":
						{
							// Traversal is parsed from text by FolderQueryTraversalTypeParser.Parse, which is given whatever
							// string the element holds.
							target.Traversal = FolderQueryTraversalTypeParser.Parse(reader.ReadContentAsString());
							break;
						}

						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				if (NeedsAdvance)
					Advance(reader);
			} while (HasMoreNodes(reader));
		}
	} // (class) FindFolderRequestReader
} // (ns) Rebex.Exchange
