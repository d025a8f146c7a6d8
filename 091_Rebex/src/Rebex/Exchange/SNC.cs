using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder search into an AFY: the shape, a paging view, a restriction, parent folders
	/// and a traversal mode.
	/// </summary>
	internal class SNC : BE<AFY>
	{
		// Fields
		private FQC baseReader;
		private BQC folderShapeReader;
		private HQC fractionalViewReader;
		private PQC indexedViewReader;
		private BCC restrictionReader;
		private KZ folderIdReader;
		private GZ distinguishedFolderIdReader;

		public SNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static SNC UE(String elementName)
		{
			SNC instance = ZE.R<SNC>(elementName);
			if (instance == null)
			{
				instance = new SNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, AFY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderShape":
						{
							folderShapeReader = BQC.UE("FolderShape");
							target.YJ = folderShapeReader.WE(reader.ReadSubtree());
							TE(reader, "FolderShape");
							break;
						}

						case "FractionalPageFolderView":
						{
							fractionalViewReader = HQC.UE("FractionalPageFolderView");
							// Both paging views write RJ. If both are present, the one later in
							// the document wins.
							target.RJ = fractionalViewReader.WE(reader.ReadSubtree());
							TE(reader, "FractionalPageFolderView");
							break;
						}

						case "IndexedPageFolderView":
						{
							indexedViewReader = PQC.UE("IndexedPageFolderView");
							target.RJ = indexedViewReader.WE(reader.ReadSubtree());
							TE(reader, "IndexedPageFolderView");
							break;
						}

						case "Restriction":
						{
							restrictionReader = BCC.UE("Restriction");
							target.ER = restrictionReader.WE(reader.ReadSubtree());
							TE(reader, "Restriction");
							break;
						}

						case "ParentFolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// Parent folder ids of both kinds go into BJ in document order. An
							// empty element gives an empty array.
							List<XDY> ids = new List<XDY>();
							while (JE(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "FolderId":
										{
											folderIdReader = KZ.UE("FolderId");
											ids.Add((XDY)folderIdReader.WE(idsReader.ReadSubtree()));
											TE(idsReader, "FolderId");
											break;
										}

										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = GZ.UE("DistinguishedFolderId");
											ids.Add((XDY)distinguishedFolderIdReader.WE(idsReader.ReadSubtree()));
											TE(idsReader, "DistinguishedFolderId");
											break;
										}
									}
								}
								AE(idsReader);
							}
							target.BJ = ids.ToArray();
							break;
						}

						case "Traversal":
						{
							// Traversal is parsed from text by FolderQueryTraversalTypeParser.Parse, which is given whatever
							// string the element holds.
							target.IR = FolderQueryTraversalTypeParser.Parse(reader.ReadContentAsString());
							break;
						}

						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) SNC
} // (ns) Rebex.Exchange
